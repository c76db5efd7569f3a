// Stand-in for the game engine (UnityEngine): the built-in components and assets the project uses.
// There is no renderer, no audio and no particles: each keeps the state the game sets and reads.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		public static Camera[] allCameras
		{
			get { return Engine.sComponents.OfType<Camera>().Where(c => !c.mDestroyed && c.enabled && c.gameObject.activeInHierarchy).ToArray(); }
		}

		/// <summary>
		/// The first live, enabled camera, with no tag check. Unity's Camera.main needs the
		/// MainCamera tag.
		/// </summary>
		public static Camera main { get { return allCameras.FirstOrDefault(); } }

		/// <summary>One pixel is one world unit across the view, the ray looking along the camera's forward.</summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 origin = transform.position + transform.right * (pos.x - Screen.width / 2f) + transform.up * (pos.y - Screen.height / 2f);
			return new Ray(origin, transform.forward);
		}

		/// <summary>The inverse of ScreenPointToRay, for the host's taps.</summary>
		public Vector3 WorldToScreenPoint(Vector3 pos)
		{
			Vector3 d = pos - transform.position;
			return new Vector3(Vector3.Dot(d, transform.right) + Screen.width / 2f, Vector3.Dot(d, transform.up) + Screen.height / 2f, Vector3.Dot(d, transform.forward));
		}
	}

	public class Material
	{
		readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> mScales = new Dictionary<string, Vector2>();
		public Texture mainTexture;

		public Material() { }
		public Material(Material source)
		{
			mColors = new Dictionary<string, Color>(source.mColors);
			mOffsets = new Dictionary<string, Vector2>(source.mOffsets);
			mScales = new Dictionary<string, Vector2>(source.mScales);
			mainTexture = source.mainTexture;
		}

		public void SetColor(string name, Color color) { mColors[name] = color; }
		public Color GetColor(string name) { return mColors.TryGetValue(name, out var c) ? c : Color.white; }
		public void SetTextureOffset(string name, Vector2 offset) { mOffsets[name] = offset; }
		public Vector2 GetTextureOffset(string name) { return mOffsets.TryGetValue(name, out var v) ? v : Vector2.zero; }
		public void SetTextureScale(string name, Vector2 scale) { mScales[name] = scale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public float time;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Simulate(float t) { time += t; }
		public void Clear() { time = 0; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public float time;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; time = 0; }
		void Update() { if (isPlaying) time += Time.deltaTime; }
	}

	public class Texture
	{
		public int width, height;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class GUIStyle { }
}
