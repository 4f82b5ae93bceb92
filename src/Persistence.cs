/*
 * Stores and restores objects through Unity PlayerPrefs: Save writes fields marked with
 * SaveableAttribute and FillData reads them back, each through SetData and GetData. Those two pick
 * int, float, string or bool storage by type and fall back to LitJson JSON for other types.
 * MakeKey builds every key from the static Record slot, the object's type name and the field name
 * or attribute key. With Properties.MultiData it also keeps a comma-separated key pool, which
 * ClearDate uses to delete one record. SystemSettings is loaded once from these keys and saves
 * itself when a setting changes.
 */
using UnityEngine;
using LitJson;
using System;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;

public sealed class Persistence
{
    #region define

    /// <summary>
    /// GetFields with these flags returns instance fields of any visibility declared on the type,
    /// but not static fields or private fields declared on base classes.
    /// </summary>
    public const BindingFlags Flag = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Slot number mixed into every key; set it before Save or FillData to choose the record. For
    /// example Record 2, a source of type GameData and key Coins give Record2#GameData_Coins.
    /// </summary>
    public static uint Record = 0;

    #endregion define

    #region 永久性数据

    /// <summary>
    /// 系统数据；音乐，音效
    /// </summary>
    public readonly static SystemSettingsPersistence SystemSettings;

    static Persistence()
    {
        // This instance only supplies the type name for the key, so the settings are read while
        // Record is still 0; the setters later write through the same type name because they pass
        // this.
        SystemSettingsPersistence defaults = new SystemSettingsPersistence(true, true);
        SystemSettings = new SystemSettingsPersistence(
            GetData<bool>(defaults, "IsEnableSound", true),
            GetData<bool>(defaults, "IsEnableMusic", true));
    }

    #endregion 永久性数据

    #region 数据保存

    public static void Save(object source)
    {
        FieldInfo[] fields = source.GetType().GetFields(Flag);
        foreach (FieldInfo fieldInfo in fields)
        {
            // Only the first SaveableAttribute counts, and a null or empty Key falls back to the
            // field name.
            object[] attrs = fieldInfo.GetCustomAttributes(typeof(SaveableAttribute), true);
            if (attrs.Length > 0)
            {
                SaveableAttribute saveable = (SaveableAttribute)attrs[0];
                SetData(source, string.IsNullOrEmpty(saveable.Key) ? fieldInfo.Name : saveable.Key, fieldInfo.GetValue(source));
            }
        }

        // One flush covers all the fields written above.
        Save();
    }

    public static void SetData(object source, string key, object value)
    {
        // The order of type tests decides the storage: bool becomes int 1 or 0, and any other
        // non-null value goes through JsonMapper.ToJson. A null value matches no branch and writes
        // nothing.
        if (value is int)
        {
            PlayerPrefs.SetInt(MakeKey(source, key), (int)value);
        }
        else if (value is bool)
        {
            PlayerPrefs.SetInt(MakeKey(source, key), (bool)value ? 1 : 0);
        }
        else if (value is float)
        {
            PlayerPrefs.SetFloat(MakeKey(source, key), (float)value);
        }
        else if (value is string)
        {
            PlayerPrefs.SetString(MakeKey(source, key), Convert.ToString(value));
        }
        else if (value is object)
        {
            PlayerPrefs.SetString(MakeKey(source, key), JsonMapper.ToJson(value));
        }
    }

