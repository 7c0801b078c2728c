// Stand-in for the engine's camera, particles, renderers, sound and coroutine yields, and the UI
// slider: state only, with no drawing and no sound output.
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float aspect = 16f / 9f;
		public Color backgroundColor;

		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

		public Vector3 ViewportToWorldPoint(Vector3 p){
			Vector3 at = transform.position;
			return new Vector3(at.x + (p.x - .5f) * 2 * orthographicSize * aspect, at.y + (p.y - .5f) * 2 * orthographicSize, at.z + p.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p){
			Vector3 at = transform.position;
			return new Vector3((p.x - at.x) / (2 * orthographicSize * aspect) + .5f, (p.y - at.y) / (2 * orthographicSize) + .5f, p.z - at.z);
		}
	}

	public class ParticleSystem : Component {
		float startTime = Time.time;
		bool stopped;
		public Color startColor;
		public float duration = 5;

		public void Stop(){
			stopped = true;
		}

		/// <summary>
		/// Here a system is alive only while the time since its creation or copy is under duration,
		/// and Stop ends it at once. In Unity, IsAlive stays true while emitted particles remain.
		/// </summary>
		public bool IsAlive() => !stopped && Time.time - startTime < duration;

		internal override Component Copy(GameObject owner){
			var c = (ParticleSystem)base.Copy(owner);
			c.startTime = Time.time;
			return c;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		float level = 1;
		public float volume { get => level; set => level = Mathf.Clamp(value, 0, 1); }
		public bool isPlaying { get; private set; }

		public void Play(){
			isPlaying = true;
		}

		public void Pause(){
			isPlaying = false;
		}

		public void Stop(){
			isPlaying = false;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}
}

namespace UnityEngine.UI {
	public class Slider : MonoBehaviour {
		public float value;
	}
}
