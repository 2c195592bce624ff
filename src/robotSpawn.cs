/*
 * Spawns the worker_robot prefab from Resources at this object's position.
 */
using UnityEngine;

public class robotSpawn : MonoBehaviour {

	public void SpawnRobot()
	{
		Instantiate (Resources.Load ("workers/worker_robot"),transform.position,Quaternion.identity);
	}
}
