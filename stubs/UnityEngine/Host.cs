// Stand-in of the Unity engine (headless): the engine's own part. It keeps the scene's objects, builds scenes from the
// start program's scene table, runs frames (Awake, Start, Update, coroutines, Invoke, clip events, Destroy) on a fixed
// clock, feeds input, and makes blank placeholders for the parts of scenes and art that are not written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		internal class Pending { public MonoBehaviour owner; public GameObject target; public string method; public float time; }
		class InputFrame { public Vector3 pos; public bool down, held, up; public KeyCode key; public GameObject target; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<string> seenNames = new HashSet<string>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>(), clipEvents = new List<Pending>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Component> pendingAwake = new List<Component>(), dormant = new List<Component>();
		static readonly Queue<InputFrame> input = new Queue<InputFrame>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static string pendingLevel;
		internal static int building, frame;
		public static bool quit;
		/// <summary>
		/// Each null array field of a blankable type gets this many placeholders, where in Unity an
		/// array field's length comes from the scene or prefab data.
		/// </summary>
		public static int arrayLength = 10;
		public static readonly List<string> log = new List<string>();
		public static bool echo = true;
		// Names of objects that the game's code makes itself when Find answers null: no placeholder is made for them.
		public static readonly HashSet<string> madeByCode = new HashSet<string>();

		public static void Print(string line)
		{
			log.Add(line);
			if (echo) Console.WriteLine(line);
		}

		// ---- the scene table's side ----
		public static void Scene(string name, Action build) { if (!scenes.ContainsKey(name)) sceneOrder.Add(name); scenes[name] = build; }

		public static GameObject Create(string name, params Type[] components) { return Make(name, true, components); }
		public static GameObject Prefab(string name, params Type[] components) { return Make(name, false, components); }
		public static GameObject Child(GameObject parent, string name, params Type[] components)
		{
			GameObject go = Make(name, parent.inScene, components);
			go.transform.SetParentLocal(parent.transform);
			return go;
		}
		static GameObject Make(string name, bool inScene, Type[] components)
		{
			building++;
			GameObject go = new GameObject(name, inScene);
			foreach (Type t in components) Fill(go.AddComponent(t));
			building--;
			return go;
		}
		public static void Set(object target, string field, object value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, value); return; }
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}
		/// <summary>
		/// A clip keeps one event, sent once the declared length has passed after the clip is
		/// played. A Unity clip may carry several events at set times within it.
		/// </summary>
		public static void ClipEvent(GameObject go, string clip, float length, string method)
		{
			if (go.clipEvents == null) go.clipEvents = new Dictionary<string, KeyValuePair<float, string>>();
			go.clipEvents[clip] = new KeyValuePair<float, string>(length, method);
		}

		// Null inspector fields of engine types get blank placeholders named after the field.
		static void Fill(Component c)
		{
			if (c.GetType().Assembly == typeof(Host).Assembly) return;
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (ft.IsArray && Blankable(ft.GetElementType()))
					{
						Array a = Array.CreateInstance(ft.GetElementType(), arrayLength);
						for (int i = 0; i < a.Length; i++) a.SetValue(Blank(ft.GetElementType(), f.Name + i, c.gameObject.inScene), i);
						f.SetValue(c, a);
					}
					else if (Blankable(ft)) f.SetValue(c, Blank(ft, f.Name, c.gameObject.inScene));
				}
		}
		static bool Blankable(Type t) { return typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Host).Assembly && t != typeof(TextAsset) && !t.IsAbstract; }
		static Object Blank(Type t, string name, bool inScene)
		{
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject go = new GameObject(name, inScene) { placeholder = true };
				return t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : (Object)go.GetComponent(t);
			}
			Object o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}

		internal static GameObject ParsePrefab(string[] lines)
		{
			List<GameObject> stack = new List<GameObject>();
			GameObject root = null;
			foreach (string raw in lines)
			{
				if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
				int depth = (raw.Length - raw.TrimStart().Length) / 2;
				string[] parts = raw.Trim().Split(new[] { ':' }, 2);
				Type[] types = parts.Length < 2 ? new Type[0] : parts[1].Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).Select(TypeNamed).ToArray();
				GameObject go = Make(parts[0].Trim(), false, types);
				if (depth == 0) root = go; else go.transform.SetParentLocal(stack[depth - 1].transform);
				if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go);
			}
			return root;
		}
		static Type TypeNamed(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			throw new TypeLoadException("No component type " + name);
		}

		// ---- objects ----
		internal static GameObject Placeholder(string name) { return new GameObject(name, true) { placeholder = true }; }
		internal static Transform PlaceholderChild(Transform parent, string name)
		{
			GameObject go = new GameObject(name, parent.gameObject.inScene) { placeholder = true };
			go.transform.SetParentLocal(parent);
			return go.transform;
		}
		internal static bool OnDemand(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly == typeof(Host).Assembly && t != typeof(Transform) && !typeof(MonoBehaviour).IsAssignableFrom(t);
		}

		internal static Component MadeOnDemand(Component c)
		{
			if (c is Collider) ((Collider)c).onDemand = true;
			return c;
		}

		// A tap on a named object hits that object; a tap on a world point hits the nearest object with a declared
		// collider within half a unit (a gem stands at x = column, y = row).
		internal static GameObject HitTest(float x, float y, int mask)
		{
			GameObject target = Input.target;
			if (target != null && Math.Abs(x - Input.position.x) < 1e-3f && Math.Abs(y - Input.position.y) < 1e-3f)
				return Hittable(target, mask, false) ? target : null;
			// Unlike a Unity raycast, depth and the ray's direction play no part here. Among
			// objects within half a unit in x and y, the nearest wins, and on a tie the later one
			// in the list wins.
			GameObject best = null;
			float bestDistance = float.MaxValue;
			foreach (GameObject go in objects)
			{
				Vector3 p = go.transform.position;
				if (Math.Abs(p.x - x) > 0.5f || Math.Abs(p.y - y) > 0.5f || !Hittable(go, mask, true)) continue;
				float d = (p.x - x) * (p.x - x) + (p.y - y) * (p.y - y);
				if (d <= bestDistance) { best = go; bestDistance = d; }
			}
			return best;
		}
		static bool Hittable(GameObject go, int mask, bool declaredOnly)
		{
			if (go.destroyed || !go.activeInHierarchy || (mask & (1 << go.layer)) == 0) return false;
			Collider c = go.components.OfType<Collider>().FirstOrDefault();
			if (c == null && !declaredOnly) c = go.GetComponent<Collider>();
			return c != null && c.enabled && !(declaredOnly && c.onDemand);
		}

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			if (building > 0) pendingAwake.Add(mb);
			else if (mb.gameObject.activeInHierarchy) Awake(mb);
			else dormant.Add(mb);
		}
		static void Awake(Component c)
		{
			MonoBehaviour mb = (MonoBehaviour)c;
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			MethodInfo m = FindMethod(mb.GetType(), "Awake", false);
			if (m != null) Call(mb, m, null);
		}
		static void Flush()
		{
			List<Component> now = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (Component c in now) if (c.gameObject.activeInHierarchy) Awake(c); else dormant.Add(c);
		}
		internal static void Activated(GameObject go)
		{
			foreach (Component c in dormant.ToList())
				if (c.gameObject.activeInHierarchy) { dormant.Remove(c); Awake(c); }
		}
		internal static void StopAll(GameObject go) { foreach (Coroutine c in routines) if (c.owner.gameObject == go) c.done = true; }

		internal static GameObject Clone(GameObject source, Transform parent)
		{
			building++;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, parent, map);
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values.ToList()) if (o is Component) Remap((Component)o, map);
			foreach (Object o in map.Values.ToList()) if (o is Component && !(o is Transform)) Added((Component)o);
			building--;
			if (building == 0) Flush();
			return copy;
		}
		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name, true) { layer = source.layer, active = source.active, placeholder = source.placeholder, clipEvents = source.clipEvents };
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localScale = source.transform.localScale;
			g.transform.rotation = source.transform.rotation;
			if (parent != null) g.transform.SetParentLocal(parent);
			map[source] = g;
			map[source.transform] = g.transform;
			foreach (Component c in source.components.Skip(1))
			{
				if (c.destroyed) continue;
				Component k = (Component)c.ShallowCopy();
				g.Add(k);
				if (k is MonoBehaviour) { ((MonoBehaviour)k).awoken = false; ((MonoBehaviour)k).started = false; }
				if (k is Renderer) ((Renderer)k).Copied();
				if (k is Animation) ((Animation)k).Copied();
				map[c] = k;
			}
			foreach (Transform child in source.transform.children.ToList()) CopyTree(child.gameObject, g.transform, map);
			return g;
		}
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			if (c.GetType().Assembly == typeof(Host).Assembly) return;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					Object o = v as Object, mapped;
					if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) f.SetValue(c, mapped);
					else if (v is Array && !(f.IsDefined(typeof(NonSerializedAttribute))))
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length && a.Rank == 1; i++)
							if (a.GetValue(i) is Object && map.TryGetValue((Object)a.GetValue(i), out mapped)) a.SetValue(mapped, i);
						f.SetValue(c, a);
					}
				}
		}

		// ---- messages, coroutines ----
		// Looked up once a type, name and form: Update, Start and every message come here each frame.
		static readonly Dictionary<Tuple<Type, string, bool>, MethodInfo> methods = new Dictionary<Tuple<Type, string, bool>, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, bool hasValue)
		{
			Tuple<Type, string, bool> key = Tuple.Create(type, name, hasValue);
			MethodInfo found;
			if (!methods.TryGetValue(key, out found)) methods[key] = found = LookUpMethod(type, name, hasValue);
			return found;
		}
		static MethodInfo LookUpMethod(Type type, string name, bool hasValue)
		{
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethod) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && none == null) none = m;
					if (n == 1 && one == null) one = m;
				}
			return hasValue ? one ?? none : none;
		}
		internal static object Call(object target, MethodInfo m, object value)
		{
			object[] args = new object[0];
			if (m.GetParameters().Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				if (value != null && !p.IsInstanceOfType(value) && value is IConvertible) value = Convert.ChangeType(value, p);
				args = new[] { value };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Error(e.InnerException); return null; }
		}
		internal static void Error(Exception e)
		{
			string at = string.Join(" ", (e.StackTrace ?? "").Split('\n').Select(s => s.Trim()).Where(s => s.Length > 0).Take(2));
			Print(e.GetType().Name + ": " + e.Message + " " + at);
		}
		internal static void Send(GameObject go, string method, object value, bool hasValue)
		{
			if (!go.activeInHierarchy) return;
			bool any = false;
			foreach (Component c in go.components.ToList())
			{
				MethodInfo m = c is MonoBehaviour ? FindMethod(c.GetType(), method, hasValue) : null;
				if (m == null) continue;
				any = true;
				object r = Call(c, m, value);
				if (r is IEnumerator) StartRoutine((MonoBehaviour)c, (IEnumerator)r, method);
			}
			if (!any) Print("SendMessage " + method + " has no receiver!");
		}
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, name = name };
			if (!owner.gameObject.activeInHierarchy) { Print("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!"); c.done = true; return c; }
			c.stack.Push(routine);
			routines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			c.steppedFrame = frame;
			c.waitFor = null;
			c.wake = 0;
			c.endOfFrame = false;
			while (!c.done)
			{
				if (c.owner.destroyed) { c.done = true; return; }
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Error(e); c.done = true; return; }
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) c.wake = Time.now + ((WaitForSeconds)y).seconds;
				else if (y is WaitForEndOfFrame) c.endOfFrame = true;
				else if (y is Coroutine) c.waitFor = (Coroutine)y;
				return;
			}
		}
		internal static float Played(GameObject go, string clip)
		{
			KeyValuePair<float, string> e;
			if (go.clipEvents == null || !go.clipEvents.TryGetValue(clip, out e)) return 1;
			// Playing any declared clip drops the object's pending event, so only the latest
			// clip's event fires.
			clipEvents.RemoveAll(p => p.target == go);
			clipEvents.Add(new Pending { target = go, method = e.Value, time = Time.now + e.Key });
			return e.Key;
		}

		// ---- the frame ----
		public static void Frame()
		{
			frame++;
			// The clock moves by the fixed Time.step each frame, where Unity's frame time varies.
			Time.now += Time.step;
			InputFrame f = input.Count > 0 ? input.Dequeue() : new InputFrame { pos = Input.position };
			Input.position = f.pos; Input.down = f.down; Input.held = f.held; Input.up = f.up; Input.keyUp = f.key; Input.target = f.target;
			foreach (MonoBehaviour mb in behaviours.ToList())
			{
				if (mb.destroyed || mb.started || !mb.awoken || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
				mb.started = true;
				MethodInfo m = FindMethod(mb.GetType(), "Start", false);
				object r = m == null ? null : Call(mb, m, null);
				if (r is IEnumerator) StartRoutine(mb, (IEnumerator)r, "Start");
			}
			foreach (MonoBehaviour mb in behaviours.ToList())
			{
				if (mb.destroyed || !mb.started || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
				MethodInfo m = FindMethod(mb.GetType(), "Update", false);
				if (m != null) Call(mb, m, null);
			}
			foreach (Pending p in invokes.Where(p => p.time <= Time.now).ToList())
			{
				invokes.Remove(p);
				MethodInfo m = p.owner.destroyed ? null : FindMethod(p.owner.GetType(), p.method, false);
				if (m != null) Call(p.owner, m, null);
			}
			foreach (Pending p in clipEvents.Where(p => p.time <= Time.now).ToList())
			{
				clipEvents.Remove(p);
				if (!p.target.destroyed) Send(p.target, p.method, null, false);
			}
			foreach (Coroutine c in routines.ToList())
				if (!c.done && c.steppedFrame != frame && !c.endOfFrame && (c.waitFor == null || c.waitFor.done) && c.wake <= Time.now) Step(c);
			foreach (Coroutine c in routines.ToList()) if (!c.done && c.endOfFrame) Step(c);
			routines.RemoveAll(c => c.done);
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (Object o in destroyQueue.ToList())
			{
				GameObject go = o as GameObject;
				if (go != null)
				{
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
					Kill(go);
				}
				else if (o is Component && !(o is Transform)) { o.destroyed = true; ((Component)o).gameObject.components.Remove((Component)o); }
				else if (!(o is Component)) o.destroyed = true;
			}
			destroyQueue.Clear();
			Sweep();
			if (pendingLevel != null) LoadNow(pendingLevel);
		}
		// Each script of the object and its children that has awoken gets OnDestroy first, as in Unity.
		static void Kill(GameObject go)
		{
			List<Transform> tree = go.transform.SelfAndDescendants().ToList();
			foreach (Transform t in tree)
				foreach (Component c in t.gameObject.components.ToList())
				{
					MethodInfo m = c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed ? FindMethod(c.GetType(), "OnDestroy", false) : null;
					if (m != null) Call(c, m, null);
				}
			foreach (Transform t in tree) { t.gameObject.destroyed = true; foreach (Component c in t.gameObject.components) c.destroyed = true; }
		}
		static void Sweep()
		{
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			dormant.RemoveAll(b => b.destroyed);
			foreach (Coroutine c in routines) if (c.owner.destroyed) c.done = true;
			routines.RemoveAll(c => c.done);
			invokes.RemoveAll(p => p.owner.destroyed);
			clipEvents.RemoveAll(p => p.target.destroyed);
		}

		static void LoadNow(string name)
		{
			pendingLevel = null;
			foreach (GameObject go in objects.ToList()) if (go.transform.parent == null && !go.keep) Kill(go);
			Sweep();
			seenNames.Clear();
			foreach (GameObject go in objects) seenNames.Add(go.name);
			Application.level = name;
			building++;
			scenes[name]();
			building--;
			Flush();
		}

		// ---- the start program's side ----
		public static void Start(string scene) { LoadNow(scene); }
		public static void Run(float seconds) { for (float t = 0; t < seconds - 1e-4f && !quit; t += Time.step) Frame(); }
		public static void RunQueued() { while (input.Count > 0 && !quit) Frame(); }

		// NAME may be a path from an object down to one of its children: "DailyScreen/Day2/collectDaily".
		public static bool Tap(string name)
		{
			string[] path = name.Split(new[] { '/' }, 2);
			GameObject go = GameObject.Find(path[0]);
			if (go != null && path.Length > 1) { Transform t = go.transform.FindChild(path[1]); go = t == null || !t.gameObject.activeInHierarchy ? null : t.gameObject; }
			if (go == null) return false;
			Vector3 p = go.transform.position;
			Press(p, p, go);
			return true;
		}
		public static void Tap(float x, float y) { Press(new Vector3(x, y), new Vector3(x, y), null); }
		public static void Drag(float x1, float y1, float x2, float y2) { Press(new Vector3(x1, y1), new Vector3(x2, y2), null); }
		// The app sent to the background (true) and back (false): every active script that has OnApplicationPause gets it.
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in behaviours.ToList())
			{
				MethodInfo m = mb.destroyed || !mb.gameObject.activeInHierarchy ? null : FindMethod(mb.GetType(), "OnApplicationPause", true);
				if (m != null) Call(mb, m, paused);
			}
		}
		static void Press(Vector3 from, Vector3 to, GameObject target)
		{
			input.Enqueue(new InputFrame { pos = from, down = true, held = true, target = target });
			// Input is scripted, not read from a device. A tap takes three frames (down, one held,
			// up); a drag takes twelve, ten of them moving in equal steps from start to end.
			int steps = from == to ? 1 : 10;
			for (int i = 1; i <= steps; i++) input.Enqueue(new InputFrame { pos = Vector3.Lerp(from, to, i / (float)steps), held = true, target = target });
			input.Enqueue(new InputFrame { pos = to, up = true, target = target });
			RunQueued();
		}
		public static bool Key(string name)
		{
			KeyCode k;
			if (!Enum.TryParse(name, true, out k)) return false;
			input.Enqueue(new InputFrame { pos = Input.position, key = k });
			RunQueued();
			return true;
		}

		public static List<GameObject> Active(string name) { return objects.Where(o => o.name == name && !o.destroyed && o.activeInHierarchy).ToList(); }
		public static string Show(string name)
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in Active(name))
			{
				sb.Append(name).Append(" at ").Append(go.transform.position);
				foreach (Component c in go.components)
				{
					if (c is TextMesh) sb.Append(" text=\"").Append(((TextMesh)c).text).Append('"');
					if (c is SpriteRenderer && ((SpriteRenderer)c).sprite != null) sb.Append(" sprite=").Append(((SpriteRenderer)c).sprite.name);
					if (c is Renderer && !((Renderer)c).enabled) sb.Append(" hidden");
					if (c is Animator && ((Animator)c).Current != "") sb.Append(" animator=\"").Append(((Animator)c).Current).Append('"');
					if (c is Animation && ((Animation)c).playing != null) sb.Append(" animation=\"").Append(((Animation)c).playing).Append('"');
					if (c is Camera || c is MonoBehaviour) sb.Append(' ').Append(c.GetType().Name);
				}
				sb.Append('\n');
			}
			return sb.Length == 0 ? "no active object " + name + "\n" : sb.ToString();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) Kill(go);
			objects.Clear(); seenNames.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); clipEvents.Clear();
			destroyQueue.Clear(); pendingAwake.Clear(); dormant.Clear(); input.Clear(); log.Clear();
			pendingLevel = null; quit = false; Time.now = 0; frame = 0; Application.level = "";
			Input.position = Vector3.zero; Input.target = null;
		}
	}
}
