// Stand-in for the Unity engine's player loop: the engine's part that the scene's host calls.
// Frame advances one frame; NewScene starts an empty scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal class Pending
		{
			public MonoBehaviour owner;
			public float due;
			public string method;
			public IEnumerator routine;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Pending> pending = new List<Pending>();

		public static void NewScene()
		{
			foreach (GameObject g in objects.ToList())
				g.SetActive(false);
			objects.Clear();
			pending.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Application.quitRequested = false;
		}

		/// <summary>
		/// Time grows by seconds times Time.timeScale; Start runs once and then Update on every
		/// enabled MonoBehaviour of an active object; then the Invokes and coroutines that are due.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.time += seconds * Time.timeScale;
			foreach (MonoBehaviour b in Live())
				if (!b.started && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in Live())
				Call(b, "Update");
			foreach (Pending p in pending.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToList())
			{
				if (!pending.Remove(p) || p.owner.destroyed)
					continue;
				if (p.routine == null)
					Call(p.owner, p.method);
				else
					Continue(p.owner, p.routine);
			}
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		internal static void Continue(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext())
				return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			pending.Add(new Pending { owner = owner, due = Time.time + (wait == null ? 0 : wait.seconds), routine = routine });
		}

		internal static MethodInfo Find(object target, string name)
		{
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		/// <summary>Calls the method if the target has it; an exception is logged, as the engine does.</summary>
		internal static bool Call(object target, string name, object value = null)
		{
			MethodInfo m = Find(target, name);
			if (m == null)
				return false;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + name);
			}
			return true;
		}
	}
}
