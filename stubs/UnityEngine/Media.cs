// Stand-in for Unity's engine written for this project: audio, textures, materials, renderers, cameras and other components that hold their data without drawing or playing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum AudioType { UNKNOWN, ACC, AIFF, MOD, MPEG, OGGVORBIS, S3M, WAV, XM }

	public class AudioClip : Object
	{
		public int samples { get; internal set; }
		public int channels { get; internal set; }
		public int frequency { get; internal set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0; } }
		internal AudioClip(string name) { this.name = name; channels = 1; frequency = 44100; }
		/// <summary>
		/// _3D and stream are ignored in this stub; Unity uses them to make a 3D or a streamed
		/// clip.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip(name) { samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	// Play records what played: isPlaying, playCount and lastPlayed.
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float pitch { get; set; } = 1;
		public float volume { get; set; } = 1;
		public bool playOnAwake { get; set; } = true;
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }
		public int playCount;
		public AudioClip lastPlayed;
		public void Play() { isPlaying = true; playCount++; lastPlayed = clip; }
		public void Stop() { isPlaying = false; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444, RGB24, RGBA32, ARGB32 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color32[] pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		/// <summary>
		/// format and mipmap are ignored in this stub, unlike Unity, which builds the texture in
		/// that format and with a mip chain when mipmap is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); }

		void Resize(int w, int h)
		{
			base.width = w;
			base.height = h;
			pixels = new Color32[Math.Max(0, w * h)];
		}
		public override int width { get { return base.width; } set { } }
		public override int height { get { return base.height; } set { } }

		// Reads the size from a PNG (IHDR) or JPEG (SOF) header; the pixels are left blank.
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (!ImageSize(data, out w, out h)) return false;
			Resize(w, h);
			return true;
		}

		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null) return false;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
				h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
				return true;
			}
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			for (int i = 2; i + 9 < d.Length;)
			{
				if (d[i] != 0xFF) { i++; continue; }
				int marker = d[i + 1];
				if (marker == 0xFF) { i++; continue; }
				if (marker == 0xD8 || marker == 0x01 || marker >= 0xD0 && marker <= 0xD7) { i += 2; continue; }
				int len = d[i + 2] << 8 | d[i + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = d[i + 5] << 8 | d[i + 6];
					w = d[i + 7] << 8 | d[i + 8];
					return true;
				}
				i += 2 + len;
			}
			return false;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
		}
		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
		/// <summary>
		/// Apply does nothing in this stub; Unity uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a shader in this stub, unlike Unity, where a name that matches no shader
		/// gives null.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; name = (object)shader == null ? "" : shader.name; }
		public Shader shader { get; set; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		T Get<T>(string key, T def) { object v; return values.TryGetValue(key, out v) ? (T)v : def; }
		public void SetTexture(string propertyName, Texture texture) { values["tex" + propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return Get<Texture>("tex" + propertyName, null); }
		public void SetColor(string propertyName, Color color) { values["col" + propertyName] = color; }
		public Color GetColor(string propertyName) { return Get("col" + propertyName, Color.white); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { values["off" + propertyName] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { values["scl" + propertyName] = scale; }
	}

	public class Font : Object { }

	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		// As Unity's renderer.material, never null for a renderer.
		public Material material { get { if ((object)mat == null) mat = new Material((Shader)null); return mat; } set { mat = value; } }
		public int sortingOrder { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

		// The active object tagged MainCamera that has a Camera.
		public static Camera main
		{
			get
			{
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = g.GetComponent<Camera>();
					if ((object)c != null) return c;
				}
				return null;
			}
		}

		// Plain orthographic mapping onto the screen, no rotation.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			// The camera's rect is not used here, unlike Unity, which maps into the camera's own
			// viewport on the screen.
			float h = 2 * orthographicSize, w = h * Screen.width / Screen.height;
			return new Vector3((d.x / w + 0.5f) * Screen.width, (d.y / h + 0.5f) * Screen.height, d.z);
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public bool isPlaying { get; private set; }
		public int playCount;
		public void Play(bool withChildren)
		{
			isPlaying = true;
			playCount++;
			if (withChildren)
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
					if (!ReferenceEquals(p, this)) p.Play(false);
		}
		public void Play() { Play(true); }
	}

	// No animations play here: no state has a tag.
	public struct AnimatorStateInfo
	{
		public bool IsTag(string tag) { return false; }
	}

	public class Animator : Behaviour
	{
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
	}

	public static class Resources
	{
		// Looks for <base dir>/Resources/<path>.<ext>: sounds give an AudioClip, images a Texture2D.
		public static Object Load(string path)
		{
			string file = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"), path);
			string dir = Path.GetDirectoryName(file), stem = Path.GetFileName(file);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, stem + ".*"))
			{
				switch (Path.GetExtension(f).ToLowerInvariant())
				{
					case ".mp3": case ".ogg": case ".wav":
						// The clip gets only its name and has zero samples, unlike Unity, which
						// loads the sound's data.
						return new AudioClip(stem);
					case ".png": case ".jpg": case ".jpeg":
						Texture2D t = new Texture2D(2, 2) { name = stem };
						t.LoadImage(File.ReadAllBytes(f));
						return t;
				}
			}
			return null;
		}
	}
}
