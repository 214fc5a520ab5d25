/*
 * Grows a building from zero scale to its height after a random delay and, when randomized, tints
 * its roof and container sprites by size. Awake sets the target scale and schedules StartMoving,
 * which runs ScaleUp. ColorBuilding runs five seconds after Awake.
 */
using UnityEngine;
using System.Collections;

public class BuildingSpawner : MonoBehaviour {
	public float scaleFactor = 1.0f;
	public Color[] heatColor;
	public bool randomize;
	public float maxDelay;
	public float speed;
	public float buildingHeight;
	Vector3 targetScale;

	void Awake(){
		if(randomize){
			scaleFactor = Random.Range(0.5f,1.5f);
		}

		// With randomize on, a scaleFactor of 1.5 turns a buildingHeight of 2 into 3.
		buildingHeight *= scaleFactor;


		transform.localScale = Vector3.zero;
		targetScale = Vector3.one * buildingHeight;


		transform.localScale = Vector3.zero;
		Invoke("StartMoving",Random.Range(maxDelay/2.0f,maxDelay));

		if(randomize){
			Invoke("ColorBuilding",5.0f);
		}
	}

	void ColorBuilding(){
		int index;

		// Buckets scaleFactor into four colors, so heatColor needs at least four entries. For
		// example, 0.9 selects index 1.
		if(scaleFactor < 0.75f){
			index = 0;
		}
		else if(scaleFactor < 1.0f){
			index = 1;
		}
		else if(scaleFactor < 1.25f){
			index = 2;
		}
		else{
			index = 3;
		}
		for(int i=0;i<transform.childCount;i++){
			if(transform.GetChild(i).name == "Roof"){
				transform.GetChild(i).GetComponent <SpriteRenderer>().color = heatColor[index];
			}
			else if(transform.GetChild(i).name == "Container"){
				for(int j=0;j<transform.GetChild(i).childCount;j++){
					transform.GetChild(i).GetChild(j).GetComponent <SpriteRenderer>().color = heatColor[index];
				}
			}
		}
	}

	IEnumerator ScaleUp(){
		float lerpFactor = 0.0f;
		float startTime = Time.time;
		// A speed of 2 becomes a value between 1 and 2, so growth takes 0.5 to 1 second.
		speed = Random.Range(speed/2.0f,speed);
		// Lerp clamps its fraction, so the last pass sets exactly targetScale.
		while(lerpFactor <= 1.0f){
			lerpFactor = (Time.time - startTime) * speed;
			transform.localScale = Vector3.Lerp(Vector3.zero,targetScale,lerpFactor);
			yield return new WaitForEndOfFrame();
		}
	}

	void StartMoving(){
		StartCoroutine(ScaleUp());
	}
}
