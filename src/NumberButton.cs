/*
 * A one-digit dial. Start loads the digit saved under saveKey, using the inspector value as the
 * default. Each touch counts 0 to 9 and back to 0, saves the digit and notifies Info.
 */
using UnityEngine;

public class NumberButton : Button
{
    public int Number;
    public tk2dTextMesh NumberValue;

    public S4Kinko Info;

    public string saveKey;

    public override void Start()
    {
        Number = PlayerPrefs.GetInt(saveKey, Number);
        NumberValue.text = Number.ToString();
    }

    void OnTouch()
    {
        Number++;
        if (Number > 9) Number = 0;
        PlayerPrefs.SetInt(saveKey, Number);
        NumberValue.text = Number.ToString();
        Info.OnValueChanged();
    }
}
