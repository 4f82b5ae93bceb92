// Stand-in for UnityEngine's renderers, materials, meshes, lights and textures: they keep state and draw nothing; Texture2D has a real PNG codec.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine;

public class Renderer : Component
{
	[SerializeField] Material shared;
	[NonSerialized] bool own;
	/// <summary>
	/// A renderer with no material gets a new empty one on first read here, where Unity returns
	/// null.
	/// </summary>
	public Material sharedMaterial { get => shared ??= new Material(); set { shared = value; own = false; } }
	// Like Unity, the first read of material swaps in a copy owned by this renderer.
	public Material material
	{
		get
		{
			if (!own) { shared = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; own = true; }
			return shared;
		}
		set { shared = value; own = true; }
	}
}

public class MeshRenderer : Renderer { }

public class LineRenderer : Renderer
{
	[SerializeField] Vector3[] positions = { Vector3.zero, Vector3.forward };
	public int VertexCount => positions.Length;
	public void SetVertexCount(int count) => Array.Resize(ref positions, Math.Max(0, count));
	public void SetPosition(int index, Vector3 position)
	{
		if (index < 0 || index >= positions.Length) Debug.LogError("LineRenderer.SetPosition index out of bounds!");
		else positions[index] = position;
	}
	public Vector3 GetPosition(int index) => positions[index];
}

public class Material : Object
{
	Dictionary<string, Color> colors = new Dictionary<string, Color>();
	Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
	public Material() { }
	public Material(Material source)
	{
		name = source.name;
		colors = new Dictionary<string, Color>(source.colors);
		textures = new Dictionary<string, Texture>(source.textures);
	}
	public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
	public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
	public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
	public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
	public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
	public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out var t) ? t : null;
}

public class Mesh : Object
{
	public Vector3[] vertices = new Vector3[0];
	public Color[] colors = new Color[0];
	internal Mesh Copy() => new Mesh { name = name + " Instance", vertices = (Vector3[])vertices.Clone(), colors = (Color[])colors.Clone() };
}

public class MeshFilter : Component
{
	[SerializeField] Mesh shared;
	[NonSerialized] bool own;
	public Mesh sharedMesh { get => shared; set { shared = value; own = false; } }
	public Mesh mesh
	{
		get
		{
			if (!own) { shared = shared == null ? new Mesh() : shared.Copy(); own = true; }
			return shared;
		}
		set { shared = value; own = true; }
	}
}

public class Font : Object { }

public class TextMesh : Component
{
	public string text = "";
	public Font font;
}

public class Light : Behaviour
{
	public float intensity = 1f;
	public Color color = Color.white;
}

public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

public class Texture : Object
{
	public int width, height;
}

public class RenderTexture : Texture
{
	public static RenderTexture active;
	/// <summary>
	/// The depth argument is ignored here, while Unity allocates a depth buffer with that many
	/// bits.
	/// </summary>
	public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
}

public class Texture2D : Texture
{
	// RGBA bytes, row 0 at the bottom as in Unity.
	byte[] pixels;
	public TextureFormat format;

	public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
	public Texture2D(int width, int height, TextureFormat format, bool mipmap)
	{
		this.format = format;
		this.width = width;
		this.height = height;
		pixels = new byte[width * height * 4];
		if (format == TextureFormat.RGB24) for (int i = 3; i < pixels.Length; i += 4) pixels[i] = 255;
	}

	static byte B(float v) => (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255f);

	public void SetPixel(int x, int y, Color color)
	{
		// Coordinates outside the texture are dropped here, while Unity clamps or repeats them
		// according to the texture's wrap mode.
		if (x < 0 || y < 0 || x >= width || y >= height) return;
		int i = (y * width + x) * 4;
		pixels[i] = B(color.r); pixels[i + 1] = B(color.g); pixels[i + 2] = B(color.b);
		pixels[i + 3] = format == TextureFormat.RGB24 ? (byte)255 : B(color.a);
	}

