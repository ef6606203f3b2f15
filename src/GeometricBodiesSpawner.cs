/*
 * Every spawnTime seconds, starting after one interval, spawns a random body at this transform,
 * redrawing so the same body never appears twice in a row when more than one exists.
 */
using UnityEngine;

public class GeometricBodiesSpawner : MonoBehaviour
{
	public GameObject[] bodies;
	public float spawnTime = 3f;
	private int lastIndex = -1;

	// Use this for initialization
	void Start ()
	{
		InvokeRepeating ("Spawn", spawnTime, spawnTime);
	}

	void Spawn()
	{
		int randomIndex;
		do{
			randomIndex = Random.Range(0, bodies.Length);
		}while(lastIndex == randomIndex && bodies.Length > 1);
		lastIndex = randomIndex;
		Instantiate (bodies [randomIndex], transform.position, transform.rotation);
	}
}
