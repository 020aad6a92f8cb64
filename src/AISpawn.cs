/*
 * Starting one second after Start and repeating every ten seconds, places eight enemies at random
 * descendants of Spawnpoint, but only while ThirdPerson.EnemySpawn is true.
 */
using UnityEngine; 
using System.Collections.Generic;

public class AISpawn : MonoBehaviour 
{
	//Spawns AI
	public Transform Spawnpoint;
	public List<Transform> SpawnGroup;

	public GameObject[] Enemy;

	void Start()
	{ 
		GetPath();
InvokeRepeating("Spawn",1,10);
	}

	void GetPath()
	{
		Transform[] SpawnpointTransform =  Spawnpoint.GetComponentsInChildren<Transform>();
		SpawnGroup = new List<Transform>();

		foreach(Transform spawn_Element in SpawnpointTransform)
		{
			if(spawn_Element != Spawnpoint.transform)
			{
				SpawnGroup.Add(spawn_Element);
			}
		}
	}

	public void Spawn()
	{
		if(ThirdPerson.EnemySpawn)
		{
			for(int i = 0; i < 8; i++)
			{
				int spawnIndex = Random.Range( 0, SpawnGroup.Count);
				// The prefab and the spawn point are picked separately for each of the eight, so
				// several enemies can land on the same point.
				Instantiate(Enemy[Random.Range(0,Enemy.Length)], SpawnGroup[spawnIndex].position, Quaternion.identity);
			}
		}
	}

	void Update()
	{
	} 
}
