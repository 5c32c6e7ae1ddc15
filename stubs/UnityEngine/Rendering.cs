// Stand-in for the Unity engine (not Unity's code): renderers, materials, textures, text, the
// camera and the GUI as plain data that the host can read back. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	/// <summary>Art is not shipped: a texture is a named blank placeholder.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;

		internal Material Copy()
		{
			return (Material)MemberwiseClone();
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		/// <summary>A unit square scaled and placed by the transform.</summary>
		public Bounds bounds
		{
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public float startWidth;
		public float endWidth;

		public void SetVertexCount(int count)
		{
			System.Array.Resize(ref positions, count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class ParticleEmitter : Component
	{
		public Vector3 localVelocity;
	}

	public class ParticleAnimator : Component
	{
		public float damping = 1f;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in EngineHost.AllSceneObjects())
				{
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled && g.tag == "MainCamera" && g.activeInHierarchy)
						return c;
				}
				return null;
			}
		}

		float Aspect
		{
			get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Every camera is handled as orthographic in this stub, while Unity gives a
			// perspective camera a view that widens with distance.
			float x = (p.x / Screen.width * 2f - 1f) * orthographicSize * Aspect;
			float y = (p.y / Screen.height * 2f - 1f) * orthographicSize;
			return transform.TransformPoint(new Vector3(x, y, p.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / (orthographicSize * Aspect) + 1f) * 0.5f * Screen.width, (local.y / orthographicSize + 1f) * 0.5f * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, 0.3f));
			return new Ray(near, transform.forward);
		}
	}

	public class GUIContent
	{
		public static GUIContent none = new GUIContent();
	}

	/// <summary>Immediate-mode GUI: what is drawn in a frame is kept as text lines.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static readonly List<string> drawn = new List<string>();

		public static void Label(Rect position, string text)
		{
			drawn.Add(text);
		}

		public static void Box(Rect position, GUIContent content)
		{
		}

		public static void Box(Rect position, string text)
		{
			drawn.Add(text);
		}
	}
}
