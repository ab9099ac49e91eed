// Stand-in for the engine's player loop (the engine is not here): the registry of live objects, the life
// cycle of behaviours, coroutines, Invoke, the physics step after FixedUpdate, Destroy at the end of the frame
// and scene loading.
// The host drives it: Engine.Step() runs one frame; Engine.SceneBuilder builds a scene by name when
// SceneManager loads one; Engine.BuildScene wakes what it builds in ExecutionOrder (the frame's
// Start and update calls follow it too); Engine.CreatePrefab
// makes objects that only Instantiate brings to life; Engine.Reset clears everything (tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		// ---- host API ----

		/// <summary>Called by SceneManager.LoadScene (at the end of the frame) with the scene's name, after the objects that aren't kept are destroyed: the host builds the scene's objects here.</summary>
		public static Action<string> SceneBuilder;

		/// <summary>Seconds of unscaled time that one Step() advances.</summary>
		public static float FrameTime = 1f / 60f;

		/// <summary>While true, new GameObjects are prefabs: never active, not found by Find, kept across scene loads; Instantiate makes live copies.</summary>
		public static bool BuildingPrefab;

		public static GameObject CreatePrefab(string name, params Type[] components)
		{
			bool was = BuildingPrefab;
			BuildingPrefab = true;
			try { return new GameObject(name, components); }
			finally { BuildingPrefab = was; }
		}

		/// <summary>The engine's script execution order: behaviours of a type with a lower number wake first when a scene is built, and run their Start and updates first each frame (default 0).</summary>
		public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

		/// <summary>Builds a scene the way the engine loads one: the objects made inside build() wake (Awake, OnEnable) only when it
		/// returns, all of them, in ExecutionOrder.</summary>
		public static void BuildScene(Action build)
		{
			s_Deferring++;
			try { build(); }
			finally
			{
				s_Deferring--;
				if (s_Deferring == 0) RunDeferred();
			}
		}

		static int s_Deferring;
		static readonly List<Behaviour> s_Deferred = new List<Behaviour>();
		static readonly HashSet<Behaviour> s_DeferredSet = new HashSet<Behaviour>();

		static int OrderOf(Type t)
		{
			for (; t != null; t = t.BaseType)
			{
				int o;
				if (ExecutionOrder.TryGetValue(t, out o)) return o;
			}
			return 0;
		}

		// Start, FixedUpdate, Update and LateUpdate run in ExecutionOrder too: a behaviour goes after those of its order or lower.
		static int InsertAt(Behaviour b)
		{
			int o = OrderOf(b.GetType()), i = s_Behaviours.Count;
			while (i > 0 && OrderOf(s_Behaviours[i - 1].GetType()) > o) i--;
			return i;
		}

		static void RunDeferred()
		{
			List<Behaviour> list = new List<Behaviour>(s_Deferred);
			s_Deferred.Clear();
			s_DeferredSet.Clear();
			List<KeyValuePair<int, Behaviour>> sorted = new List<KeyValuePair<int, Behaviour>>();
			for (int i = 0; i < list.Count; i++) sorted.Add(new KeyValuePair<int, Behaviour>(i, list[i]));
			sorted.Sort((a, b) =>
			{
				int c = OrderOf(a.Value.GetType()).CompareTo(OrderOf(b.Value.GetType()));
				return c != 0 ? c : a.Key.CompareTo(b.Key);
			});
			foreach (KeyValuePair<int, Behaviour> kv in sorted)
			{
				Behaviour b = kv.Value;
				if (!b.m_Destroyed && (object)b.m_GameObject != null && b.m_GameObject.activeInHierarchy) Activate(b);
			}
		}

		/// <summary>Runs one frame: Start, FixedUpdate and the physics step, Update, coroutines and Invoke, animation, LateUpdate, end of frame, destroys, scene load.</summary>
		public static void Step()
		{
			Time.BeginFrame(FrameTime);
			Input.BeginFrame();
			RunStarts();
			Time.s_FixedAccumulator += Time.deltaTime;
			int fixedSteps = 0;
			// Unity limits catch-up through maximumDeltaTime. This stub also stops after 10 fixed
			// steps per frame and leaves the rest in the accumulator. For example, a capped 0.3333
			// s frame at 0.02 s needs 16 steps; it runs 10 and carries about 0.133 s to the next
			// frame.
			while (Time.fixedDeltaTime > 0f && Time.s_FixedAccumulator >= Time.fixedDeltaTime && fixedSteps < 10)
			{
				Time.s_FixedAccumulator -= Time.fixedDeltaTime;
				fixedSteps++;
				Time.s_InFixed = true;
				Time.s_FixedTime += Time.fixedDeltaTime;
				RunPhase(0);
				Physics2D.Simulate(Time.fixedDeltaTime);
				Time.s_InFixed = false;
				RunCoroutines(Phase.Fixed);
			}
			RunStarts();
			RunPhase(1);
			RunInvokes();
			RunCoroutines(Phase.Update);
			Animator.UpdateAll();
			RunPhase(2);
			RunCoroutines(Phase.EndOfFrame);
			// Here destroys run after the end-of-frame coroutines. Unity destroys before rendering
			// and resumes WaitForEndOfFrame after rendering, so in this stub those coroutines
			// still see objects whose destruction is due this frame.
			RunDestroys();
			if (s_PendingScene != null) DoLoadScene();
			Compact();
		}

		/// <summary>Runs the given number of frames.</summary>
		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>Destroys every object (prefabs too) and resets time, invokes and coroutines: a clean engine.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if ((object)go.m_Transform.m_Parent == null && !go.m_Destroyed) DestroyNow(go);
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_DelayedDestroys.Clear();
			Animator.Reset();
			s_PendingScene = null;
			s_ActiveScene = "";
			s_Deferred.Clear();
			s_DeferredSet.Clear();
			s_Deferring = 0;
			Time.Reset();
			Input.ResetInputState();
		}

		// ---- registry ----

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();

		static bool s_ObjectsDirty;

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		// destroyed objects leave the registry in one pass
		static void Compact()
		{
			if (!s_ObjectsDirty) return;
			s_ObjectsDirty = false;
			s_Objects.RemoveAll(go => go.m_Destroyed);
		}

		internal static List<GameObject> AllGameObjects() { return s_Objects; }

		internal static IEnumerable<Object> FindObjects(Type type, bool firstOnly)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { yield return go; if (firstOnly) yield break; continue; }
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c.m_Destroyed || !type.IsInstanceOfType(c)) continue;
					yield return c;
					if (firstOnly) yield break;
				}
			}
		}

		internal static object CreateInstance(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		// ---- life cycle ----

		internal sealed class Callbacks
		{
			public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy;
		}

		static readonly Dictionary<Type, Callbacks> s_CallbackCache = new Dictionary<Type, Callbacks>();

		static readonly Dictionary<(Type, string, int), MethodInfo> s_MethodCache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			MethodInfo found;
			if (!s_MethodCache.TryGetValue((type, name, paramCount), out found))
			{
				found = LookUpMethod(type, name, paramCount);
				s_MethodCache[(type, name, paramCount)] = found;
			}
			return found;
		}

		static MethodInfo LookUpMethod(Type type, string name, int paramCount)
		{
			for (Type t = type; t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount) return m;
				}
			}
			return null;
		}

		static Callbacks GetCallbacks(Type t)
		{
			Callbacks cb;
			if (!s_CallbackCache.TryGetValue(t, out cb))
			{
				cb = new Callbacks
				{
					Awake = FindMethod(t, "Awake", 0),
					OnEnable = FindMethod(t, "OnEnable", 0),
					Start = FindMethod(t, "Start", 0),
					FixedUpdate = FindMethod(t, "FixedUpdate", 0),
					Update = FindMethod(t, "Update", 0),
					LateUpdate = FindMethod(t, "LateUpdate", 0),
					OnDisable = FindMethod(t, "OnDisable", 0),
					OnDestroy = FindMethod(t, "OnDestroy", 0)
				};
				s_CallbackCache[t] = cb;
			}
			return cb;
		}

		static object Call(Object target, MethodInfo m, object[] args = null)
		{
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target); }
			catch (Exception e) { Debug.LogException(e, target); }
			return null;
		}

		internal static void ComponentAdded(Component c)
		{
			Behaviour b = c as Behaviour;
			if ((object)b == null) return;
			b.m_Callbacks = GetCallbacks(b.GetType());
			if (c.m_GameObject.activeInHierarchy) Activate(b);
		}

		// A cloned behaviour: fresh life-cycle state; Engine.UpdateActivation then wakes it.
		internal static void PrepareClone(Behaviour b)
		{
			b.m_Awoken = false;
			b.m_OnEnableCalled = false;
			b.m_Started = false;
			b.m_Callbacks = GetCallbacks(b.GetType());
		}

		static void Activate(Behaviour b)
		{
			if (b.m_Destroyed) return;
			if (s_Deferring > 0)
			{
				if (s_DeferredSet.Add(b)) s_Deferred.Add(b);
				return;
			}
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				Callbacks cb = b.m_Callbacks;
				if (cb.Start != null || cb.FixedUpdate != null || cb.Update != null || cb.LateUpdate != null) s_Behaviours.Insert(InsertAt(b), b);
				else b.m_Started = true;
				b.m_FixedUpdate = MakeAction(b, b.m_Callbacks.FixedUpdate);
				b.m_Update = MakeAction(b, b.m_Callbacks.Update);
				b.m_LateUpdate = MakeAction(b, b.m_Callbacks.LateUpdate);
				Call(b, b.m_Callbacks.Awake);
				if (b.m_Destroyed || !b.m_GameObject.activeInHierarchy) return;
			}
			if (b.m_Enabled && !b.m_OnEnableCalled)
			{
				b.m_OnEnableCalled = true;
				Call(b, b.m_Callbacks.OnEnable);
			}
		}

		static void Deactivate(Behaviour b)
		{
			if (b.m_OnEnableCalled)
			{
				b.m_OnEnableCalled = false;
				Call(b, b.m_Callbacks.OnDisable);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_Callbacks == null || b.m_Destroyed || (object)b.m_GameObject == null || !b.m_GameObject.activeInHierarchy) return;
			if (b.m_Enabled) Activate(b);
			else Deactivate(b);
		}

		// counts the changes of an object's activity (the physics step draws its lists again)
		internal static int s_Activations;

		// Brings the life cycle of go and its children in line with activeInHierarchy.
		internal static void UpdateActivation(GameObject go)
		{
			if (go.m_Destroyed) return;
			bool now = go.activeInHierarchy;
			if (now != go.m_WasActiveInHierarchy)
			{
				go.m_WasActiveInHierarchy = now;
				s_Activations++;
				if (!now && go.GetComponent<Collider2D>() != null) Physics2D.Deactivated(go);
				foreach (Component c in go.m_Components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if ((object)b == null || b.m_Callbacks == null) continue;
					if (now) Activate(b);
					else
					{
						Deactivate(b);
						MonoBehaviour mb = b as MonoBehaviour;
						if ((object)mb != null) StopCoroutines(mb, co => true);
					}
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) UpdateActivation(child.m_GameObject);
		}

		static void RunStarts()
		{
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			foreach (Behaviour b in s_Behaviours.ToArray())
			{
				if (b.m_Started || b.m_Destroyed || !b.m_OnEnableCalled) continue;
				b.m_Started = true;
				object r = Call(b, b.m_Callbacks.Start);
				IEnumerator e = r as IEnumerator;
				MonoBehaviour mb = b as MonoBehaviour;
				if (e != null && (object)mb != null && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) StartCoroutine(mb, e, "Start");
			}
		}

		static Action MakeAction(Behaviour b, MethodInfo m)
		{
			if (m == null || m.ReturnType != typeof(void)) return null;
			return (Action)Delegate.CreateDelegate(typeof(Action), b, m);
		}

		static void RunPhase(int phase)
		{
			foreach (Behaviour b in s_Behaviours.ToArray())
			{
				if (!b.m_Started || b.m_Destroyed || !b.m_OnEnableCalled) continue;
				Action a = phase == 0 ? b.m_FixedUpdate : (phase == 1 ? b.m_Update : b.m_LateUpdate);
				if (a == null) continue;
				try { a(); }
				catch (Exception e) { Debug.LogException(e, b); }
			}
		}

		/// <summary>Calls a method by name on a component (SendMessage): with no argument or one.</summary>
		internal static bool CallMessage(Component c, string methodName, object value)
		{
			MethodInfo m = FindMethod(c.GetType(), methodName, 1);
			if (m != null && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
			{
				Call(c, m, new object[] { value });
				return true;
			}
			m = FindMethod(c.GetType(), methodName, 0);
			if (m == null) return false;
			Call(c, m);
			return true;
		}

		internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string methodName, object value)
		{
			MethodInfo m = value != null ? FindMethod(mb.GetType(), methodName, 1) : null;
			if (m != null) return Call(mb, m, new object[] { value }) as IEnumerator;
			m = FindMethod(mb.GetType(), methodName, 0);
			if (m == null) return null;
			return Call(mb, m) as IEnumerator;
		}

		// ---- destroy ----

		struct DelayedDestroy
		{
			public Object target;
			public float time;
		}

		static readonly List<DelayedDestroy> s_DelayedDestroys = new List<DelayedDestroy>();

		internal static void ScheduleDestroy(Object obj, float t)
		{
			s_DelayedDestroys.Add(new DelayedDestroy { target = obj, time = t > 0f ? Time.time + t : float.NegativeInfinity });
		}

		static void RunDestroys()
		{
			if (s_DelayedDestroys.Count == 0) return;
			float now = Time.time;
			List<DelayedDestroy> due = s_DelayedDestroys.FindAll(d => d.time <= now);
			if (due.Count == 0) return;
			s_DelayedDestroys.RemoveAll(d => d.time <= now);
			foreach (DelayedDestroy d in due)
				if (!d.target.m_Destroyed) DestroyNow(d.target);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if ((object)go != null) { DestroyGameObject(go); return; }
			Component c = obj as Component;
			if ((object)c != null)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
				DestroyComponent(c, true);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.activeInHierarchy)
			{
				go.m_ActiveSelf = false;
				UpdateActivation(go);
			}
			DestroyTree(go);
			Transform p = go.m_Transform.m_Parent;
			if ((object)p != null) p.m_Children.Remove(go.m_Transform);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
			foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c, false);
			go.m_Destroyed = true;
			s_ObjectsDirty = true;
		}

		static void DestroyComponent(Component c, bool removeFromObject)
		{
			Behaviour b = c as Behaviour;
			if ((object)b != null && b.m_Callbacks != null)
			{
				Deactivate(b);
				if (b.m_Awoken) Call(b, b.m_Callbacks.OnDestroy);
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				StopCoroutines(mb, co => true);
				CancelInvoke(mb, null);
			}
			c.m_Destroyed = true;
			if (removeFromObject) c.m_GameObject.m_Components.Remove(c);
		}

		// ---- coroutines ----

		internal enum Phase
		{
			Update,
			Fixed,
			EndOfFrame,
			Waiting
		}

		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Root = routine;
			co.m_MethodName = methodName;
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (!co.m_Done && (object)co.m_Owner == (object)owner && match(co)) Finish(co, false);
			}
		}

		static void Finish(Coroutine co, bool resumeWaiters)
		{
			co.m_Done = true;
			s_Coroutines.Remove(co);
			if (co.m_Waiters == null) return;
			List<Coroutine> waiters = co.m_Waiters;
			co.m_Waiters = null;
			foreach (Coroutine w in waiters)
			{
				if (w.m_Done) continue;
				if (resumeWaiters) Advance(w);
			}
		}

		// Runs the coroutine until its next yield and records what it waits for.
		static void Advance(Coroutine co)
		{
			co.m_LastFrame = Time.frameCount;
			while (!co.m_Done)
			{
				if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy) { Finish(co, true); return; }
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e, co.m_Owner); moved = false; co.m_Stack.Clear(); co.m_Stack.Push(top); }
				if (!moved)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { Finish(co, true); return; }
					continue;
				}
				object y = top.Current;
				co.m_Yield = y;
				if (y == null) { co.m_Phase = Phase.Update; co.m_WaitTime = float.NegativeInfinity; return; }
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { co.m_Stack.Push(nested); continue; }
				Coroutine other = y as Coroutine;
				if (other != null)
				{
					if (other.m_Done) continue;
					if (other.m_Waiters == null) other.m_Waiters = new List<Coroutine>();
					other.m_Waiters.Add(co);
					co.m_Phase = Phase.Waiting;
					return;
				}
				WaitForSeconds wfs = y as WaitForSeconds;
				if (wfs != null) { co.m_Phase = Phase.Update; co.m_WaitTime = Time.time + wfs.m_Seconds; return; }
				co.m_WaitTime = float.NegativeInfinity;
				if (y is WaitForFixedUpdate) { co.m_Phase = Phase.Fixed; return; }
				if (y is WaitForEndOfFrame) { co.m_Phase = Phase.EndOfFrame; return; }
				CustomYieldInstruction cyi = y as CustomYieldInstruction;
				if (cyi != null)
				{
					if (!cyi.keepWaiting) continue;
					co.m_Phase = Phase.Update;
					return;
				}
				AsyncOperation ao = y as AsyncOperation;
				if (ao != null && ao.isDone) continue;
				co.m_Phase = Phase.Update;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			if (co.m_Yield == null || co.m_Yield is WaitForFixedUpdate || co.m_Yield is WaitForEndOfFrame) return true;
			if (co.m_Yield is WaitForSeconds) return Time.time >= co.m_WaitTime;
			CustomYieldInstruction cyi = co.m_Yield as CustomYieldInstruction;
			if (cyi != null) return !cyi.keepWaiting;
			AsyncOperation ao = co.m_Yield as AsyncOperation;
			if (ao != null) return ao.isDone;
			return true;
		}

		static void RunCoroutines(Phase phase)
		{
			if (s_Coroutines.Count == 0) return;
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done || co.m_Phase != phase) continue;
				if (phase == Phase.Update && co.m_LastFrame == Time.frameCount) continue;
				if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy) { Finish(co, true); continue; }
				if (!Ready(co)) continue;
				Advance(co);
			}
		}

		// ---- invoke ----

		sealed class InvokeEntry
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeat;
			public bool cancelled;
		}

		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

		internal static void AddInvoke(MonoBehaviour mb, string methodName, float time, float repeatRate)
		{
			if (FindMethod(mb.GetType(), methodName, 0) == null)
			{
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			s_Invokes.Add(new InvokeEntry { target = mb, method = methodName, time = Time.time + Math.Max(0f, time), repeat = repeatRate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string methodName)
		{
			foreach (InvokeEntry e in s_Invokes)
				if ((object)e.target == (object)mb && (methodName == null || e.method == methodName)) e.cancelled = true;
			s_Invokes.RemoveAll(e => e.cancelled);
		}

		internal static bool IsInvoking(MonoBehaviour mb, string methodName)
		{
			foreach (InvokeEntry e in s_Invokes)
				if (!e.cancelled && (object)e.target == (object)mb && (methodName == null || e.method == methodName)) return true;
			return false;
		}

		static void RunInvokes()
		{
			if (s_Invokes.Count == 0) return;
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.cancelled || e.time > Time.time) continue;
				if (e.target.m_Destroyed) { e.cancelled = true; continue; }
				if (e.repeat > 0f) e.time += e.repeat;
				else e.cancelled = true;
				if (e.target.m_GameObject.activeInHierarchy || e.repeat <= 0f) Call(e.target, FindMethod(e.target.GetType(), e.method, 0));
			}
			s_Invokes.RemoveAll(e => e.cancelled);
		}

		/// <summary>Calls a message with no argument on every live behaviour (OnApplicationQuit and the like).</summary>
		internal static void SendToAll(string methodName)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || go.m_IsPrefab) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if ((object)b == null || b.m_Destroyed || !b.m_Awoken) continue;
					MethodInfo m = FindMethod(b.GetType(), methodName, 0);
					if (m != null) Call(b, m);
				}
			}
		}

		// ---- scenes ----

		static string s_PendingScene;
		internal static string s_ActiveScene = "";

		internal static void RequestScene(string name) { s_PendingScene = name; }

		internal static void DoLoadScene()
		{
			string name = s_PendingScene;
			s_PendingScene = null;
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || (object)go.m_Transform.m_Parent != null || go.m_DontDestroyOnLoad || go.m_IsPrefab) continue;
				DestroyNow(go);
			}
			s_DelayedDestroys.RemoveAll(d => d.target.m_Destroyed);
			Compact();
			string previous = s_ActiveScene;
			s_ActiveScene = name;
			Time.s_LevelLoadTime = Time.time;
			if (SceneBuilder != null) BuildScene(() => SceneBuilder(name));
			SceneManagement.SceneManager.OnLoaded(previous, name);
		}
	}
}