	public Color GetPixel(int x, int y)
	{
		// Coordinates are always clamped here, while Unity clamps or repeats them according to the
		// texture's wrap mode.
		int i = (Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)) * 4;
		return new Color(pixels[i] / 255f, pixels[i + 1] / 255f, pixels[i + 2] / 255f, pixels[i + 3] / 255f);
	}

	/// <summary>
	/// Does nothing here, since nothing is drawn, while in Unity it uploads SetPixel changes to the
	/// GPU.
	/// </summary>
	public void Apply() { }

	// Nothing is rendered, so the screen (or RenderTexture.active) reads as transparent black.
	public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
	{
		for (int y = 0; y < (int)source.height; y++)
			for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, new Color(0, 0, 0, 0));
	}

	static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
	static uint[] crcTable;

	static uint Crc(byte[] b)
	{
		if (crcTable == null)
		{
			crcTable = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
				crcTable[n] = c;
			}
		}
		uint r = 0xFFFFFFFF;
		foreach (byte x in b) r = crcTable[(r ^ x) & 0xFF] ^ (r >> 8);
		return r ^ 0xFFFFFFFF;
	}

	static void PutBE(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
	static int GetBE(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];

	static void Chunk(Stream o, string type, byte[] data)
	{
		var c = new byte[data.Length + 4];
		Encoding.ASCII.GetBytes(type, 0, 4, c, 0);
		data.CopyTo(c, 4);
		var n = new byte[4];
		PutBE(n, 0, (uint)data.Length); o.Write(n);
		o.Write(c);
		PutBE(n, 0, Crc(c)); o.Write(n);
	}

	// 8-bit RGBA, every row with filter 0.
	public byte[] EncodeToPNG()
	{
		int stride = width * 4;
		var raw = new byte[(stride + 1) * height];
		for (int y = 0; y < height; y++) Buffer.BlockCopy(pixels, (height - 1 - y) * stride, raw, y * (stride + 1) + 1, stride);
		var z = new MemoryStream();
		using (var d = new ZLibStream(z, CompressionLevel.Optimal, true)) d.Write(raw);
		var header = new byte[13];
		PutBE(header, 0, (uint)width); PutBE(header, 4, (uint)height);
		header[8] = 8; header[9] = 6;
		var o = new MemoryStream();
		o.Write(Signature);
		Chunk(o, "IHDR", header);
		Chunk(o, "IDAT", z.ToArray());
		Chunk(o, "IEND", new byte[0]);
		return o.ToArray();
	}

	// Decodes 8-bit, non-interlaced PNGs (grey, RGB, palette, grey+alpha, RGBA); anything else returns false and leaves the texture as it was.
	public bool LoadImage(byte[] data)
	{
		try
		{
			if (data == null || data.Length < 8 || !data.Take(8).SequenceEqual(Signature)) return false;
			int p = 8, w = 0, h = 0, type = -1;
			byte[] palette = null, alpha = null;
			var idat = new MemoryStream();
			while (p + 8 <= data.Length)
			{
				int len = GetBE(data, p), d = p + 8;
				string t = Encoding.ASCII.GetString(data, p + 4, 4);
				if (t == "IHDR")
				{
					w = GetBE(data, d); h = GetBE(data, d + 4); type = data[d + 9];
					if (data[d + 8] != 8 || data[d + 12] != 0) return false;
				}
				else if (t == "PLTE") palette = data.Skip(d).Take(len).ToArray();
				else if (t == "tRNS") alpha = data.Skip(d).Take(len).ToArray();
				else if (t == "IDAT") idat.Write(data, d, len);
				else if (t == "IEND") break;
				p = d + len + 4;
			}
			int ch = type switch { 0 => 1, 2 => 3, 3 => 1, 4 => 2, 6 => 4, _ => 0 };
			if (ch == 0 || w <= 0 || h <= 0 || type == 3 && palette == null) return false;
			idat.Position = 0;
			var inflated = new MemoryStream();
			using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(inflated);
			byte[] raw = inflated.ToArray();
			int stride = w * ch;
			if (raw.Length < (stride + 1) * h) return false;
			var cur = new byte[stride];
			var prev = new byte[stride];
			var result = new byte[w * h * 4];
			for (int y = 0; y < h; y++)
			{
				int row = y * (stride + 1), filter = raw[row];
				for (int i = 0; i < stride; i++)
				{
					int a = i >= ch ? cur[i - ch] : 0, b = prev[i], c = i >= ch ? prev[i - ch] : 0;
					int pa = Math.Abs(b - c), pb = Math.Abs(a - c), pc = Math.Abs(a + b - 2 * c);
					cur[i] = (byte)(raw[row + 1 + i] + filter switch
					{
						0 => 0, 1 => a, 2 => b, 3 => (a + b) / 2,
						4 => pa <= pb && pa <= pc ? a : pb <= pc ? b : c,
						_ => throw new InvalidDataException()
					});
				}
				for (int x = 0; x < w; x++)
				{
					int s = x * ch, q = ((h - 1 - y) * w + x) * 4;
					if (type == 3)
					{
						int k = cur[s];
						result[q] = palette[k * 3]; result[q + 1] = palette[k * 3 + 1]; result[q + 2] = palette[k * 3 + 2];
						result[q + 3] = alpha != null && k < alpha.Length ? alpha[k] : (byte)255;
					}
					else if (ch < 3)
					{
						result[q] = result[q + 1] = result[q + 2] = cur[s];
						result[q + 3] = ch == 2 ? cur[s + 1] : (byte)255;
					}
					else
					{
						result[q] = cur[s]; result[q + 1] = cur[s + 1]; result[q + 2] = cur[s + 2];
						result[q + 3] = ch == 4 ? cur[s + 3] : (byte)255;
					}
				}
				(cur, prev) = (prev, cur);
			}
			width = w; height = h; pixels = result;
			format = TextureFormat.ARGB32;
			return true;
		}
		catch (Exception) { return false; }
	}
}
