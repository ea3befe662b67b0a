// Stand-in for the Unity engine's built-in components and assets: camera, colliders, 2D body, audio, sprites, text.
namespace UnityEngine
{
	/// <summary>
	/// Orthographic: the screen shows x -7.5 to 7.5 and y -5 to 5 around the camera's position.
	/// </summary>
	public class Camera : Component
	{
		public static Camera main { get { return Engine.mainCamera(); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x - 7.5f + 15f * p.x / Screen.width, c.y - 5f + 10f * p.y / Screen.height, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x + 7.5f) / 15f * Screen.width, (p.y - c.y + 5f) / 10f * Screen.height, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collider2D : Component { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	/// <summary>
	/// Moves its object by its velocity each frame; no gravity.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class AudioClip : Object { }

	/// <summary>
	/// Prints each clip played and each change of mute.
	/// </summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		bool muted;

		public bool mute
		{
			get { return muted; }
			set
			{
				if (muted != value) Engine.print((value ? "mute " : "unmute ") + name);
				muted = value;
			}
		}

		public void Play() { PlayOneShot(clip); }

		public void PlayOneShot(AudioClip played)
		{
			Engine.print("sound " + (played ? played.name : "(none)") + " from " + name);
		}
	}

	public class Renderer : Component { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Sprite : Object { }

	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text = "";
	}
}
