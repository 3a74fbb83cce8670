/*
 * Spawns one random powerup at a time. While no powerup from this spawner exists and enemies may
 * move, a delay counts down. When it runs out, a random prefab is placed on a random field spot
 * away from the edges and a new delay is drawn. delayMult scales every delay drawn.
 */
using UnityEngine;
using System.Collections.Generic;

using TiledGame;

public class XonPowerupSpawner : MonoBehaviour {

    public List<XonPowerup> spawnPowerups;

    public float delayMult = 1;

    public XonPowerupShow powerupShower;

    public float initialDelayMin;
    public float initialDelayMax;

    public float delayMin;
    public float delayMax;
    protected float currentDelay;

    protected XonPowerup lastCreated;

    void Awake()
    {
        AwakePowerupSpawner();
    }

    protected void AwakePowerupSpawner()
    {
        // The first delay uses the initial range; for example, a range of 5 to 10 with delayMult
        // 0.5 gives 2.5 to 5 seconds.
        if (currentDelay <= 0)
            currentDelay = Random.Range(initialDelayMin, initialDelayMax) * delayMult;
    }

	// Update is called once per frame
	void Update () {
        PowerupSpawnerUpdate();
	}

    protected void PowerupSpawnerUpdate()
    {
        // Once the spawned powerup's object is destroyed, Unity's null comparison treats
        // lastCreated as null, so the countdown resumes after a pickup or expiry.
        if ((lastCreated == null) && XonGame.game.AllowEnemyMotion())
        {
            currentDelay -= Time.deltaTime;

            if (currentDelay <= 0)
            {
                SpawnPowerup();
            }
        }
    }

    public void SpawnPowerup()
    {
        XonPowerup powerupPrefab = spawnPowerups[Random.Range(0, spawnPowerups.Count)];

        GameObject lastMade = (GameObject)Instantiate(powerupPrefab.gameObject, Vector3.zero, Quaternion.identity);

        lastCreated = lastMade.GetComponent<XonPowerup>();

        // The integer Random.Range excludes its maximum, so x runs from 2 to width - 4; for
        // example, width 20 gives 2 to 16, which is three tiles from the last column.
        int x = Random.Range(2, XonGame.field.width - 3);
        int y = Random.Range(2, XonGame.field.height - 3);

        TileSpot spot = XonGame.field.GetTile(x, y);

        lastMade.transform.position = new Vector3(spot.x, spot.y, 0);

        // Calls from XonLevel's gold setup also redraw the delay here.
        currentDelay = Random.Range(delayMin, delayMax) * delayMult;
    }
}
