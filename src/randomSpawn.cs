using UnityEngine;

public class randomSpawn : MonoBehaviour {
	public float spawnTimer;
	public float spawnSpeed;
	Vector3 initialPosition,targetPosition;
	float startingDelay;
	float speed;
	float startTime;

	/// <summary>
	/// The object drops from one unit above its placed position after a random delay. The lerp
	/// clamps at 1, so it settles 1/speed seconds later.
	/// </summary>
	void Awake(){
		initialPosition = transform.position + Vector3.up;

		targetPosition = transform.position;
		startingDelay = Random.Range(0.0f,spawnTimer);
		speed = Random.Range(spawnSpeed/2.0f,spawnSpeed);

		startTime = Time.time + startingDelay;
	}
	void Update(){
		transform.position = Vector3.Lerp(initialPosition,targetPosition,(Time.time - startTime) * speed);
	}
}
