/*
 * Instantiates one copy of each prefab in spawnEnemies at the origin, parents it under this object
 * and records it in enemies. CreateEnemies replaces the list without destroying instances made
 * earlier.
 */
using UnityEngine;

using System.Collections.Generic;

public class XonEnemySpawner : MonoBehaviour
{
	public List<XonEnemy> spawnEnemies; // list of prefabs
	public List<XonEnemy> enemies; // list of created instances of each prefab
	
	public void CreateEnemies()
	{
		enemies = new List<XonEnemy>();
		foreach (XonEnemy enemy in spawnEnemies)
			CreateEnemy(enemy);
	}
	
	public void CreateEnemy(XonEnemy prefab)
	{
		GameObject spawnedInstance = (GameObject)Instantiate(prefab.gameObject, Vector3.zero, Quaternion.identity);
		// The component is fetched from the new instance, so the list holds clones and not the
		// prefabs.
		XonEnemy enemy = spawnedInstance.GetComponent<XonEnemy>();
		spawnedInstance.transform.parent = this.transform;
		enemies.Add(enemy);
	}
}
