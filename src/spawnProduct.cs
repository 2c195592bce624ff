/*
 * Clones Product at Spawn's position and rotation, then has the clone's box component run LoadBox.
 */
using UnityEngine;

public class spawnProduct : MonoBehaviour 
{
	public GameObject Spawn;
	public GameObject Product;
	
	public void SpawnObject()
	{	
		GameObject obj = Instantiate(Product, Spawn.transform.position, Quaternion.identity);
		obj.transform.rotation = Spawn.transform.rotation;
		obj.GetComponent<box>().LoadBox();
	}
}
