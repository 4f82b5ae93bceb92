/*
 * Defines the common shape of server replies: a code, error and maintenance lists, an info message
 * and an update string. TextCommunication treats a non-empty Errors or Maintenance list as failure
 * and logs Serialize output on success.
 */
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// サーバー返却用の基底クラス
/// </summary>
[Serializable]
public class BaseModel
{
    /// <summary> 返却コード </summary>
    public int              Code        = 0;

    /// <summary> エラーメッセージ。</summary>
    public List<string>     Errors      = new List<string> ();

    /// <summary> 情報メッセージ。</summary>
    /// <remarks>エラーじゃないけど使うかも</remarks>
    public string           Message     = string.Empty;

    /// <summary> メンテナンスの際に使用される</summary>
    public List<string>     Maintenance = new List<string>();

    /// <summary> アップデートの際に使用される</summary>
    public string           Update      = string.Empty;

    public virtual string Serialize()
    {
        return JsonMapper.ToJson (this);
    }
    
}

/// <summary>
/// Adds no fields, for replies that carry only the common ones.
/// </summary>
[Serializable]
public class EmptyModel : BaseModel
{
    
}
