// The start: builds the scene as the editor would, then plays the lines typed in.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The form check and the zero-second case land on the same frame count. Play turns
/// "&lt;seconds&gt;" into round(seconds / 0.02) plain frames plus one frame with the keys, so "1"
/// gives 51 frames. Main prints the time and every active object after each accepted line.
/// </summary>
public static class Program {
	static void Main(){
		Build();
		// Reads until the input ends, when ReadLine gives null; a rejected line prints the usage
		// and plays no frame.
		for(string line;(line = Console.ReadLine()) != null;){
			if(!Play(line)){
				Console.WriteLine("usage: <seconds> [key ...], e.g. 5 Space");
				continue;
			}
			Console.WriteLine(FormattableString.Invariant($"time {Time.time:F2}"));
			foreach(var g in Player.Active){
				// Null when the object has no SpriteRenderer, so the colour part of the line below
				// stays empty.
				var c = g.GetComponent<SpriteRenderer>()?.color;
				Console.WriteLine($"{g.name} {g.transform.position} {g.transform.eulerAngles} {g.transform.localScale} {g.GetComponent<TextMesh>()?.text?.Replace('\n',' ')}{(c is Color k ? $"rgb {k.r} {k.g} {k.b}" : "")}{g.GetComponent<LineRenderer>()?.end}");
			}
		}
	}

	// Plays "<seconds> [key ...]" in 0.02 s frames, keys in the last; false if not of that form
	public static bool Play(string line){
		var words = line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0 || !float.TryParse(words[0],CultureInfo.InvariantCulture,out float seconds)) return false;
		var keys = new KeyCode[words.Length - 1];
		// Key names match case-insensitively, and one unknown name rejects the whole line before
		// any frame plays.
		for(int i=1;i<words.Length;i++) if(!Enum.TryParse(words[i],true,out keys[i - 1])) return false;
		// Rounds to whole frames, then one more frame carries the keys: 1 gives 50 plus 1 = 51
		// frames, and 0 Z gives only the keyed frame.
		for(int n = (int)MathF.Round(seconds / 0.02f);n > 0;n--) Player.Frame(0.02f);
		Player.Frame(0.02f,keys);
		return true;
	}

	// The scene, its prefabs under an inactive object
	public static void Build(){
		// Resets objects, pending waits and time, so a rebuild starts again at time 0.
		Player.Clear();
		var prefabs = Make("Prefabs").transform;
		// Inactive, so the prefabs under it are not live and their behaviours run only in their
		// clones.
		prefabs.gameObject.SetActive(false);
		Make("Camera",null,new(0,5,-10)).AddComponent<CameraManager>();
		Make("Heading").AddComponent<TextMesh>();
		Make("Info").AddComponent<TextMesh>();
		var a = Make("Animation").AddComponent<AnimationManager>();
		(a.kachhaRoad = Make("KachhaRoad",prefabs)).AddComponent<randomSpawn>().spawnSpeed = 2;
		(a.pakkaRoad = Make("PakkaRoad",prefabs)).AddComponent<randomSpawn>().spawnSpeed = 2;
		a.slum = Make("Slum",prefabs);
		a.city = Make("City",prefabs);
		// Each of the four spots gets one building in the slum and one in the city, eight in all.
		foreach(var p in new Vector3[] { new(-5,0,7),new(0,0,2),new(5,0,7),new(-5,0,-3) }){
			foreach(var town in new[] { a.slum,a.city }){
				var s = Make("Building",town.transform,p).AddComponent<BuildingSpawner>();
				s.maxDelay = s.speed = 1;
				s.buildingHeight = 2;
				// Only city buildings get the colours, a collider the sun's rays can hit, a roof
				// and two walls.
				s.randomize = town == a.city;
				if(s.randomize){
					s.heatColor = [new(0,0,1),new(0,1,0),new(1,1,0),new(1,0,0)];
					s.gameObject.AddComponent<BoxCollider>();
					Make("Roof",s.transform,p).AddComponent<SpriteRenderer>();
					var container = Make("Container",s.transform,p).transform;
					for(int i=0;i<2;i++) Make("Wall",container,p).AddComponent<SpriteRenderer>();
				}
			}
		}
		var sun = Make("Sun").AddComponent<SunlightGenerator>();
		(sun.sunLight = Make("SunLight",prefabs)).AddComponent<LineRenderer>();
		sun.sunLight.AddComponent<RayManager>();
		sun.rowCount = sun.columnCount = 2;
		sun.gap = 5;
	}

	static GameObject Make(string name,Transform parent = null,Vector3 position = default) => new GameObject(name) { transform = { parent = parent,position = position } };
}
