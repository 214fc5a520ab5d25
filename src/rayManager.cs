/*
 * Grows a line from the object along its forward direction one unit per 0.01 seconds up to 200
 * units, ending it at the first physics hit in range.
 */
using UnityEngine;
using System.Collections;

public class RayManager : MonoBehaviour {
	LineRenderer line;
	void Start () {
		line = GetComponent <LineRenderer>();
		StartCoroutine(EnlargeRay());
	}

	IEnumerator EnlargeRay(){
		line.enabled = true;
		int rayLength = 1;
		Ray ray = new Ray(transform.position,transform.forward);
		line.SetPosition(0,ray.origin);
		while(rayLength < 200){
		    RaycastHit hit;
		    if(Physics.Raycast(ray,out hit,rayLength)){
				line.SetPosition(1,hit.point);
			}
			else{
				line.SetPosition(1,ray.GetPoint(rayLength));
				// The length only grows while nothing is hit.
				rayLength ++;
			}
		       yield return new WaitForSeconds(0.01f);
		}

	}
}
