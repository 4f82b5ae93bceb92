/*
 * Animates the number shown in a tk2d text mesh from one integer to another with iTween. iTween
 * calls OnCountUpdate with each interpolated value.
 */
using UnityEngine;

/// <summary>
/// Countup for Sprite Font
/// </summary>
[RequireComponent(typeof(tk2dTextMesh))]
public class exSpriteFontCountup : MonoBehaviour 
{
    tk2dTextMesh Text;

    void Awake()
    {
        Text = GetComponent<tk2dTextMesh>();
    }

    public void Countup(int to)
    {
        int from = 0;
        // Text that is not an integer makes TryParse set from to 0, so the count starts at zero.
        int.TryParse(Text.text, out from);
        Countup(from, to);
    }

    public void Countup(int from, int to)
    {
        Countup(from, to, 0.5f);
    }

    public void Countup(int from, int to,float time)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "time", time, "onupdate", "OnCountUpdate"));
    }

    void OnCountUpdate(float value)
    {
        // The cast truncates, so 41.8 shows as 41.
        Text.text = ((int)value).ToString ();
    }

    
}
