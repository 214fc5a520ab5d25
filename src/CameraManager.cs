/*
 * Orbits the camera around the world origin until Z is pressed, then eases its rotation and
 * position toward a fixed overhead view ten units above the origin, looking straight down. Each
 * eased value snaps into place once close enough.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	Vector3 initialPosition,initialRotation,topviewPosition,topviewAngle;
	Vector3 targetRotation,targetPosition;
	bool rotateCamera,enableRotation,enableMovement;
	float lerpSpeed = 10.0f;
	float rotationSpeed = 25.0f;

	void Awake(){
		initialPosition = transform.position;
		initialRotation = transform.eulerAngles;
		topviewPosition = new Vector3(0.0f,10.0f,0.0f);
		topviewAngle = new Vector3(90.0f,0.0f,0.0f);
		rotateCamera = true;
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Z)){
			rotateCamera = false;
			// Pressing Z stops the orbit for the rest of the run, since nothing sets rotateCamera
			// back to true.
			enableMovement = enableRotation = true;
		}
		if(rotateCamera){
			transform.RotateAround(Vector3.zero,Vector3.up,Time.deltaTime * rotationSpeed);
		}
		if(enableRotation){
			transform.eulerAngles = Vector3.Lerp(transform.eulerAngles,topviewAngle,lerpSpeed*Time.deltaTime);
			// A per-frame Lerp fraction only approaches the target, so once the squared difference
			// drops below 0.1 the angles are snapped and the easing stops.
			if((transform.eulerAngles - topviewAngle).sqrMagnitude < 0.1f){
				transform.eulerAngles = topviewAngle;
				enableRotation = false;
			}
		}
		if(enableMovement){
			transform.position = Vector3.Lerp(transform.position,topviewPosition,lerpSpeed*Time.deltaTime);
			if((transform.position - topviewPosition).sqrMagnitude < 0.1f){
				transform.position = topviewPosition;
				enableMovement = false;
			}
		}
	}
}
