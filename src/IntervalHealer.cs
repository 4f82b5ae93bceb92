/*
 * Restores a count by one unit per healing span while it is below Max, reading and writing it
 * through GetCount and SetCount, which must be assigned before the first Update. The time of the
 * last heal is saved in PlayerPrefs. That time and the enabled and updated flags are static, so
 * every instance shares them. GetTimeRemaining reports the wait as mm:ss from the same base time.
 */
using UnityEngine;
using System;

public class IntervalHealer : MonoBehaviour {
	[SerializeField]
	float Interval = 60.0f;	//  秒
	[SerializeField]
	float Amount = 1.0f;
	[SerializeField]
	int Max = 5;
	[SerializeField]
	int Current;

	public Func<int> GetCount;
	public Action<int> SetCount;
	public double TotalMilliseconds;

	/// <summary>
	/// Start recomputes this as Interval / Amount seconds in milliseconds: 60 s and 1.0 give 60000.
	/// </summary>
	double healSpanMillSec = 60000d;
	static DateTime lastUpdatedDate;
	static bool isUpdateEnable = true;
	static bool isCountUpdated;

	public static string GetIntervalHealDate() {
		return PlayerPrefs.GetString("IntervalHealDate");
	}

	public static void SetIntervalHealDate(string date) {
		PlayerPrefs.SetString ("IntervalHealDate", date);
	}
	void Awake()
	{
		string writeDate = GetIntervalHealDate ();
		// A saved time lets healing continue across sessions; with none, the current time becomes
		// the base and is saved at once.
		if( writeDate != null && writeDate != string.Empty ) {
			lastUpdatedDate = DateTime.Parse( writeDate );
		} else {
			lastUpdatedDate = GetDateTime();
			SetIntervalHealDate(lastUpdatedDate.ToString());
			PlayerPrefs.Save();
		}
	}

	protected virtual DateTime GetDateTime() {
		return DateTime.Now;
	}

	protected virtual DateTime GetCurrentTime() {
		return DateTime.Now;
	}

	void Start () {
		healSpanMillSec = ( Interval / Amount  ) * 1000;
	}

	void Update () {
		Current = GetCount();

		//	上限に達している時は更新しない
		if (Current >= Max) {
			isUpdateEnable = false;
			return;
		} else {
			isUpdateEnable = true;
		}

		//	回復量の更新
		var tmpDate = GetCurrentTime();

		var d = tmpDate - lastUpdatedDate;
		TotalMilliseconds = d.TotalMilliseconds;
		// Only whole spans count: a 60000 ms span and 150000 ms elapsed give heal 2.
		var heal = ( int ) ( d.TotalMilliseconds / healSpanMillSec );

		if( heal > 0 ) {
			var current = Current + heal;
			if( Current < Max ) {
				if( current > Max ) {
					Current = Max;
					SetCount( Current );
				} else {
					Current = current;
					SetCount( Current );
				}
				// The date is written with ToString and read back with DateTime.Parse, both under
				// the current culture.
				SetIntervalHealDate(tmpDate.ToString() );
				lastUpdatedDate = tmpDate; //すり抜けた経過時間を含めて、次の個数が回復するまで待たない=回復数の端数は捨てる
				SetCountUpdated(true);

			}
		}
	}

	/// <summary>
	///  あと何分で回復できるかを、分・秒形式で出力
	/// </summary>
	/// <param name='lack'>
	/// 不足しているカウント
	/// </param>
	public string GetTimeRemaining( int lack ) {

		// This static flag is set only by Update, so it reflects whichever instance ran Update
		// last.
		bool up=IntervalHealer.isUpdateEnable;
		if( !up ) {
			return "--:--";
		}

		var write_t = DateTime.Now;
		TimeSpan t = write_t - lastUpdatedDate;
		// Example: lack 2, a 60000 ms span and 30000 ms since the base give 90 s, shown as 01:30.
		var healingTime = ( int )( ( healSpanMillSec * lack - t.TotalMilliseconds )/1000 );
		if(healingTime < 0)
		{
			return "--:--";
		} else {
			var min=(int)healingTime/60;
			var sec=(int)healingTime % 60;
			return String.Format("{0:D2}",min)+":" + String.Format("{0:D2}",sec);
		}
	}

	public static bool IsCountUpdated() {
		return isCountUpdated;
	}

	public static void SetCountUpdated(bool flag) {
		isCountUpdated = flag;
	}

	/// <summary>
	/// 現在この処理を回復処理対象としているか
	/// </summary>
	/// <returns>
	/// 回復処理が有効かどうか
	/// </returns>
	public static bool IsEnable() {
		return isUpdateEnable;
	}


	/// <summary>
	/// Restarts the wait for the next heal from now, saves it, and raises the flag read by
	/// IsCountUpdated.
	/// </summary>
	public static void RebaseRecordTime() {
		DateTime tmpDate = DateTime.Now;
		SetIntervalHealDate(tmpDate.ToString());
		lastUpdatedDate = tmpDate;
		PlayerPrefs.Save();
		SetCountUpdated(true);
	}
}
