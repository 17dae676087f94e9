// Stand-in for Unity 3.x's drawing and sound. Nothing is drawn or played: values are kept so that
// they can be read back. Not Unity's code: written from what the game's scripts call.
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		internal Material Copy() => (Material)MemberwiseClone();
	}

	/// <summary>Arrays are copied in and out, as in Unity.</summary>
	public class Mesh : Object
	{
		Vector3[] vertexArray = new Vector3[0];
		Vector2[] uvArray = new Vector2[0];
		public Vector3[] vertices { get => vertexArray.ToArray(); set => vertexArray = value.ToArray(); }
		public Vector2[] uv { get => uvArray.ToArray(); set => uvArray = value.ToArray(); }
		internal Mesh Copy() => (Mesh)MemberwiseClone();
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public bool isVisible = true;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Texture2D : Object { }

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static void DrawTexture(Rect position, Texture2D image) { }
	}

	public static class Screen
	{
		public static int width => 320;
		public static int height => 480;
	}

	/// <summary>A silent placeholder whose length the scene sets.</summary>
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>Starts the clip, or resumes it after Pause.</summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
	}
}
