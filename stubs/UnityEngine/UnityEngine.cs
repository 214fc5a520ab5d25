// A stand-in for the Unity engine: it draws nothing and holds only what src/ calls. Positions are
// world positions (a parent does not carry its children), a Quaternion keeps its Euler angles,
// RotateAround turns about up only, and Player plays the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3(float x,float y,float z) {
	public float x = x,y = y,z = z;
	public static Vector3 zero => new(0,0,0);
	public static Vector3 one => new(1,1,1);
	public static Vector3 up => new(0,1,0);
	public static Vector3 operator +(Vector3 a,Vector3 b) => new(a.x + b.x,a.y + b.y,a.z + b.z);
	public static Vector3 operator -(Vector3 a,Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a,float f) => new(a.x * f,a.y * f,a.z * f);
	public float sqrMagnitude => x * x + y * y + z * z;
	public static Vector3 Lerp(Vector3 a,Vector3 b,float t) => a + (b - a) * Math.Clamp(t,0,1);
	public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
}

public struct Quaternion {
	public Vector3 eulerAngles;
	public static Quaternion identity => new();
	public static Quaternion Euler(Vector3 euler) => new() { eulerAngles = euler };
}

public struct Color(float r,float g,float b,float a = 1) {
	public float r = r,g = g,b = b,a = a;
}

public enum KeyCode { Space, Z }

public static class Input {
	public static bool GetKeyDown(KeyCode key) => Player.keys.Contains(key);
}

public static class Time { public static float time,deltaTime; }

