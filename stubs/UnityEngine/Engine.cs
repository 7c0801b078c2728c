// Not an engine API: the host's handle on the engine stand-in. It runs frames as the engine would,
// resumes coroutines, loads levels through LevelLoader, keeps prefabs out of the scene and resets
// it all between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float resumeTime)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
		internal static string levelToLoad;

		// Builds the named level; set by the host.
		public static Action<string> LevelLoader;

		public static void Frame(float seconds){
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;
			MonoBehaviour[] scripts = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			var due = coroutines.Where(c => !(c.routine.Current is WaitForEndOfFrame) && c.resumeTime <= Time.time).ToList();
			foreach(MonoBehaviour b in scripts.Where(b => !b.started)){
				if(Running(b)){
					b.started = true;
					b.Call("Start");
				}
			}
			foreach(string step in new[] { "FixedUpdate", "Update" }){
				foreach(MonoBehaviour b in scripts.Where(b => b.started)){
					if(Running(b)){
						b.Call(step);
					}
				}
			}
			Resume(due);
			foreach(var invoke in invokes.Where(i => i.time <= Time.time).ToList()){
				invokes.Remove(invoke);
				if(invoke.target){
					invoke.target.Call(invoke.method);
				}
			}
			Resume(coroutines.Where(c => c.routine.Current is WaitForEndOfFrame).ToList());
			RemoveDestroyed();
			if(levelToLoad != null){
				string level = levelToLoad;
				levelToLoad = null;
				foreach(GameObject g in scene.Where(g => !g.transform.root.gameObject.kept).ToList()){
					Object.Destroy(g);
				}
				RemoveDestroyed();
				Time.timeSinceLevelLoad = 0;
				Application.loadedLevelName = level;
				LevelLoader(level);
			}
		}

		// Runs each coroutine on to its next yield; a WaitForSeconds sets the game time to wait for.
		internal static void Resume(IEnumerable<(MonoBehaviour owner, IEnumerator routine, float resumeTime)> due){
			foreach(var c in due){
				coroutines.Remove(c);
				if(c.owner && c.routine.MoveNext()){
					coroutines.Add((c.owner, c.routine, Time.time + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
				}
			}
		}

		static bool Running(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

		static void RemoveDestroyed(){
			foreach(GameObject g in scene.Where(g => g.destroyed).ToList()){
				scene.Remove(g);
				g.transform.parent?.children.Remove(g.transform);
			}
		}

		// Takes an object and its children out of the scene, to be copied in by Instantiate.
		public static GameObject Prefab(GameObject go){
			foreach(Transform t in go.GetComponentsInChildren<Transform>()){
				scene.Remove(t.gameObject);
			}
			return go;
		}

		public static void Reset(){
			scene.Clear();
			invokes.Clear();
			coroutines.Clear();
			levelToLoad = null;
			Application.loadedLevelName = null;
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			Time.deltaTime = Time.time = Time.timeSinceLevelLoad = Time.realtimeSinceStartup = 0;
			Physics.gravity = new Vector3(0, -9.81f, 0);
		}
	}
}
