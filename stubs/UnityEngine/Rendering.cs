// Stand-in for the Unity engine (host, not rebuilt): renderers, materials, textures, text, lights and particles hold their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		public Color color = Color.white;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material () {}
		public Material (Material source) { name = source.name; color = source.color; colors = new Dictionary<string, Color>(source.colors); }
		// "_Color" is color; other names are kept (missing: white).
		public Color GetColor (string propertyName) { Color c; return propertyName == "_Color" ? color : colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetColor (string propertyName, Color c) { if (propertyName == "_Color") color = c; else colors[propertyName] = c; }
	}

	public class Renderer : Component {
		public Material sharedMaterial;
		bool own;
		// Its own copy of the shared material, made at the first use (as the engine does).
		public Material material {
			get { if (!own) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); own = true; } return sharedMaterial; }
		}
		internal override void OnCloned () { own = false; }
	}
	public class MeshRenderer : Renderer {}
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}
	public class Sprite : Object {}

	public class Texture : Object {
		public int width, height;
	}
	public class Texture2D : Texture {
		readonly Color[] pixels;
		public Texture2D (int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public void SetPixel (int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		public void Apply () {}
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}
	public class TextMesh : Component {
		public string text = "";
	}
	public class Light : Behaviour {
		public float intensity = 1;
	}
	public class ParticleSystem : Component {
		public float playbackSpeed = 1;
	}
}