public static class Random {
	/// <summary>
	/// Max is never returned here, while Unity's float Range can return it.
	/// </summary>
	public static float Range(float min,float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public class Object {
	public string name;

	public static GameObject Instantiate(GameObject original,Vector3 position,Quaternion rotation){
		var copy = Copy(original,null);
		copy.name += "(Clone)";
		copy.transform.position = position;
		copy.transform.eulerAngles = rotation.eulerAngles;
		return copy;
	}
	// The object with its components' fields and its children
	static GameObject Copy(GameObject g,Transform parent){
		var copy = new GameObject(g.name) { active = g.active,components = [] };
		foreach(var c in g.components){
			// Copies every field, private ones included, where Unity's Instantiate copies only
			// serialized fields.
			var cc = (Component)c.MemberwiseClone();
			cc.gameObject = copy;
			copy.components.Add(cc);
		}
		copy.transform.parent = parent;
		for(int i=0;i<g.transform.childCount;i++) Copy(g.transform.GetChild(i).gameObject,copy.transform);
		return copy;
	}

	// The object leaves the scene, and its children with it
	public static void Destroy(Object obj){
		((GameObject)obj).active = false;
		// Removes at once, while Unity destroys at the end of the frame; a Component argument
		// throws here, where Unity removes just that component.
		Player.objects.Remove((GameObject)obj);
	}
}

public class GameObject : Object {
	internal List<Component> components = new();
	internal bool active = true;
	public Transform transform => (Transform)components[0];
	public GameObject(string name){
		this.name = name;
		AddComponent<Transform>();
		Player.objects.Add(this);
	}
	public T AddComponent<T>() where T : Component,new(){
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}
	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	public void SetActive(bool value) => active = value;
	public static GameObject Find(string name) => Player.Active.FirstOrDefault(g => g.name == name);
	// Active, and under active parents
	internal bool Live => active && (transform.parent?.gameObject.Live ?? true);
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public new string name => gameObject.name;
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Transform : Component {
	public Vector3 position,localScale = Vector3.one;
	public Transform parent;
	Vector3 angles;
	const float Radian = MathF.PI / 180;
	// Kept in [0, 360)
	public Vector3 eulerAngles {
		get => angles;
		set => angles = new((value.x % 360 + 360) % 360,(value.y % 360 + 360) % 360,(value.z % 360 + 360) % 360);
	}
	public Vector3 forward => new(MathF.Cos(angles.x * Radian) * MathF.Sin(angles.y * Radian),-MathF.Sin(angles.x * Radian),MathF.Cos(angles.x * Radian) * MathF.Cos(angles.y * Radian));
	// A positive angle turns +z toward +x
	public void RotateAround(Vector3 point,Vector3 axis,float angle){
		float a = angle * Radian;
		Vector3 d = position - point;
		position = point + new Vector3(d.x * MathF.Cos(a) + d.z * MathF.Sin(a),d.y,d.z * MathF.Cos(a) - d.x * MathF.Sin(a));
		eulerAngles = angles + new Vector3(0,angle,0);
	}
	public int childCount => Children.Count;
	public Transform GetChild(int index) => Children[index];
	List<Transform> Children => Player.objects.Select(g => g.transform).Where(t => t.parent == this).ToList();
}

public class MonoBehaviour : Component {
	// Runs the routine to its next yield, and on when that wait is over
	public void StartCoroutine(IEnumerator routine){
		// Unlike Unity, a yield null or WaitForEndOfFrame started from Awake, Start or Update
		// resumes within the same frame, and a routine on an inactive object waits rather than
		// stopping.
		if(routine.MoveNext()) Player.Later(this,(routine.Current as WaitForSeconds)?.seconds ?? 0,() => StartCoroutine(routine));
	}
	public void Invoke(string methodName,float time) => Player.Later(this,time,() => Player.Call(this,methodName));
}

public class WaitForSeconds(float seconds) { internal float seconds = seconds; }

public class WaitForEndOfFrame { }

public class TextMesh : Component { public string text; }

public class SpriteRenderer : Component { public Color color; }

public class LineRenderer : Component {
	public bool enabled;
	public Vector3 start,end;
	public void SetPosition(int index,Vector3 point){
		if(index == 0) start = point; else end = point;
	}
}

// Makes its object solid: a box of its localScale centred on its position
public class BoxCollider : Component { }

public struct Ray(Vector3 origin,Vector3 direction) {
	public Vector3 origin = origin,direction = direction;
	public Vector3 GetPoint(float distance) => origin + direction * distance;
}

public struct RaycastHit { public Vector3 point; }

public static class Physics {
	// The nearest point within maxDistance where the ray enters an active box
	public static bool Raycast(Ray ray,out RaycastHit hit,float maxDistance){
		hit = default;
		bool found = false;
		foreach(var g in Player.Active.Where(g => g.GetComponent<BoxCollider>() != null)){
			Vector3 o = ray.origin - g.transform.position,d = ray.direction,h = g.transform.localScale * 0.5f;
			float near = 0,far = maxDistance;
			if(Slab(o.x,d.x,h.x,ref near,ref far) && Slab(o.y,d.y,h.y,ref near,ref far) && Slab(o.z,d.z,h.z,ref near,ref far)){
				hit.point = ray.GetPoint(maxDistance = near);
				found = true;
			}
		}
		return found;
	}
	// Narrows [near, far] to the t where o + t·d is in [-h, h]
	static bool Slab(float o,float d,float h,ref float near,ref float far){
		float t1 = (-h - o) / d,t2 = (h - o) / d;
		near = Math.Max(near,Math.Min(t1,t2));
		far = Math.Min(far,Math.Max(t1,t2));
		return near <= far;
	}
}

// The stand-in's player loop, one frame a call
public static class Player {
	internal static List<GameObject> objects = new();
	internal static KeyCode[] keys = [];
	static List<(MonoBehaviour b,float time,Action run)> waiting = new();
	static HashSet<MonoBehaviour> started = new();

	public static List<GameObject> Active => objects.Where(g => g.Live).ToList();

	public static void Clear(){
		objects.Clear();
		waiting.Clear();
		Time.time = 0;
	}

	// Awake, Start, Update, then the coroutines and Invokes that are due
	public static void Frame(float seconds,params KeyCode[] pressed){
		keys = pressed;
		Time.deltaTime = seconds;
		var behaviours = Active.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		// Awake waits for the next Frame here, while Unity runs it when the object is made or
		// instantiated.
		var fresh = behaviours.Where(started.Add).ToList();
		foreach(var b in fresh) Call(b,"Awake");
		foreach(var b in fresh) Call(b,"Start");
		foreach(var b in behaviours) Call(b,"Update");
		foreach(var w in waiting.ToList()){
			if(w.time <= Time.time && w.b.gameObject.Live){
				waiting.Remove(w);
				w.run();
			}
		}
		Time.time += seconds;
	}

	internal static void Later(MonoBehaviour b,float seconds,Action run) => waiting.Add((b,Time.time + seconds,run));
	internal static void Call(MonoBehaviour b,string method) => b.GetType().GetMethod(method,BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b,null);
}
