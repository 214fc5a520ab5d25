/*
 * Each Space press spawns a grid of sunLight copies from a fixed corner, with rows stepping along
 * negative z and columns along x.
 */
using UnityEngine;

public class SunlightGenerator : MonoBehaviour {
	public GameObject sunLight;
	public float rowCount,columnCount;
	public float gap;
	Vector3 topLeftPos;
	void Update(){
		if(Input.GetKeyDown(KeyCode.Space)){
			IlluminateRoom();
		}
	}
	void IlluminateRoom(){
		topLeftPos = new Vector3(-10.0f,7.0f,2.0f);
		for(int i=0;i<rowCount;i++){
			for(int j=0;j<columnCount;j++){
				// With gap 2, row 1 and column 3 land at (-4, 7, 0).
				Vector3 spawnPosition = topLeftPos + new Vector3(gap*j,0.0f,-gap*i);
				Instantiate(sunLight,spawnPosition,Quaternion.Euler(new Vector3(45.0f,45.0f,0)));
			}
		}
	}
}
