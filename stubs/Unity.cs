// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members the scripts and the start call.
// Nothing is drawn; rotations are stored, not applied. Scene.Frame plays one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";

		public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

		/// <summary>
		/// Unity runs Awake on an active clone during Instantiate, but this stub leaves Awake and
		/// Start to the next Scene.Frame.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var clone = new GameObject(original.name + "(Clone)");
			clone.components = original.components.Select(c => { var copy = (Component)c.MemberwiseClone(); copy.gameObject = clone; return copy; }).ToList();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static void Destroy(GameObject obj, float seconds = 0)
		{
			// This stub only drops the object from Scene.Objects at the end of a frame, and the
			// reference never compares equal to null afterwards, unlike a destroyed Unity object.
			if (obj != null) obj.destroyAt = Math.Min(obj.destroyAt, Time.time + seconds);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new();
		internal float destroyAt = float.PositiveInfinity;

		public GameObject(string name = "")
		{
			this.name = name;
			AddComponent<Transform>();
			Scene.Objects.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Scene.Objects.FirstOrDefault(o => o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() where T : class => GetComponent<T>() ?? Scene.Objects
			.Where(o => o.transform.parent == transform).Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform : Component
	{
		/// <summary>
		/// This is a plain field here, so assigning it keeps localPosition and the world position
		/// moves, unlike Unity's parent setter, which keeps the world position.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale, 1);

		public Vector3 position
		{
			// Parent rotation is ignored here, unlike Unity.
			get => parent == null ? localPosition : parent.position + Scale(localPosition, parent.lossyScale, 1);
			set => localPosition = parent == null ? value : Scale(value - parent.position, parent.lossyScale, -1);
		}

		static Vector3 Scale(Vector3 a, Vector3 b, int power) => new Vector3(a.x * Mathf.Pow(b.x, power), a.y * Mathf.Pow(b.y, power), a.z * Mathf.Pow(b.z, power));
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => default;
		public static Quaternion Euler(Vector3 angles) => new Quaternion { eulerAngles = angles };
		public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;
		public static float Sin(float f) => MathF.Sin(f);
		public static float Cos(float f) => MathF.Cos(f);
		public static float Exp(float f) => MathF.Exp(f);
		public static float Pow(float f, float p) => MathF.Pow(f, p);
		public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
	}

	public static class Random
	{
		static readonly System.Random random = new();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class Camera : Component { }
	public class Material : Object { }
	public class Mesh : Object { }
	public class MeshRenderer : Component { public Material sharedMaterial; }
	public class MeshFilter : Component { public Mesh sharedMesh; }

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
	}

	// In place of Unity's scene and player loop
	public static class Scene
	{
		public static List<GameObject> Objects = new();

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds;
			Time.time += seconds;
			var behaviours = Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			var fresh = behaviours.Where(b => !b.started).ToList();
			fresh.ForEach(b => Call(b, "Awake"));
			fresh.ForEach(b => { b.started = true; Call(b, "Start"); });
			behaviours.ForEach(b => Call(b, "Update"));
			Objects.RemoveAll(o => o.destroyAt <= Time.time);
		}

		static void Call(MonoBehaviour behaviour, string method) =>
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
}
