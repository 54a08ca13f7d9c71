// Stand-in for the Unity engine (UnityEngine): a plain physics of boxes along the world axes, the
// orthographic camera, and the renderers and sounds that keep their state. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = Vector3.Normalize(direction); }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Collider : Component
	{
		public bool isTrigger;

		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	/// <summary>
	/// A box along the world axes: its rotation is not taken into account.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 s = Vector3.Scale(transform.lossyScale, size);
			Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public float drag;
		[SerializeField] Vector3 mvVelocity;
		internal bool mbSleeping;

		public Vector3 velocity { get { return mvVelocity; } set { mvVelocity = value; mbSleeping = false; } }

		public void WakeUp() { mbSleeping = false; }

		public bool IsSleeping() { return mbSleeping; }

		/// <summary>
		/// Changes the velocity at once, by force over mass times Time.deltaTime, whereas Unity
		/// gathers the force and applies it at the next physics step. The ForceMode argument that
		/// Unity takes is absent.
		/// </summary>
		public void AddForce(Vector3 force) { velocity = mvVelocity + force / mass * Time.deltaTime; }

		internal void Step(float dt, List<Collider> colliders)
		{
			mvVelocity = (mvVelocity + Physics.gravity * (useGravity ? dt : 0)) / (1f + drag * dt);
			transform.position += mvVelocity * dt;
			Collider mine = GetComponent<Collider>();
			bool bGrounded = false;
			foreach (Collider other in colliders)
			{
				if (mine == null || other.isTrigger || other.gameObject == gameObject)
					continue;
				Vector3 aMin, aMax, bMin, bMax;
				mine.Bounds(out aMin, out aMax);
				other.Bounds(out bMin, out bMax);
				// The body is moved out along the axis of least overlap.
				int iAxis = -1;
				float fPush = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					// Only this body is pushed out of the overlap and mass plays no part, whereas
					// Unity shares the response between two bodies by their masses.
					float fOverlap = Math.Min(aMax[i], bMax[i]) - Math.Max(aMin[i], bMin[i]);
					if (fOverlap <= 0)
					{
						iAxis = -2;
						break;
					}
					float fSign = aMin[i] + aMax[i] < bMin[i] + bMax[i] ? -1 : 1;
					if (fOverlap < Math.Abs(fPush))
					{
						iAxis = i;
						fPush = fOverlap * fSign;
					}
				}
				if (iAxis < 0)
					continue;
				Vector3 vPush = Vector3.zero;
				vPush[iAxis] = fPush;
				transform.position += vPush;
				if (mvVelocity[iAxis] * fPush < 0)
					mvVelocity[iAxis] = 0;
				if (Vector3.Dot(vPush, Physics.gravity) < 0)
					bGrounded = true;
				if (other.GetComponent<Rigidbody>() != null)
				{
					Player.Send(gameObject, "OnCollisionStay", new Collision { gameObject = other.gameObject });
					Player.Send(other.gameObject, "OnCollisionStay", new Collision { gameObject = gameObject });
				}
			}
			if (bGrounded && mvVelocity.magnitude < Physics.sleepThreshold)
			{
				// At rest it turns to the nearest right-angle pose and falls asleep.
				Vector3 e = transform.eulerAngles;
				transform.eulerAngles = new Vector3(Mathf.Round(e.x / 90) * 90, Mathf.Round(e.y / 90) * 90, Mathf.Round(e.z / 90) * 90);
				mvVelocity = Vector3.zero;
				mbSleeping = true;
			}
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static float sleepThreshold = 0.1f;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		/// <summary>
		/// The nearest box in the mask; a box that holds the ray's origin is not hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float fBest = maxDistance;
			foreach (Collider c in Player.Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Vector3 min, max;
				c.Bounds(out min, out max);
				float fNear = 0, fFar = float.MaxValue;
				bool bInside = true;
				for (int i = 0; i < 3 && fNear <= fFar; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					bInside &= o > min[i] && o < max[i];
					if (Math.Abs(d) < 1e-6f)
					{
						if (o < min[i] || o > max[i])
							fNear = float.MaxValue;
						continue;
					}
					float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
					fNear = Math.Max(fNear, Math.Min(t1, t2));
					fFar = Math.Min(fFar, Math.Max(t1, t2));
				}
				if (!bInside && fNear <= fFar && fNear <= fBest)
				{
					fBest = fNear;
					hitInfo.collider = c;
					hitInfo.point = ray.origin + ray.direction * fNear;
				}
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>
	/// Orthographic, as the game's camera is.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				GameObject go = Player.FindTagged("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		Vector3 Extent(float fX, float fY)
		{
			float fHeight = orthographicSize * 2f;
			return transform.rotation * new Vector3((fX / Screen.width - 0.5f) * fHeight * Screen.width / Screen.height, (fY / Screen.height - 0.5f) * fHeight, 0);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position + Extent(position.x, position.y), transform.rotation * Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float fHeight = orthographicSize * 2f;
			return new Vector3((v.x / (fHeight * Screen.width / Screen.height) + 0.5f) * Screen.width, (v.y / fHeight + 0.5f) * Screen.height, v.z);
		}
	}

	public class Texture2D : Object
	{
		/// <summary>
		/// The size is ignored and no pixels are kept, unlike Unity, which allocates a texture of
		/// that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Sprite : Object
	{
		/// <summary>
		/// The texture, rect and pivot are ignored and the sprite holds none of them, while Unity
		/// builds the sprite from them.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
	}

	public class Material : Object
	{
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	/// <summary>
	/// Keeps its state and sounds nothing; what it plays shows in Player.Describe.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		[SerializeField] float mfVolume = 1f;
		public bool loop;
		internal bool mbPlaying;

		public float volume { get { return mfVolume; } set { mfVolume = Mathf.Clamp01(value); } }

		public bool isPlaying { get { return mbPlaying; } }

		public void Play() { mbPlaying = clip != null; }

		public void Pause() { mbPlaying = false; }

		public void Stop() { mbPlaying = false; }

		public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }

		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			if (oneShot != null)
				Player.sEffects.Add(oneShot.name + (volume * volumeScale < 1f ? " at " + (volume * volumeScale).ToString("F2") : ""));
		}
	}
}
