// Stand-in for the engine's components and assets (UnityEngine): written from the game's calls, not from the maker's code.
// Nothing is drawn or heard: renderers, audio and the camera keep the state the scripts read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		internal Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor(string property, Color value) => colors[property] = value;
		public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : default;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }
	public class GUISkin : Object { public Font font; }

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0], norms = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		int[][] parts = { new int[0] }; // one triangle list per part

		public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])value.Clone(); }
		public Vector3[] normals { get => (Vector3[])norms.Clone(); set => norms = (Vector3[])value.Clone(); }
		public Vector2[] uv { get => (Vector2[])uvs.Clone(); set => uvs = (Vector2[])value.Clone(); }
		// All parts; setting it makes one part.
		public int[] triangles { get => parts.SelectMany(p => p).ToArray(); set => parts = new[] { (int[])value.Clone() }; }
		public int subMeshCount
		{
			get => parts.Length;
			set { int had = parts.Length; Array.Resize(ref parts, value); for (int i = had; i < value; i++) parts[i] = new int[0]; }
		}
		public void SetTriangles(int[] triangles, int submesh) => parts[submesh] = (int[])triangles.Clone();
		public int[] GetTriangles(int submesh) => (int[])parts[submesh].Clone();

		internal Mesh Copy() => new Mesh { name = name, verts = verts, norms = norms, uvs = uvs, parts = (int[][])parts.Clone() };
		internal Bounds bounds
		{
			get
			{
				if (verts.Length == 0) return new Bounds();
				Vector3 lo = verts.Aggregate(Vector3.Min), hi = verts.Aggregate(Vector3.Max);
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}
	}

	public class MeshFilter : Component
	{
		Mesh shared;
		bool own;
		// Its own copy on first read.
		public Mesh mesh
		{
			get { if (!own && shared != null) { shared = shared.Copy(); own = true; } return shared; }
			set { shared = value; own = true; }
		}
		internal Mesh sharedMesh => shared;
	}

	public class Renderer : Component
	{
		Material[] shared = { new Material() };
		bool own;

		public bool enabled = true;
		public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set { shared = new[] { value }; own = false; } }
		public Material material
		{
			get => materials[0];
			set { shared = new[] { value }; own = true; }
		}
		// Its own copies on first read.
		public Material[] materials
		{
			get
			{
				if (!own) { shared = shared.Select(m => m == null ? null : new Material(m)).ToArray(); own = true; }
				return (Material[])shared.Clone();
			}
			set { shared = (Material[])value.Clone(); own = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { public float time = 5; }

	public class TextMesh : Component
	{
		public string text = "";
		public TextAnchor anchor;
		public float characterSize = 1;
	}

	/// <summary>
	/// This stub has only UpperLeft and UpperCenter. Unity's TextAnchor has nine values, from
	/// UpperLeft to LowerRight.
	/// </summary>
	public enum TextAnchor { UpperLeft, UpperCenter }

	public class ParticleSystem : Component { public bool enableEmission = true; }

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		// Inside the inset placed at the object's viewport position times the screen size.
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			var r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return r.Contains(screenPosition);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Bounds LocalBox => new Bounds(Vector3.zero, Vector3.one);

		// The world box around the transformed local box.
		public Bounds bounds
		{
			get
			{
				Bounds b = LocalBox;
				Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
				for (int i = 0; i < 8; i++)
				{
					var corner = b.center + Vector3.Scale(b.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					var w = transform.TransformPoint(corner);
					lo = Vector3.Min(lo, w);
					hi = Vector3.Max(hi, w);
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		internal override Bounds LocalBox => new Bounds(center, size);

		// A new box fits the object's mesh, or its text, where each character but a blank is characterSize wide.
		internal void FitToObject()
		{
			var filter = GetComponent<MeshFilter>();
			var text = GetComponent<TextMesh>();
			if (filter != null && filter.sharedMesh != null)
			{
				Bounds b = filter.sharedMesh.bounds;
				center = b.center;
				size = b.size;
			}
			else if (text != null)
				size = new Vector3(text.text.Count(c => !char.IsWhiteSpace(c)) * text.characterSize, text.characterSize, 0);
		}
	}

	public class CharacterController : Collider
	{
		Vector3 lastMove;
		internal override Bounds LocalBox => new Bounds(Vector3.zero, new Vector3(1, 2, 1));
		internal Vector3 moveDirection => lastMove.normalized;

		public bool isGrounded { get; private set; }
		public Vector3 velocity => Time.deltaTime > 0 ? lastMove / Time.deltaTime : Vector3.zero;

		// A downward move stops on the top of the nearest collider below, which grounds the controller.
		public void Move(Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			isGrounded = false;
			if (motion.y < 0)
			{
				float bottom = from.y - 1, floor = float.NegativeInfinity;
				foreach (var c in Engine.Colliders())
				{
					if (c.isTrigger || c.transform.IsPartOf(transform)) continue;
					Bounds b = c.bounds;
					if (to.x + 0.5f <= b.min.x || to.x - 0.5f >= b.max.x || to.z + 0.5f <= b.min.z || to.z - 0.5f >= b.max.z) continue;
					float top = b.max.y;
					if (top <= bottom + 1e-4f && top >= to.y - 1 && top > floor) floor = top;
				}
				if (!float.IsNegativeInfinity(floor)) { to.y = floor + 1; isGrounded = true; }
			}
			transform.position = to;
			lastMove = to - from;
		}

		public bool SimpleMove(Vector3 speed)
		{
			Move((new Vector3(speed.x, 0, speed.z) + Physics.gravity) * Time.deltaTime);
			return isGrounded;
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class ConstantForce : Component
	{
		public Vector3 force, torque;
	}

	public class Rigidbody : Component
	{
		internal Vector3 velocity, angularVelocity, forces, torques;
		Vector3? moveTo;

		public bool isKinematic;
		public float drag;
		public RigidbodyConstraints constraints;
		public Vector3 position => transform.position;

		public void AddForce(Vector3 force) => forces += force;
		// Besides the force, its turn about the body's middle (r × F, mass 1).
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			forces += force;
			torques += Vector3.Cross(position - middle, force);
		}
		// Pushes the body's middle away from the centre, fading to nothing at the radius.
		public void AddExplosionForce(float force, Vector3 center, float radius)
		{
			Vector3 d = middle - center;
			float dist = d.magnitude;
			if (dist >= radius) return;
			forces += (dist > 1e-5f ? d / dist : Vector3.up) * force * (1 - dist / radius);
		}
		public void MovePosition(Vector3 position) => moveTo = position;
		// Its collider's centre, where it has one.
		Vector3 middle => GetComponent<Collider>() is Collider shape ? shape.bounds.center : position;

		/// <summary>
		/// Unlike Unity, this stub adds no gravity and never stops a body against colliders. Mass
		/// is taken as 1, so each force adds force times dt to the velocity.
		/// </summary>
		internal void Simulate(float dt)
		{
			if (moveTo is Vector3 p) { transform.position = p; moveTo = null; }
			if (isKinematic) { forces = torques = Vector3.zero; return; }
			var push = GetComponent<ConstantForce>();
			velocity += (forces + (push != null ? push.force : Vector3.zero)) * dt;
			angularVelocity += (torques + (push != null ? push.torque : Vector3.zero)) * dt;
			forces = torques = Vector3.zero;
			float keep = float.IsInfinity(drag) ? 0 : Math.Max(0, 1 - drag * dt);
			velocity *= keep;
			for (int axis = 0; axis < 3; axis++)
			{
				if (((int)constraints & (2 << axis)) != 0) velocity[axis] = 0;
				if (((int)constraints & (16 << axis)) != 0) angularVelocity[axis] = 0;
			}
			transform.position += velocity * dt;
			if (angularVelocity != Vector3.zero) transform.Rotate(angularVelocity * (dt * 180 / Mathf.PI), Space.World);
		}
	}

	public class AudioClip : Object
	{
		internal int samples, frequency;
		public float length => frequency > 0 ? (float)samples / frequency : 0;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
			=> new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
	}

	public class AudioSource : Behaviour
	{
		bool playing, paused;
		float place;

		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying => playing;

		public void Play() => Play(0);
		// Starts after delay samples at the 44.1 kHz reference rate, whatever the clip's own; a paused source goes on from its place.
		public void Play(ulong delay)
		{
			if (!enabled || clip == null) return;
			if (!paused) place = -(float)delay / 44100;
			playing = true;
			paused = false;
		}
		public void Pause() { if (playing) { playing = false; paused = true; } }
		public void Stop() { playing = paused = false; place = 0; }

		internal void Tick(float dt)
		{
			if (!playing) return;
			place += dt;
			if (!loop && (clip == null || place >= clip.length)) Stop();
		}
	}

	public class Camera : Behaviour
	{
		Matrix4x4? custom;

		public Color backgroundColor;
		internal float fieldOfView = 60, near = 0.3f, far = 1000;
		internal float aspect => (float)Screen.width / Screen.height;

		// The first active camera tagged "MainCamera".
		public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera")
			.Select(g => g.camera).FirstOrDefault(c => c != null);

		public Matrix4x4 projectionMatrix
		{
			get => custom ?? Matrix4x4.Perspective(fieldOfView, aspect, near, far);
			set => custom = value;
		}
		// The camera looks along its forward, which is -z of the camera space.
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				var m = Matrix4x4.FromTransform(transform.position, transform.rotation).inverse;
				for (int c = 0; c < 4; c++) m[2, c] = -m[2, c];
				return m;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			var inv = (projectionMatrix * worldToCameraMatrix).inverse;
			float x = position.x / Screen.width * 2 - 1, y = position.y / Screen.height * 2 - 1;
			Vector3 a = inv.MultiplyPoint(new Vector3(x, y, -1)), b = inv.MultiplyPoint(new Vector3(x, y, 1));
			return new Ray(a, b - a);
		}

		// z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float half = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
			var local = new Vector3((position.x / Screen.width * 2 - 1) * half * aspect, (position.y / Screen.height * 2 - 1) * half, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 view = worldToCameraMatrix.MultiplyPoint(position);
			Vector3 ndc = projectionMatrix.MultiplyPoint(view);
			return new Vector3((ndc.x + 1) / 2, (ndc.y + 1) / 2, -view.z);
		}
	}
}
