// The start: does the engine's part. Builds the scene that scene.txt lists (named objects with the game's
// components, the prefabs the start instantiates, inspector values) in code, then runs frames: to the main
// menu, and with the argument "level" on through the menu's buttons to the first level.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
	static readonly Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();
	static List<string> table;
	static bool streaming;

	public static int Main(string[] args)
	{
		foreach (Assembly a in new[] { typeof(GameController).Assembly, typeof(GameObject).Assembly })
			foreach (Type t in a.GetTypes())
				if (typeof(Component).IsAssignableFrom(t)) { types[t.FullName] = t; types.TryAdd(t.Name, t); }
		streaming = args.Contains("streaming");
		table = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "scene.txt"))
			.Select(l => l.Split('#')[0].Trim()).Where(l => l.Length > 0).ToList();
		Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
		Debug.Log("persistentDataPath: " + Application.persistentDataPath);
		Engine.ExecutionOrder[typeof(GameController)] = -100;
		// A button pushed by key (ButtonHelper's Update) is pushed before the Updater's interface pass of that frame (what is open).
		Engine.ExecutionOrder[typeof(ButtonHelper)] = -1;
		// The player's input flags (PlayerControl's Update) are set before the Updater's pass of that frame reads them (a held attack).
		Engine.ExecutionOrder[typeof(PlayerControl)] = -1;
		Engine.BuildingPrefab = true;
		Build("prefabs");
		Engine.BuildingPrefab = false;
		// The chunk data the editor bakes into ChunkLoadBasic from ChunkLoad's chunk prefabs (ReadChunks.ReadChunk).
		foreach (GameObject chunk in Resolve("ChunkLoad").GetComponent<ChunkLoad>().chunkList)
			Resolve("ChunkLoadBasic").GetComponent<ReadChunks>().ReadChunk(chunk.GetComponent<Chunk>());
		Engine.SceneBuilder = Build;
		// Rewired's editor data (the default maps) is not in the sources: scene.txt's [bindings] rows, a map per controller and category.
		var defaults = Rewired.Player.ControllerHelper.MapHelper.Defaults;
		defaults.Clear();
		bool inBindings = false;
		foreach (string row in table)
		{
			if (row.StartsWith("[")) { inBindings = row == "[bindings]"; continue; }
			if (!inBindings) continue;
			string[] w = row.Split(' ', 5);
			var type = Enum.Parse<Rewired.ControllerType>(w[0]);
			int category = Rewired.ControllerMap.CategoryId(w[1]);
			var map = defaults.Find(m => m.controllerType == type && m.categoryId == category);
			if (map == null) defaults.Add(map = new Rewired.ControllerMap(type, 0, category, 0));
			map.AllMaps.Add(new Rewired.ActionElementMap(w[3], w[4], Enum.Parse<Rewired.ControllerElementType>(w[2])));
		}
		Engine.BuildScene(() => Build("MainGame"));

		if (!RunUntil(2000, () => GameController.gameController != null && GameController.gameController.menuGUI != null && GameController.gameController.menuGUI.onMenu)) return Fail("the main menu did not open");
		Debug.Log("HOST: main menu open at frame " + Time.frameCount + (GameController.gameController.menuGUI.firstStartup ? " (first start: the graphics choice is shown over it)" : ""));
		if (args.Length == 0 || args[0] != "level") return 0;

		GameController gc = GameController.gameController;
		Click(gc.menuGUI.PressedQuickStart);
		Engine.Run(5);
		Click(() => gc.menuGUI.PressedStartGame(1));
		if (streaming)
		{
			if (!RunUntil(3000, () => gc.loadCompleteReally && gc.playerAgent != null && gc.streamingWorldController.chunksLoaded.Count > 0 && gc.streamingWorldController.loadChunkQueue.Count == 0))
				return Fail("no streaming world around the player: " + gc.streamingWorldController.chunksLoaded.Count + " chunks loaded, loadCompleteReally " + gc.loadCompleteReally);
			Debug.Log("HOST: streaming world at frame " + Time.frameCount + ": " + gc.streamingWorldController.chunksLoaded.Count + " chunks loaded around the player at " + gc.playerAgent.transform.position);
			return 0;
		}
		if (!RunUntil(3000, () => gc.loadLevel != null && gc.loadLevel.levelChunks.Count > 0 && gc.playerAgent != null && gc.startingPoint != null
			&& Vector2.Distance(gc.playerAgent.transform.position, gc.startingPoint.transform.position) < 1f))
			return Fail("no level with the player at the starting point: level size " + gc.loadLevel.levelSize + ", " + gc.loadLevel.levelChunks.Count + " chunks, player " + (gc.playerAgent != null ? gc.playerAgent.name + " at " + gc.playerAgent.transform.position : "none")
				+ ", starting point " + (gc.startingPoint != null ? gc.startingPoint.transform.position.ToString() : "none") + ", loadComplete " + gc.loadComplete);
		Debug.Log("HOST: level generated at frame " + Time.frameCount + ": size " + gc.loadLevel.levelSize + ", " + gc.loadLevel.levelChunks.Count
			+ " chunks, player at " + gc.playerAgent.transform.position + " (starting point " + gc.startingPoint.transform.position + ")");
		return 0;
	}

	// A button's click: what it throws is logged, as the event system does.
	static void Click(Action pressed)
	{
		try { pressed(); }
		catch (Exception e) { Debug.LogException(e); }
	}

	static bool RunUntil(int frames, Func<bool> done)
	{
		for (int i = 0; i < frames; i++)
		{
			if (done()) return true;
			Engine.Step();
		}
		return done();
	}

	static int Fail(string why)
	{
		Debug.LogError("HOST: " + why + " (frame " + Time.frameCount + ")");
		return 1;
	}

	// Builds one section of the table: "path : Component …" makes an object (and its parents; a leading "!"
	// leaves it inactive), "path Component.field = value" sets an inspector value.
	static void Build(string scene)
	{
		bool inSection = false;
		foreach (string row in table)
		{
			if (row.StartsWith("[")) { inSection = row == "[" + scene + "]" || (streaming && scene == "MainGame" && row == "[streaming]"); continue; }
			if (!inSection) continue;
			string[] made = row.Split(" :");
			string[] set = row.Split(" = ");
			string[] words = row.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (made.Length == 2) Make(made[0], words.Skip(Array.IndexOf(words, ":") + 1));
			else if (set.Length == 2)
			{
				int cut = set[0].LastIndexOf(' ');
				Set(Resolve(set[0].Substring(0, cut)), set[0].Substring(cut + 1), set[1].Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			else throw new FormatException("scene.txt: " + row);
		}
		foreach (GameObject go in roots.Values) if (go != null) Rects(go.transform);
	}

	// A UI object under a RectTransform has one too, as in the editor.
	static void Rects(Transform t)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			if (t is RectTransform && !(t.GetChild(i) is RectTransform)) t.GetChild(i).gameObject.AddComponent<RectTransform>();
			Rects(t.GetChild(i));
		}
	}

	static GameObject Resolve(string path)
	{
		string[] parts = path.TrimStart('!').Split('/');
		GameObject go;
		if (!roots.TryGetValue(parts[0], out go) || go == null) go = GameObject.Find(parts[0]);
		if (go == null) return null;
		Transform t = parts.Length > 1 ? go.transform.Find(string.Join("/", parts.Skip(1))) : go.transform;
		return t == null ? null : t.gameObject;
	}

	static void Make(string path, IEnumerable<string> components)
	{
		bool inactive = path.StartsWith("!");
		string[] parts = path.TrimStart('!').Split('/');
		GameObject go = Resolve(path);
		if (go == null)
		{
			GameObject parent = parts.Length > 1 ? Resolve(string.Join("/", parts.Take(parts.Length - 1))) : null;
			if (parts.Length > 1 && parent == null) parent = MakeParents(parts);
			go = new GameObject(parts[parts.Length - 1]);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			if (parts.Length == 1) roots[parts[0]] = go;
		}
		if (inactive) go.SetActive(false);
		foreach (string c in components)
		{
			Type t;
			if (!types.TryGetValue(c, out t)) throw new FormatException("scene.txt: no component " + c);
			// UI parts sit on a RectTransform, as in the editor.
			if ((t.Namespace == "UnityEngine.UI" || t == typeof(Canvas) || t == typeof(CanvasGroup)) && !(go.transform is RectTransform)) go.AddComponent<RectTransform>();
			if (go.GetComponent(t) == null) Deserialized(go.AddComponent(t));
		}
	}

	// What loading a scene or prefab gives the engine's serialised fields: text is "", lists and arrays are empty and
	// the game's serialisable classes are blank instances, never null.
	static void Deserialized(object c, int depth = 0)
	{
		for (Type t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly && depth < 10; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.IsNotSerialized || f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				if (ft == typeof(string)) f.SetValue(c, "");
				else if (ft.IsArray && ft.GetArrayRank() == 1 && Serialised(ft.GetElementType())) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Serialised(ft.GetGenericArguments()[0])) f.SetValue(c, Activator.CreateInstance(ft));
				else if (ft.IsClass && ft.IsSerializable && ft.Assembly == typeof(GameController).Assembly && !typeof(UnityEngine.Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null) { f.SetValue(c, Activator.CreateInstance(ft)); Deserialized(f.GetValue(c), depth + 1); }
			}
	}

	static bool Serialised(Type t)
	{
		return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t)
			|| (t.IsValueType && t.Assembly == typeof(GameObject).Assembly) || (t.IsSerializable && !t.IsGenericType && !t.IsArray);
	}

	static GameObject MakeParents(string[] parts)
	{
		for (int i = 1; i < parts.Length; i++)
			if (Resolve(string.Join("/", parts.Take(i))) == null) Make(string.Join("/", parts.Take(i)), new string[0]);
		return Resolve(string.Join("/", parts.Take(parts.Length - 1)));
	}

	// "Component.field = value" (a field or property): true/false, numbers, text, @prefab (the object or its component of the field's
	// type), %name (a blank asset such as a sprite), (x,y) or (x,y,z) a vector,
	// several values for a list or array, a number for a LayerMask; an event (Button.onClick) = Component.Method calls that method of the object's component.
	static void Set(GameObject go, string target, string[] values)
	{
		string[] tf = target.Split('.');
		if (tf[0] == "GameObject") { typeof(GameObject).GetProperty(tf[1]).SetValue(go, Value(values[0], typeof(GameObject).GetProperty(tf[1]).PropertyType)); return; }
		Component c = go.GetComponent(types[tf[0]]);
		FieldInfo f = c.GetType().GetField(tf[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
		PropertyInfo p = f == null ? c.GetType().GetProperty(tf[1]) : null;
		if ((p != null ? p.GetValue(c) : f?.GetValue(c)) is UnityEngine.Events.UnityEvent e)
		{
			string[] cm = values[0].Split('.');
			e.AddListener((UnityEngine.Events.UnityAction)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), go.GetComponent(types[cm[0]]), cm[1]));
			return;
		}
		if (p != null) { p.SetValue(c, Value(values[0], p.PropertyType)); return; }
		if (f == null) throw new FormatException("scene.txt: no field " + target);
		Type ft = f.FieldType;
		Type et = ft.IsArray ? ft.GetElementType() : (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null);
		if (et == null) { f.SetValue(c, Value(values[0], ft)); return; }
		List<object> items = new List<object>();
		foreach (string v in values)
		{
			string[] vn = v.Split('*');
			for (int i = 0; i < (vn.Length > 1 ? int.Parse(vn[1]) : 1); i++) items.Add(Value(vn[0], et));
		}
		IList list = ft.IsArray ? (IList)Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(ft);
		for (int i = 0; i < items.Count; i++)
			if (ft.IsArray) list[i] = items[i]; else list.Add(items[i]);
		f.SetValue(c, list);
	}

	static object Value(string v, Type t)
	{
		if (v.StartsWith("@"))
		{
			GameObject go = Resolve(v.Substring(1));
			return t == typeof(GameObject) ? go : (object)go.GetComponent(t);
		}
		if (v.StartsWith("%"))
		{
			UnityEngine.Object asset = null;
			foreach (ConstructorInfo ci in t.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).OrderBy(k => k.GetParameters().Length))
			{
				try { asset = (UnityEngine.Object)ci.Invoke(ci.GetParameters().Select(p => p.ParameterType == typeof(int) ? (object)1 : null).ToArray()); break; }
				catch (TargetInvocationException) { }
			}
			asset.name = v.Substring(1);
			return asset;
		}
		if (v.StartsWith("("))
		{
			float[] n = v.Trim('(', ')').Split(',').Select(k => float.Parse(k, CultureInfo.InvariantCulture)).ToArray();
			return t == typeof(Vector2) ? new Vector2(n[0], n[1]) : (object)new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
		}
		if (t == typeof(string)) return v.Trim('"');
		if (t.IsEnum) return Enum.Parse(t, v);
		if (t == typeof(LayerMask)) return (LayerMask)int.Parse(v);
		return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
	}
}
