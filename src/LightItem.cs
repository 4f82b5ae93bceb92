/*
 * Shows either the On or the Off sprite according to IsOn; Awake starts it off and Initialize sets
 * the state.
 */
using UnityEngine;

public class LightItem : MonoBehaviour
{
    public tk2dBaseSprite On;
    public tk2dBaseSprite Off;

    public int X;

    public int Y;

    public bool _isOn;
    public bool IsOn
    {
        get { return _isOn; }
        set
        {
            _isOn = value;
            On.gameObject.SetActive(value);
            Off.gameObject.SetActive(!value);
        }
    }

    void Awake()
    {
        IsOn = false;
    }

    public void Initialize(bool on)
    {
        IsOn = on;
    }
}
