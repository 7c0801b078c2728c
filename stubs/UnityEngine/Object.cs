// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour. Objects live in Engine's scene list; Engine runs their frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		/// <summary>
		/// Only a GameObject can be copied here, and a component argument throws
		/// InvalidCastException; Unity instead copies the component's object and returns the copied
		/// component.
		/// </summary>
		public static Object Instantiate(Object original){
			var map = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).CopyTree(map, null);
			copy.name = original.name + "(Clone)";
			foreach(Object o in map.Values){
				if(o is Component c){
					c.PointInto(map);
				}
			}
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// The flags take effect at once, so the object tests false immediately, whereas Unity
		/// destroys it only after the current update loop.
		/// </summary>
		public static void Destroy(Object obj){
			if(obj is GameObject go){
				foreach(Component c in go.GetComponentsInChildren<Component>()){
					c.destroyed = true;
					c.gameObject.destroyed = true;
				}
			}else if(obj is Component c){
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		public static void DontDestroyOnLoad(Object obj){
			(obj as GameObject ?? ((Component)obj).gameObject).kept = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name){
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.scene.Add(this);
		}

		internal bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only sets the flag, whereas Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value){
			activeSelf = value;
		}

		/// <summary>
		/// Unity calls Awake at once on a new script of an active object; nothing is called here.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Includes inactive children, which Unity leaves out by default.
		/// </summary>
		public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();

		public void SendMessage(string methodName) => Send(methodName, new object[0]);

		public void SendMessage(string methodName, object value) => Send(methodName, new[] { value });

		void Send(string methodName, object[] args){
			bool received = false;
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()){
				received |= b.Call(methodName, args);
			}
			if(!received){
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tag == tag && g && g.activeInHierarchy).ToArray();

		internal GameObject CopyTree(Dictionary<Object, Object> map, Transform parent){
			var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach(Component c in components.Where(c => c is not Transform)){
				Component cc = c.Copy(copy);
				map[c] = cc;
				copy.components.Add(cc);
			}
			foreach(Transform child in transform.children){
				child.gameObject.CopyTree(map, copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

		internal virtual Component Copy(GameObject owner){
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}

		// Fields that pointed into the original's tree point into the copy's.
		internal void PointInto(Dictionary<Object, Object> map){
			for(Type t = GetType(); t != typeof(Component); t = t.BaseType){
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
					object value = f.GetValue(this);
					if(value is Object o && map.ContainsKey(o)){
						f.SetValue(this, map[o]);
					}else if(value is Object[] array && array.Any(e => e is not null && map.ContainsKey(e))){
						var copy = (Object[])array.Clone();
						for(int i = 0; i < copy.Length; i++){
							if(copy[i] is not null && map.ContainsKey(copy[i])){
								copy[i] = map[copy[i]];
							}
						}
						f.SetValue(this, copy);
					}
				}
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time){
			Engine.invokes.Add((this, methodName, Time.time + time));
		}

		public void StartCoroutine(System.Collections.IEnumerator routine){
			Engine.Resume(new[] { (this, routine, 0f) });
		}

		public static void print(object message){
			Console.WriteLine(message);
		}

		internal override Component Copy(GameObject owner){
			var c = (MonoBehaviour)base.Copy(owner);
			c.started = false;
			return c;
		}

		// Calls the script's own method of that name, public or private, with the argument if it
		// takes one.
		internal bool Call(string methodName, params object[] args){
			for(Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType){
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
					int count = m.GetParameters().Length;
					if(m.Name == methodName && (count == args.Length || count == 0)){
						m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, count == 0 ? null : args, null);
						return true;
					}
				}
			}
			return false;
		}
	}
}
