using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the serialized list and a key table in step. Lookups by index and by key return the same
/// elements.
/// </summary>
public class MasterData<K, V> : ScriptableObject where V : IData
{
	[SerializeField]
	List<V> datas;

	Dictionary<K, V> mDatasTable = new Dictionary<K, V>();

	/*! @brief コンストラクタでは初期化できないのでOnEnableでキーのテーブルを作成している
	 */
	void OnEnable()
	{
		// OnEnable runs when the asset loads. Every GetKey result must be unique and castable to
		// K, or Add throws.
		foreach (V data in datas)
		{
			mDatasTable.Add((K)data.GetKey(), data);
		}
	}

	/// <summary>
	/// Add the specified datas.
	/// </summary>
	/// <param name="datas">Datas.</param>
	public void AddRange(IEnumerable<V> datas)
	{
		// The argument is enumerated twice, once for the list and once for the table. If a key is
		// a duplicate, Add throws after the list has already grown, and the two no longer match.
		this.datas.AddRange(datas);
		foreach (V data in datas)
		{
			mDatasTable.Add((K)data.GetKey(), data);
		}
	}

	/// <summary>
	/// Clear this instance.
	/// </summary>
	public void Clear()
	{
		datas.Clear();
		mDatasTable.Clear();
	}

	/// <summary>
	/// Gets the <see cref="MasterData`2"/> at the specified index.
	/// </summary>
	/// <returns>The at index.</returns>
	/// <param name="index">Index.</param>
	public V this[int index]
	{
		get
		{
			return datas[index];
		}
	}

	/// <summary>
	/// Finds the specified key.
	/// </summary>
	/// <returns>The specified key.</returns>
	/// <param name="key">Key.</param>
	public V FindByKey(K key)
	{
		// Throws KeyNotFoundException for a missing key instead of returning default.
		return mDatasTable[key];
	}

	/// <summary>
	/// Finds the specified data.
	/// </summary>
	/// <returns>The specified data.</returns>
	/// <param name="match">Match.</param>
	public V Find(Predicate<V> match)
	{
		// Searches the list in order and returns default(V) if nothing matches.
		return datas.Find(match);
	}

	/// <summary>
	/// Finds all.
	/// </summary>
	/// <returns>The all.</returns>
	/// <param name="match">Match.</param>
	public List<V> FindAll(Predicate<V> match)
	{
		return datas.FindAll(match);
	}

	/// <summary>
	/// Contains the specified aData.
	/// </summary>
	/// <returns>The e<c>true</c>, if contains was ed, <c>false</c> otherwise.</returns>
	/// <param name="aData">A data.</param>
	public bool Contains(V aData)
	{
		return datas.Contains(aData);
	}

	/// <summary>
	/// Gets the number of datas.
	/// </summary>
	/// <value>The count.</value>
	public int Count
	{
		get { return datas.Count; }
	}

	/// <summary>
	/// Gets the enumerator.
	/// </summary>
	/// <returns>The enumerator.</returns>
	public IEnumerable<V> GetEnumerator()
	{
		// Returns the backing list itself, not a copy.
		return datas;
	}
}
