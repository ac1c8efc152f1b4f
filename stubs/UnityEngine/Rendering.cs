// Stand-in for the Unity engine (UnityEngine): cameras, renderers, materials, shaders, textures, text assets, animation and the immediate-mode GUI (values stored, nothing drawn).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	/// <summary>Maps screen pixels to world units one to one around its position, looking along +z.</summary>
	public partial class Camera : Behaviour
	{
		public bool orthographic;

		/// <summary>
		/// Unlike Unity, which returns null when no enabled camera carries the MainCamera tag, this
		/// stub falls back to the first enabled camera it finds, so main is null only when no
		/// camera is enabled at all.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Component c in Engine.LiveComponents(typeof(Camera)))
				{
					Camera cam = (Camera)c;
					if (!cam.enabled)
						continue;
					if (cam.CompareTag("MainCamera"))
						return cam;
					if (first == null)
						first = cam;
				}
				return first;
			}
		}

		/// <summary>
		/// Unity projects through the camera's rotation and projection; this stub ignores both, so
		/// with an 800x600 screen and the camera at (10, 0, -10), pixel (400, 300, 5) maps to (400
		/// - 400 + 10, 300 - 300 + 0, -10 + 5) = (10, 0, -5).
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 at = transform.position;
			return new Vector3(p.x - Screen.width / 2f + at.x, p.y - Screen.height / 2f + at.y, at.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 at = transform.position;
			return new Vector3(p.x - at.x + Screen.width / 2f, p.y - at.y + Screen.height / 2f, p.z - at.z);
		}

		/// <summary>
		/// The ray always points along +z whatever the camera's rotation, where Unity's ray follows
		/// the camera's view direction.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
		}
	}

	public partial class Renderer : Component
	{
		Material shared;
		[NonSerialized]
		bool owned;

		public Material sharedMaterial
		{
			set
			{
				shared = value;
				owned = false;
			}
		}

		/// <summary>This renderer's own copy of its material, made on first use (a blank material when it has none).</summary>
		public Material material
		{
			get
			{
				if (!owned)
				{
					// Unity names the copy after the source with " (Instance)" appended; this stub
					// keeps the source name unchanged.
					shared = shared != null ? new Material(shared) : new Material(Shader.Find("Diffuse"));
					owned = true;
				}
				return shared;
			}
			set { sharedMaterial = value; }
		}
	}

	public partial class MeshRenderer : Renderer
	{
	}

	public partial class Shader : Object
	{
		static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name yields a shader, created and cached on first request, where Unity returns null
		/// for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!known.TryGetValue(name, out s))
				known[name] = s = new Shader { objectName = name };
			return s;
		}
	}

	public partial class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
			objectName = "New Material";
		}

		public Material(Material source)
		{
			shader = source.shader;
			objectName = source.objectName;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			// The texture is discarded here, where Unity assigns it to the material.
			set { }
		}

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
	}

	public partial class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	/// <summary>A texture without pixels: it knows its size (read from PNG/JPEG headers) and encodes as a blank image of that size.</summary>
	public partial class Texture2D : Texture
	{
		byte[] image;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Only the size is read from the PNG or JPEG header and the bytes are kept as they are,
		/// where Unity decodes the pixels into the texture.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (!Images.TryReadSize(data, out w, out h))
				return false;
			width = w;
			height = h;
			image = data;
			return true;
		}

		/// <summary>
		/// Unity encodes the texture's pixels; this stub hands back the loaded bytes when they are
		/// a PNG and otherwise a blank image of the current size.
		/// </summary>
		public byte[] EncodeToPNG()
		{
			return image != null && Images.IsPng(image) ? image : Images.BlankPng(width, height);
		}

		/// <summary>
		/// The loaded bytes come back unchanged when they are a JPEG, where Unity re-encodes the
		/// pixels; otherwise a blank grey image of the current size is returned.
		/// </summary>
		public byte[] EncodeToJPG()
		{
			return image != null && Images.IsJpeg(image) ? image : Images.BlankJpeg(width, height);
		}
	}

	public partial class TextAsset : Object
	{
		readonly byte[] data;

		internal TextAsset(string name, byte[] data)
		{
			objectName = name;
			this.data = data;
		}

		public string text { get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); } }

		public override string ToString()
		{
			return text;
		}
	}

	public enum WrapMode
	{
		PingPong = 4
	}

	public partial struct Keyframe
	{
		/// <summary>
		/// Time and value are dropped here, where Unity stores them in the key.
		/// </summary>
		public Keyframe(float time, float value)
		{
		}
	}

	public partial class AnimationCurve
	{
		/// <summary>
		/// The keys are dropped, so a curve here holds no data, where Unity keeps them for
		/// evaluation.
		/// </summary>
		public AnimationCurve(params Keyframe[] keys)
		{
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
	}

	public partial class AnimationClip : Object
	{
		internal readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();

		public WrapMode wrapMode;

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			curves[relativePath + "/" + type.Name + "." + propertyName] = curve;
		}
	}

	/// <summary>Keeps its clips and records what it was asked to play; nothing is animated.</summary>
	public partial class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		public WrapMode wrapMode;
		public readonly List<string> played = new List<string>();

		public AnimationClip GetClip(string name)
		{
			AnimationClip c;
			return clips.TryGetValue(name, out c) ? c : null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			clips[newName] = clip;
		}

		public void RemoveClip(AnimationClip clip)
		{
			foreach (KeyValuePair<string, AnimationClip> pair in new List<KeyValuePair<string, AnimationClip>>(clips))
				if (pair.Value == (object)clip)
					clips.Remove(pair.Key);
		}

		public bool Play(string animation)
		{
			if (!clips.ContainsKey(animation))
				return false;
			played.Add(animation);
			return true;
		}

		public IEnumerator GetEnumerator()
		{
			return clips.Keys.GetEnumerator();
		}
	}

	public partial class GUIText : Behaviour
	{
		public string text = "";
	}

	public partial class GUIStyle
	{
	}

	/// <summary>OnGUI is never called by the stand-in; a button reports not pressed.</summary>
	public static partial class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return false;
		}
	}

	public static partial class Gizmos
	{
		/// <summary>
		/// The colour is discarded and the draw calls below do nothing, where Unity draws them in
		/// the Scene view.
		/// </summary>
		public static Color color { set { } }

		public static void DrawSphere(Vector3 center, float radius)
		{
		}

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}
	}

	internal static class Images
	{
		internal static bool IsPng(byte[] d)
		{
			return d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G';
		}

		internal static bool IsJpeg(byte[] d)
		{
			return d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8;
		}

		internal static bool TryReadSize(byte[] d, out int width, out int height)
		{
			width = height = 0;
			if (d == null)
				return false;
			if (IsPng(d))
			{
				width = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
				height = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
				return true;
			}
			if (!IsJpeg(d))
				return false;
			for (int i = 2; i + 9 < d.Length;)
			{
				if (d[i] != 0xFF)
					return false;
				byte marker = d[i + 1];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					height = d[i + 5] << 8 | d[i + 6];
					width = d[i + 7] << 8 | d[i + 8];
					return true;
				}
				i += 2 + (d[i + 2] << 8 | d[i + 3]);
			}
			return false;
		}

		/// <summary>A fully transparent RGBA PNG of that size.</summary>
		internal static byte[] BlankPng(int width, int height)
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + 4 * width];
				for (int y = 0; y < height; y++)
					z.Write(row, 0, row.Length);
			}
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			BigEndian(b, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(b, 8 + data.Length, (int)~crc);
			s.Write(b, 0, b.Length);
		}

		/// <summary>A mid-grey baseline greyscale JPEG of that size: every 8x8 block has no DC change and no AC terms.</summary>
		internal static byte[] BlankJpeg(int width, int height)
		{
			List<byte> j = new List<byte> { 0xFF, 0xD8, 0xFF, 0xDB, 0, 67, 0 };
			for (int i = 0; i < 64; i++)
				j.Add(1);
			j.AddRange(new byte[] { 0xFF, 0xC0, 0, 11, 8, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 1, 1, 0x11, 0 });
			foreach (byte table in new byte[] { 0x00, 0x10 })
			{
				j.AddRange(new byte[] { 0xFF, 0xC4, 0, 20, table, 1 });
				j.AddRange(new byte[16]);
			}
			j.AddRange(new byte[] { 0xFF, 0xDA, 0, 8, 1, 1, 0, 0, 63, 0 });
			long bits = 2L * ((width + 7) / 8) * ((height + 7) / 8);
			j.AddRange(new byte[bits / 8]);
			if (bits % 8 != 0)
				j.Add((byte)(0xFF >> (int)(bits % 8)));
			j.AddRange(new byte[] { 0xFF, 0xD9 });
			return j.ToArray();
		}
	}
}
