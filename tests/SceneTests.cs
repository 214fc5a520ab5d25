/*
 * Checks the scene end to end by rebuilding it and feeding it lines as the console would. It
 * covers the camera's orbit and top view, the heading and info texts over time, building height
 * and colours, the road drop and the sun's ray grids. xUnit makes a new instance for every test,
 * so the constructor gives each test a fresh scene at time 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, as the loop's state is global
public class SceneTests {
	public SceneTests(){ Program.Build(); }

	// Plays a line of the start's input, then finds the active objects of that name
	static GameObject[] Play(string line,string name = ""){
		Assert.True(Program.Play(line));
		return Player.Active.Where(g => g.name == name).ToArray();
	}

	[Fact]
	public void CameraOrbitsThenGoesToTopView(){
		// 51 frames of 0.02 s at 25° a second
		var camera = Play("1","Camera")[0].transform;
		// 1.02 s at 25° a second gives 25.5°; turning (0, 5, -10) about the vertical through the
		// origin puts x at -10·sin 25.5° ≈ -4.3 and z at -10·cos 25.5° ≈ -9.0.
		Assert.Equal("(-4.3, 5.0, -9.0) (0.0, 25.5, 0.0)",camera.position + " " + camera.eulerAngles);
		// Z is pressed in one frame only; the next 3 s end in the top view, at height 10 looking
		// straight down.
		Play("0 Z");
		Play("3");
		Assert.Equal("(0.0, 10.0, 0.0) (90.0, 0.0, 0.0)",camera.position + " " + camera.eulerAngles);
	}

	[Fact]
	public void SlumsGiveWayToTheSmartCity(){
		var info = GameObject.Find("Info").GetComponent<TextMesh>();
		Assert.Equal("A PROCESS TO DEVELOP \nSMART CITY",Play("0.5","Heading")[0].GetComponent<TextMesh>().text);
		Assert.Empty(Play("2","Heading"));
		Assert.Single(Play("3.5","Slum(Clone)"));
		Assert.Equal("SLUMS",info.text);
		Assert.Empty(Play("3","Slum(Clone)"));
		Assert.Equal("",info.text);
		Assert.Single(Play("5","City(Clone)"));
		Assert.Equal("SMART CITY",info.text);
		Play("4");
		Assert.Equal("",info.text);
	}

	[Fact]
	public void BuildingsGrowAndTakeTheirBandsColourAt5s(){
		var spawners = Play("10.1","Building").Select(g => g.GetComponent<BuildingSpawner>()).ToArray();
		var heights = spawners.Select(s => 2 * s.scaleFactor).ToArray();
		// Each band at its lower edge
		for(int i=0;i<4;i++) spawners[i].scaleFactor = 0.5f + i * 0.25f;
		Play("4.8");
		Color Tint(Transform sprite) => sprite.GetComponent<SpriteRenderer>().color;
		// Child 0 is the Roof; its alpha is still 0, the default colour's, just before 5 s.
		Assert.Equal(0,Tint(spawners[0].transform.GetChild(0)).a);
		Play("0.2");
		for(int i=0;i<4;i++){
			var t = spawners[i].transform;
			Assert.Equal(heights[i],t.localScale.y,4);
			Assert.Equal(spawners[i].heatColor[i],Tint(t.GetChild(0)));
			// Child 1 is the Container, and its child 1 is the second Wall.
			Assert.Equal(spawners[i].heatColor[i],Tint(t.GetChild(1).GetChild(1)));
		}
	}

	[Fact]
	public void RoadsDropFromOneUnitAbove(){
		while(GameObject.Find("KachhaRoad(Clone)") == null && Time.time < 2) Player.Frame(0.02f);
		var road = Play("0","KachhaRoad(Clone)")[0].transform;
		Assert.Equal(1,road.position.y);
		Play("1");
		Assert.Equal(0,road.position.y);
	}

	[Fact]
	public void SpaceCastsGridsOfRaysThatStopOnBuildingsOrRunTheirFullLength(){
		var building = Play("14","Building")[0].transform;
		Play("0 Space");
		var rays = Play("5 Space","SunLight(Clone)");
		Assert.Equal(8,rays.Length);
		for(int k=0;k<8;k++){
			// Ray k sits at x -10 or -5 by k % 2 and at z 2 or -3 by k / 2 % 2, always at height
			// 7; k = 3 gives (-5, 7, -3).
			Assert.Equal(new Vector3(-10 + 5 * (k % 2),7,2 - 5 * (k / 2 % 2)).ToString(),rays[k].transform.position.ToString());
		}
		var lines = rays.Select(g => g.GetComponent<LineRenderer>()).ToArray();
		// The first ray stops on the top face of the first building's box.
		Assert.Equal(building.localScale.y / 2,lines[0].end.y,3);
		// The second ray hits nothing and runs its full 199 units.
		Assert.Equal(199 * 199,(lines[1].end - lines[1].start).sqrMagnitude,0);
		// Enter is not a KeyCode, so the line is rejected.
		Assert.False(Program.Play("1 Enter"));
	}
}
