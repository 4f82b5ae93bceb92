/*
 * Shows text one character per Delay seconds on the attached tk2dTextMesh. StartPrint resets the
 * builder and text, then Print adds a character and starts itself again by name until the shown
 * text matches Text. Then it marks itself completed and calls OnPrintComplete. OnDisable stops the
 * loop, so re-enabling with AutoStart begins again from the first character.
 */
using UnityEngine;
using System.Collections;
using System.Text;

/// <summary>
/// テキストをタイプライター風表示する。
/// </summary>
[RequireComponent(typeof(tk2dTextMesh))]
public class Typewriter : MonoBehaviour
{
    private tk2dTextMesh SpriteText;    // アニメーションする対象のスプライトテキスト
    public float Delay = 0.3f;          // 次の文字までの間隔
    public string localize = null;
    public string Text;                 // 表示する文字列
    private int CurrentChar;            // 現在どこまで表示しているか。
    public bool AutoStart;              // 自動スタートさせるかどうか
    public float AutoStartDelay;        // 自動スタートするときの間隔
    private bool isRunning = false;     // 動いているかどうか
	private StringBuilder sb = new StringBuilder();

	public System.Action<Typewriter> OnPrintComplete;

	public bool IsCompleted = false;

	private void OnEnable()
	{
		if (AutoStart && !isRunning)
		{
			if (string.IsNullOrEmpty(localize))
			{
				// With no localize key, the object's own name is passed to Localize.Format.
				StartPrint(Localize.Format(name),AutoStartDelay);
			}
			else
			{
				StartPrint(Localize.Format(localize), AutoStartDelay);
			}
		}
	}

	private void OnDisable()
	{
		this.StopCoroutine("Print");
		this.isRunning = false;
	}

    // 表示を開始する時に呼ぶ
    public void StartPrint( string text , float startDelay )
    {
        // Calls made while a print is running are ignored, so they do not replace Text.
        if( !this.isRunning )
        {
            this.isRunning = true;
            this.IsCompleted = false;
            this.Text = text;

			if (sb.Length > 0)
			{
				// Clearing the builder stops a new print from starting with the last text's
				// characters.
				sb.Remove(0, sb.Length);
			}

            SpriteText = this.GetComponent<tk2dTextMesh>();
            this.SpriteText.text = "";
            this.CurrentChar = 0;

            this.StartCoroutine( "Print" ,startDelay );
        }
    }

    // １文字ずつ表示する
    private IEnumerator Print(float startDelay)
    {
        yield return new WaitForSeconds(startDelay);

		// Text that is already complete, or empty, adds nothing, so an empty Text finishes after
		// one Delay.
		if (this.Text.Length > this.CurrentChar)
		{
			sb.Append(this.Text[this.CurrentChar++]);
		}
			
		SpriteText.text = sb.ToString();

        yield return new WaitForSeconds( Delay );

        // Completion compares the whole shown string with Text; for "abc" it takes three passes
        // before they match.
        if ( this.SpriteText.text != this.Text)
        {
            // Started by name, so OnDisable's StopCoroutine("Print") stops it as well.
            this.StartCoroutine( "Print", 0f );
        }
        else
        {
            this.isRunning = false;
			IsCompleted = true;

            if ( this.OnPrintComplete != null )
            {
                this.OnPrintComplete( this );
            }
        }
    }
}
