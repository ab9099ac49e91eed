// Stand-in for UnityEngine.SceneManagement (the engine is not here): loading a scene by name ends the
// objects that aren't kept and asks the host to build the scene (Engine.SceneBuilder), at the end of the frame.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		internal string m_Name;

		public string name { get { return m_Name; } }
		public string path { get { return m_Name; } }
		public int buildIndex { get { return -1; } }
		public bool isLoaded { get { return m_Name != null && m_Name == Engine.s_ActiveScene; } }
		public bool IsValid() { return m_Name != null; }
		public int rootCount { get { return GetRootGameObjects().Length; } }

		public GameObject[] GetRootGameObjects()
		{
			System.Collections.Generic.List<GameObject> l = new System.Collections.Generic.List<GameObject>();
			if (!isLoaded) return l.ToArray();
			foreach (GameObject go in Engine.AllGameObjects())
				if (!go.m_Destroyed && !go.m_IsPrefab && (object)go.m_Transform.m_Parent == null) l.Add(go);
			return l.ToArray();
		}

		public static bool operator ==(Scene a, Scene b) { return a.m_Name == b.m_Name; }
		public static bool operator !=(Scene a, Scene b) { return a.m_Name != b.m_Name; }
		public override bool Equals(object other) { return other is Scene && ((Scene)other).m_Name == m_Name; }
		public override int GetHashCode() { return m_Name == null ? 0 : m_Name.GetHashCode(); }
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		static AsyncOperation s_Pending;

		public static int sceneCount { get { return 1; } }
		public static int sceneCountInBuildSettings { get { return 0; } }

		public static Scene GetActiveScene() { return new Scene { m_Name = Engine.s_ActiveScene }; }

		public static Scene GetSceneByName(string name)
		{
			return name == Engine.s_ActiveScene ? new Scene { m_Name = name } : new Scene();
		}

		public static bool SetActiveScene(Scene scene) { return scene.isLoaded; }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		/// <summary>
		/// The mode is ignored: every load replaces the active scene, and sceneLoaded always
		/// reports Single, unlike Unity, where Additive keeps the open scenes loaded.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Load(sceneName); }
		/// <summary>
		/// The build index is passed on as a scene name, unlike Unity, which loads the scene at
		/// that index in the build settings.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) { Load(sceneBuildIndex.ToString()); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Load(sceneName); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Load(sceneBuildIndex.ToString()); }

		static AsyncOperation Load(string name)
		{
			s_Pending = new AsyncOperation();
			Engine.RequestScene(name);
			return s_Pending;
		}

		internal static void OnLoaded(string previous, string name)
		{
			Scene old = new Scene { m_Name = previous };
			Scene scene = new Scene { m_Name = name };
			AsyncOperation op = s_Pending;
			s_Pending = null;
			if (op != null) op.Complete();
			if (activeSceneChanged != null) activeSceneChanged(old, scene);
			if (sceneLoaded != null) sceneLoaded(scene, LoadSceneMode.Single);
		}
	}
}
