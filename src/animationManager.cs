/*
 * Plays a timed intro. A title shows for one second, then a road and slums appear with a label,
 * are removed, and a road and city follow with their own label. Awake starts the coroutine, so it
 * needs objects named Heading and Info with TextMesh components.
 */
using UnityEngine;
using System.Collections;

public class AnimationManager : MonoBehaviour {
	public GameObject slum,kachhaRoad,city,pakkaRoad;
	TextMesh heading,info;
	void Awake(){
		heading = GameObject.Find("Heading").GetComponent <TextMesh>();
		info = GameObject.Find("Info").GetComponent <TextMesh>();
		heading.text = "A PROCESS TO DEVELOP \nSMART CITY";
		StartCoroutine(Animate());
	}

	IEnumerator Animate(){
		yield return new WaitForSeconds(1.0f);
		heading.gameObject.SetActive(false);
		GameObject sr = Instantiate(kachhaRoad,Vector3.zero,Quaternion.identity);
		yield return new WaitForSeconds(0.5f);
		// Each prefab is placed at the world origin with no rotation. The half-second gap puts the
		// road in before the buildings.
		GameObject s = Instantiate(slum,Vector3.zero,Quaternion.identity);
		yield return new WaitForSeconds(2.0f);
		info.text = "SLUMS";
		yield return new WaitForSeconds(5.0f);
		Destroy(sr);
		Destroy(s);
		info.text = string.Empty;
		yield return new WaitForSeconds(1.0f);
		GameObject cr = Instantiate(pakkaRoad,Vector3.zero,Quaternion.identity);
		yield return new WaitForSeconds(0.5f);
		GameObject c = Instantiate(city,Vector3.zero,Quaternion.identity);
		yield return new WaitForSeconds(2.0f);
		info.text = "SMART CITY";
		yield return new WaitForSeconds(5.0f);
		Destroy(sr);
		Destroy(s);
		info.text = string.Empty;
	}
}
