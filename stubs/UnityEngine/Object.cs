// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): a plain stand-in with no rendering, physics, input or parent/child
// hierarchy. EngineLoop.cs runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj)
		{
			return (object)obj != null && !obj.destroyed;
		}

		/// <summary>Copies a GameObject with copies of its components.</summary>
		public static Object Instantiate(Object original)
		{
			// Only a GameObject may be passed, and its components are copied field by field, so
			// lists and other references stay shared. Unity also takes a component and copies
			// serialized fields deeply, child objects included.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.components.Clear();
			foreach (Component c in source.components)
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform = copy.GetComponent<Transform>();
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Destruction happens at once, while Unity delays it to the end of the frame.
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				EngineLoop.objects.Remove(go);
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			else
				((Component)obj).gameObject.components.Remove((Component)obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			EngineLoop.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			foreach (Behaviour b in components.OfType<Behaviour>().ToList())
				if (b.enabled)
					EngineLoop.Call(b, value ? "OnEnable" : "OnDisable");
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (activeSelf && c is Behaviour)
				EngineLoop.Call(c, "OnEnable");
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>Calls the method of that name, private ones too, on each MonoBehaviour here.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				received |= EngineLoop.Call(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here; Unity throws.
			return EngineLoop.objects.Where(g => g.activeSelf && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			EngineLoop.pending.Add(new EngineLoop.Pending { owner = this, due = Time.time + time, method = methodName });
		}

		public void StartCoroutine(string methodName)
		{
			EngineLoop.Continue(this, (IEnumerator)EngineLoop.Find(this, methodName).Invoke(this, null));
		}

		/// <summary>Stops this behaviour's coroutines; pending Invokes stay, as in the engine.</summary>
		public void StopAllCoroutines()
		{
			EngineLoop.pending.RemoveAll(p => p.owner == this && p.routine != null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void Rotate(Vector3 axis, float angle)
		{
			rotation = rotation * Quaternion.AngleAxis(angle, axis);
		}
	}
}
