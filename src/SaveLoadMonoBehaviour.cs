/*
 * Gives subclasses typed save and load helpers over PlayerPrefs, with keys scoped by the static
 * Record slot and the concrete class name. Simple types are stored natively and anything else as
 * LitJson text; SaveData flushes to disk. When Properties.MultiData is set, every key used is also
 * listed in a pooled string so ClearDate can remove one slot's keys. Otherwise ClearDate wipes all
 * of PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Text;
using System.Linq;
using LitJson;


public abstract class SaveLoadMonoBehaviour: MonoBehaviour {
    /// <summary>
    /// Static, so one slot number applies to every subclass instance at once.
    /// </summary>
    public static uint Record;
    public abstract void Save(bool commit);

    public abstract void Load();

    protected void SetData( string key, object value )
    {
        if( (value is int) )
        {
            PlayerPrefs.SetInt(MakeKey(key), (int)value);
        }
        else if( (value is bool) )
        {
            PlayerPrefs.SetInt(MakeKey(key), (bool)value ? 1 : 0);
        }
        else if( (value is float) )
        {
            PlayerPrefs.SetFloat(MakeKey(key), (float)value);
        }
        else if( (value is string) )
        {
            PlayerPrefs.SetString(MakeKey(key), Convert.ToString(value));
        }else if( (value is object) )
        {
            // Any other non-null value is stored as JSON. A null value matches no branch, so
            // nothing is written.
            PlayerPrefs.SetString(MakeKey(key), JsonMapper.ToJson (value ));
        }
    }

    private string MakeKey(string key)
    {
        // For example, Record 2, class Player and key "hp" give "Record2#Player_hp".
        var leadKey = "Record"+Record+"#"+GetType().Name + "_" + key;
        #region マルチデータの場合
        if ( Properties.MultiData )
        {
            // On first use the stored pool is empty, and Split yields one empty entry that stays
            // in the joined list.
            var keyPool = PlayerPrefs.GetString("UnitySaveDataKeyPool",string.Empty).Split(',').ToList ();
            if(!keyPool.Contains(leadKey))
            {
                keyPool.Add(leadKey);
                PlayerPrefs.SetString("UnitySaveDataKeyPool",string.Join(",",keyPool.ToArray ()));
            }//存在しないキーであれば追加する（イテレータ中の追加タイミングを上手く吸収出来ないため）
        }
        #endregion
        return leadKey;
    }


    /// <summary>保存を実行します</summary>
    protected void SaveData()
    {
        PlayerPrefs.Save();
    }

    protected T GetData<T>(string key) {
        return GetData<T>(key, default(T));
    }

    protected T GetData<T>( string key, T defaultValue )
    {
        if(typeof(T) == typeof(int))
        {
            return (T)(object)PlayerPrefs.GetInt(MakeKey(key), (int)(object)defaultValue);
        }
        else if(typeof(T) == typeof(float))
        {
            return (T)(object)PlayerPrefs.GetFloat(MakeKey(key), (float)(object)defaultValue);
        }
        else if(typeof(T) == typeof(string))
        {
            // A missing string key with no default returns an empty string, since Convert.ToString
            // turns a null object into one.
            return (T)(object)PlayerPrefs.GetString(MakeKey(key), Convert.ToString(defaultValue));
        }
        else if(typeof(T) == typeof(bool))
        {
            // Booleans are stored as ints and read as true only for exactly 1.
            var result = PlayerPrefs.GetInt(MakeKey(key), (bool)(object)defaultValue ? 1: 0) == 1;
            return (T)(object)result;
        }
        else
        {
            var json = PlayerPrefs.GetString(MakeKey (key));
            // Missing or empty JSON returns the default instead of being parsed.
            if (string.IsNullOrEmpty (json))
                return defaultValue;
            return JsonMapper.ToObject<T>(json);
        }
    }

    /// <summary>セーブデータを消去します</summary>
    /// <remarks>ClearDate( r )などで指定している場合は、rの指すセーブデータのみ消します。そうでない場合はすべて削除します。</remarks>
    public static void ClearDate( uint record ) {
        if ( Properties.MultiData )
        {

            var keyPool = PlayerPrefs.GetString("UnitySaveDataKeyPool",string.Empty).Split(',').ToList ();
            // The trailing '#' keeps record 1 from matching the keys of record 10.
            var prefix = "Record"+record+"#";
            for(var i = 0; i< keyPool.Count;i++)
            {
                if(keyPool[i].StartsWith (prefix))
                {
                    PlayerPrefs.DeleteKey(keyPool[i]);
                    // Stepping i back keeps the index on the entry that moved into the removed
                    // slot.
                    keyPool.RemoveAt(i--);
                }
            }//所属しているrecordのデータだけ消去する
        }
        else
        {
            // Deletes every PlayerPrefs key, including the stored cookie and the achievement
            // flags, which also live in PlayerPrefs.
            PlayerPrefs.DeleteAll();
        }
    }
    /// <summary>セーブデータを消去します</summary>
    /// <remarks>ClearDate( r )などで指定している場合は、rの指すセーブデータも消します。そうでない場合はすべて削除します。</remarks>
    public static void ClearDate() {
        ClearDate(0);
    }
}
