// Engine stand-in (UnityEngine): the frame loop the engine runs. Engine.Frame is the frame step a
// host (example/, tests/) calls; it runs Start, resumes coroutines and loads a requested scene.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		private class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; }

		private static readonly List<Routine> routines = new List<Routine>();
		internal static float time;

		internal static void Start(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		// Runs the routine to its next yield; false when it has ended.
		private static bool Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception e)
			{
				LogException(e);
				return false;
			}
			r.resumeAt = r.body.Current is WaitForSeconds w ? time + w.seconds : time;
			return true;
		}

		// A WWW is done when made, so what it yields resumes the next frame, as null does.
		private static bool Ready(Routine r) { return time >= r.resumeAt - 0.0001f; }

		private static bool Alive(Routine r) { return r.owner && r.owner.gameObject.activeInHierarchy; }

		/// <summary>Runs one frame; answers whether anything is still pending (Start, a coroutine, a scene load).</summary>
		public static bool Frame()
		{
			RunStarts();
			time += Time.deltaTime;
			foreach (Routine r in routines.ToArray())
			{
				if (!Alive(r)) routines.Remove(r);
				else if (Ready(r) && !Step(r)) routines.Remove(r);
			}
			routines.RemoveAll(r => !Alive(r));
			SceneManager.EndOfFrame();
			return routines.Count > 0 || SceneManager.Pending || Unstarted().Count > 0;
		}

		private static List<MonoBehaviour> Unstarted()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && !mb.started) list.Add(mb);
			return list;
		}

		private static void RunStarts()
		{
			for (List<MonoBehaviour> list = Unstarted(); list.Count > 0; list = Unstarted())
				foreach (MonoBehaviour mb in list)
				{
					mb.started = true;
					if (mb) mb.Call("Start");
				}
		}

		internal static void DropAll()
		{
			foreach (GameObject go in GameObject.all.ToArray())
				if (!go.transform.Root().gameObject.keepOnLoad) Object.Destroy(go);
			routines.RemoveAll(r => !Alive(r));
		}

		internal static void LogException(Exception e)
		{
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
		}
	}

	public static class Time
	{
		/// <summary>One fixed frame length; a test may set a longer one, as a slow frame gives.</summary>
		public static float deltaTime { get; set; } = 0.02f;
	}

	public class AsyncOperation
	{
		internal string scene;
		public float progress { get { return 0.9f; } }
		public bool allowSceneActivation = true;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene builders the host registers, by scene name (matched without regard to case).</summary>
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		private static string requested;
		private static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

		internal static bool Pending { get { return requested != null || loading.Exists(op => op.allowSceneActivation); } }

		public static void LoadScene(string name) { requested = name; }

		public static AsyncOperation LoadSceneAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			loading.Add(op);
			return op;
		}

		internal static void EndOfFrame()
		{
			AsyncOperation ready = loading.Find(op => op.allowSceneActivation);
			if (ready != null) requested = ready.scene;
			if (requested == null) return;
			string name = requested;
			requested = null;
			loading.Clear();
			Engine.DropAll();
			builders[name]();
		}
	}
}
