/*
 * Trigger hook that reports the kill to the player when the player's object enters this enemy's
 * trigger while the enemy is alive.
 */
using UnityEngine;


public class XonPlayerKill : MonoBehaviour
{
	protected XonEnemy enemy;

	void Awake()
	{
		enemy = gameObject.GetComponent<XonEnemy>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!enemy.dead && XonGame.player.gameObject == other.gameObject)
		{
			XonGame.player.KilledByEnemy( enemy );
		}
	}
}
