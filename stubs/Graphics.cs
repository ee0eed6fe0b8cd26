// Stand-in for the Unity engine's graphics, audio, animation and physics components: plain data that
// the scripts set and read back; nothing is drawn, played or simulated.
namespace UnityEngine;
using System.Collections.Generic;

public class Renderer : Behaviour
{
	public Material sharedMaterial;
	/// <summary>
	/// Returns the shared material itself, whereas Unity's material getter gives the renderer its
	/// own copy.
	/// </summary>
	public Material material { get => sharedMaterial; set => sharedMaterial = value; }
}

public class MeshRenderer : Renderer { }

public class MeshFilter : Component
{
	public Mesh mesh;
}

public class Mesh : Object
{
	public Vector3[] vertices;
	public int[] triangles;
}

public class Shader : Object
{
	public static Shader Find(string name) => new();
}

public class Material : Object
{
	public Color color = Color.white;
	public Texture mainTexture;
	public Material(Shader shader = null) { }
	public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }
	public void SetTexture(string name, Texture texture) { if (name == "_MainTex") mainTexture = texture; }
}

public class Texture : Object
{
	public int width, height;
	public TextureWrapMode wrapMode;
	public FilterMode filterMode;
}

public class Texture2D : Texture
{
	Dictionary<(int, int), Color> pixels = new();
	public Texture2D(int width, int height, TextureFormat format = 0, bool mipmap = true) { this.width = width; this.height = height; }
	public void SetPixel(int x, int y, Color color) => pixels[(x, y)] = color;
	public Color GetPixel(int x, int y) => pixels.GetValueOrDefault((x, y));
	public void Apply() { }
	public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
	{
		width = textures[0].width;
		height = textures[0].height;
		pixels = new(textures[0].pixels);
		return new[] { new Rect(0, 0, 1, 1) };
	}
}

public enum TextureFormat { ARGB32 }
public enum TextureWrapMode { Repeat, Clamp }
public enum FilterMode { Point, Bilinear }
public enum PrimitiveType { Cube }

public class GUIText : Behaviour
{
	public Material material = new();
}

public class ParticleEmitter : Component
{
	public float minSize, maxSize;
}

public class ParticleRenderer : Renderer
{
	public float maxParticleSize;
}

public class Rigidbody : Component
{
	public bool isKinematic;
	public float mass = 1;
}

public class Collider : Component { }

public class AudioSource : Behaviour
{
	public float volume = 1;
	public bool isPlaying;
	public void Play() => isPlaying = true;
}

public class Animation : Behaviour
{
	public string clip;
	/// <summary>
	/// Sets clip at once; in Unity, CrossFade blends over time and leaves clip, the default clip,
	/// as it was.
	/// </summary>
	public void CrossFade(string animation) => clip = animation;
}
