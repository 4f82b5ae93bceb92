/*
 * Copies the animated Value color onto the tk2d sprite each LateUpdate while the Animation plays.
 * This lets animation clips drive the sprite color through that field.
 */
using UnityEngine;

/// <summary>
/// animation
/// tk2dSpriteをAnimationを使って色を変える
/// </summary>
[RequireComponent(typeof(Animation))]
public class exSpriteColorAnimation : MonoBehaviour
{
    tk2dSprite Sprite;
    tk2dFont SpriteFont;


    public bool AlphaOnly = false;
    /// <summary>
    /// Value for Animation Edit
    /// </summary>
    [HideInInspector]
    public Color Value = Color.white;

    void Start()
    {
        Sprite = GetComponent<tk2dSprite>();
        SpriteFont = GetComponent<tk2dFont>();
    }

    void LateUpdate()
    {
        if (animation.isPlaying)
        {
            // Objects with a tk2dFont are skipped; otherwise a tk2dSprite must be present.
            if (!SpriteFont)
            {
                // AlphaOnly keeps the sprite's RGB and takes only the alpha from Value.
                Sprite.color = AlphaOnly ? new Color(Sprite.color.r, Sprite.color.g, Sprite.color.b, Value.a) : Value;
            }
        }
    }
}
