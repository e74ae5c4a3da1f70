// Stand-in for Unity's camera, animation, audio, rendering and asset types, plainly.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so nothing is added; Unity adds the required component to the
		/// object when a script carrying this attribute is added.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute { }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5.0f;

		// The active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					// The enabled flag is not checked, so a disabled camera on an active object
					// can be returned; Unity's Camera.main takes only an enabled camera.
					if (c.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		// Orthographic: the view spans 2 x orthographicSize high and the screen's aspect wide.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			// The camera's rotation and any perspective projection are ignored, while Unity's
			// version applies both.
			Vector3 p = position - transform.position;
			float halfH = orthographicSize;
			float halfW = orthographicSize * Screen.width / Screen.height;
			return new Vector3(p.x / (2 * halfW) + 0.5f, p.y / (2 * halfH) + 0.5f, p.z);
		}
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; internal set; }
		/// <summary>
		/// Only "Play" matches, whatever state is running; Unity compares the name with the current
		/// state's name.
		/// </summary>
		public bool IsName(string name) { return name == "Play"; }
	}

	// One state, "Play", whose normalized time runs one a second x speed while enabled.
	public class Animator : Behaviour
	{
		float _Time;
		public float speed = 1.0f;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { normalizedTime = _Time };
		}

		internal override void Tick()
		{
			if (enabled) _Time += Time.deltaTime * speed;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// Plays for clip.length seconds of real time unless it loops.
	public class AudioSource : Behaviour
	{
		float _Time;
		bool _Playing;
		bool _Paused;

		public AudioClip clip;
		public float volume = 1.0f;
		public bool loop;
		public bool playOnAwake = true;

		public bool isPlaying { get { return _Playing && !_Paused; } }

		public void Play()
		{
			// Each play is logged to the console, which Unity's AudioSource.Play does not do.
			Debug.Log("Play " + clip.name);
			_Playing = true;
			_Paused = false;
			_Time = 0;
		}
		public void Stop() { _Playing = false; }
		public void Pause() { _Paused = true; }
		public void UnPause() { _Paused = false; }

		internal override void Tick()
		{
			if (!isPlaying || loop) return;
			// A fixed 1/60 second is added per tick whatever the frame's real duration, unlike
			// Unity, whose playback follows the audio clock.
			_Time += 1.0f / 60.0f;
			if (_Time >= clip.length) _Playing = false;
		}
	}

	public class Material
	{
		System.Collections.Generic.Dictionary<string, Vector2> _Offsets = new System.Collections.Generic.Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 value) { _Offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { return _Offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// A PNG of the texture: blank, as the art is missing (white, opaque).
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 4];
				for (int i = 1; i < row.Length; ++i) row[i] = 255;
				for (int y = 0; y < height; ++y) z.Write(row, 0, row.Length);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new MemoryStream();
			WriteInt(header, width);
			WriteInt(header, height);
			header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			WriteChunk(png, "IHDR", header.ToArray());
			WriteChunk(png, "IDAT", raw.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(Stream s, int v)
		{
			s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4);
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			WriteInt(s, data.Length);
			byte[] body = new byte[4 + data.Length];
			for (int i = 0; i < 4; ++i) body[i] = (byte)type[i];
			data.CopyTo(body, 4);
			s.Write(body, 0, body.Length);
			uint crc = 0xffffffff;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; ++k) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(s, (int)~crc);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; } = new Texture2D(1, 1);
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	// Reads a local file; its bytes are empty when it is missing.
	public class WWW
	{
		public byte[] bytes { get; private set; }
		public WWW(string url) { bytes = File.Exists(url) ? File.ReadAllBytes(url) : new byte[0]; }
	}
}
