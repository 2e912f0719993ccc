// Stand-in for Unity's devices and renderer: sound, lights, materials, cameras and the navigation
// agent, as plain data. Nothing is heard or drawn. Not Unity's code.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		/// <summary>Play On Awake: a source with a clip starts when it is enabled or its object becomes active.</summary>
		void OnEnable() { isPlaying = isPlaying || playOnAwake && clip != null; }

		void OnDisable() { isPlaying = false; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Camera : Behaviour { }

	public class Animator : Behaviour { }

	/// <summary>The editor's scene drawing: draws nothing here.</summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireSphere(Vector3 center, float radius) { }

		public static void DrawWireCube(Vector3 center, Vector3 size) { }

		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	/// <summary>Walks its transform straight toward the destination at speed while enabled.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		void Update()
		{
			if (destination.HasValue)
				transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
		}
	}
}