    private static string MakeKey(object source, string key)
    {
        string unityKey = "Record" + Record + "#" + source.GetType().Name + "_" + key;
        
        if (Properties.MultiData)
        {
            // Splitting an empty pool yields one empty entry, so the stored pool keeps a leading
            // empty item and its string starts with a comma.
            List<string> allKeys = PlayerPrefs.GetString("UnitySaveDataKeyPool", string.Empty).Split(',').ToList();

            // GetData also calls MakeKey, so keys are added to the pool on reads as well as
            // writes; the Contains check keeps each key once.
            if (!allKeys.Contains(unityKey))
            {
                allKeys.Add(unityKey);
                PlayerPrefs.SetString("UnitySaveDataKeyPool", string.Join(",", allKeys.ToArray()));
            }
        }

        return unityKey;
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    #endregion 数据保存

    #region 数据恢复

    public static void FillData(object target)
    {
        FieldInfo[] fields = target.GetType().GetFields(Flag);
        foreach (FieldInfo fieldInfo in fields)
        {
            object[] attrs = fieldInfo.GetCustomAttributes(typeof(SaveableAttribute), true);
            if (attrs.Length > 0)
            {
                // The two-parameter overload reads with default(T) as fallback, so a field with no
                // stored value becomes 0, false, an empty string or null.
                SaveableAttribute saveable = (SaveableAttribute)attrs[0];
                // T is the field's type, so each value is read back the way SetData wrote it.
                fieldInfo.SetValue(target, typeof(Persistence).GetMethods().First(m => m.Name == "GetData" && m.GetParameters().Length == 2)
                    .MakeGenericMethod(fieldInfo.FieldType).Invoke(null, new object[] { target, string.IsNullOrEmpty(saveable.Key) ? fieldInfo.Name : saveable.Key }));
            }
        }
    }

    public static T GetData<T>(object source, string key)
    {
        return GetData<T>(source, key, default(T));
    }

    public static T GetData<T>(object source, string key, T defaultValue)
    {
        // Each supported type is matched exactly, and values pass through object because a type
        // parameter cannot be cast directly to or from int.
        if (typeof(T) == typeof(int))
        {
            return (T)((object)PlayerPrefs.GetInt(MakeKey(source, key), (int)((object)defaultValue)));
        }

        if (typeof(T) == typeof(float))
        {
            return (T)((object)PlayerPrefs.GetFloat(MakeKey(source, key), (float)((object)defaultValue)));
        }

        if (typeof(T) == typeof(string))
        {
            return (T)((object)PlayerPrefs.GetString(MakeKey(source, key), Convert.ToString((object)defaultValue)));
        }

        if (typeof(T) == typeof(bool))
        {
            // Only a stored 1 reads as true; any other stored int reads as false.
            object value = PlayerPrefs.GetInt(MakeKey(source, key), (bool)((object)defaultValue) ? 1 : 0) == 1 ? true : false;
            return (T)value;
        }

        // Other types read the JSON text SetData stored; a missing or empty value returns
        // defaultValue without parsing.
        string jsonStr = PlayerPrefs.GetString(MakeKey(source, key));
        if (string.IsNullOrEmpty(jsonStr))
        {
            return defaultValue;
        }

        return JsonMapper.ToObject<T>(jsonStr);
    }

    public static void ClearDate(uint record)
    {
        // The # closes the record number, so record 1 uses prefix Record1#, which matches
        // Record1#Foo_x but not Record10#Foo_x. Without MultiData, DeleteAll removes every
        // preference whatever its record.
        if (Properties.MultiData)
        {
            List<string> allKeys = PlayerPrefs.GetString("UnitySaveDataKeyPool", string.Empty).Split(',').ToList();

            string prefix = "Record" + record + "#";
            for (int i = 0; i < allKeys.Count; i++)
            {
                if (allKeys[i].StartsWith(prefix))
                {
                    PlayerPrefs.DeleteKey(allKeys[i]);
                    // Stepping i back keeps the loop on the entry that slid into index i after the
                    // removal.
                    allKeys.RemoveAt(i--);
                }
            }
        }
        else
        {
            PlayerPrefs.DeleteAll();
        }
    }

    public static void ClearDate()
    {
        ClearDate(0);
    }

    #endregion 数据恢复
}

#region 永久性数据

/// <summary>
/// 系统数据；音乐，音效
/// </summary>
public class SystemSettingsPersistence
{
    private bool isEnableSound;
    public bool IsEnableSound
    {
        get
        {
            return isEnableSound;
        }
        set
        {
            // Writing only on change avoids a PlayerPrefs write and flush when the value is
            // unchanged.
            if (isEnableSound != value)
            {
                isEnableSound = value;
                // Passing this keys the value by the SystemSettingsPersistence type name, the same
                // key the static constructor read.
                Persistence.SetData(this, "IsEnableSound", value);
                Persistence.Save();
            }
        }
    }

    private bool isEnableMusic;
    public bool IsEnableMusic
    {
        get
        {
            return isEnableMusic;
        }
        set
        {
            if (isEnableMusic != value)
            {
                isEnableMusic = value;
                Persistence.SetData(this, "IsEnableMusic", value);
                Persistence.Save();

                // Turning music off stops the background music that is playing; turning it on does
                // not restart it.
                if (!isEnableMusic)
                {
                    GameManager.Sound.StopBGM();
                }
            }
        }
    }

    /// <summary>
    /// Assigning the backing fields directly means constructing an instance, including the defaults
    /// one, writes nothing to PlayerPrefs.
    /// </summary>
    public SystemSettingsPersistence(bool isEnableSound, bool isEnableMusic)
    {
        this.isEnableSound = isEnableSound;
        this.isEnableMusic = isEnableMusic;
    }
}
#endregion 永久性数据
