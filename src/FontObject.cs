using UnityEngine;

/// <summary>
/// Create Bitmap font
/// </summary>
public class FontObject : ScriptableObject {

	/// <summary>
	/// The source truetype font file.
	/// </summary>
	public Font FontFile;

	/// <summary>
	/// Output file (must be Bitmap font in prefab).
	/// </summary>
	public tk2dFont BitmapFont;
	
	/// <summary>
	/// Scale of the final font against the pixel size.
	/// </summary>
	public Vector2 FontScale;


	/// <summary>
	/// refers to the top color in the gradient.
	/// </summary>
	public Color TopColor;
	/// <summary>
	/// The other end of the gradient that begins at TopColor.
	/// </summary>
	public Color BottomColor;

	/// <summary>
	/// Size of the font texture.
	/// </summary>
	public int CharSize;

	/// <summary>
	/// Size of the characters in the font.
	/// </summary>
	public int FontSize;

	/// <summary>
	/// A single font colour, separate from the Top and Bottom gradient colours.
	/// </summary>
	public Color FontColor;
}
