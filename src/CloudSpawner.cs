using UnityEngine;
using System.Collections.Generic;

public class CloudSpawner : MonoBehaviour
{
	public List<Cloud> cloudPrefabs; // it'll randomly choose from these
	public Transform spawnPoint; // where they appear
    public Transform destroyPoint; // just used for the init, seeing as that the cloud will set itself
	public float spawnHeight; // offset vertically from the center of the spawnPoint - this would be part of its coordinates
    public float minSpawnDelay;
    public float maxSpawnDelay;
    protected float spawnDelay;

    void Start()
    {
        NewSpawnDelay();
    }

    void Update()
    {
		// Counts down in real frame time; several spawns can never happen in one frame because the
		// delay resets first.
		spawnDelay -= Time.deltaTime;
		if (spawnDelay <= 0)
		{
			NewSpawnDelay();
			SpawnCloud();
		}
    }

    protected void NewSpawnDelay()
    {
        spawnDelay = Random.Range(minSpawnDelay, maxSpawnDelay);
    }

	protected void SpawnCloud()
	{
		Vector3 spawnPos = spawnPoint.position;
        float useHeight = GetRandomHeight();
		// useHeight is in 0..1, so clouds appear between spawnPoint and spawnPoint plus
		// spawnHeight.
		spawnPos.y += useHeight * spawnHeight;
        int randomPrefab = Random.Range(0, cloudPrefabs.Count);

        Cloud spawn = (Cloud)Instantiate(cloudPrefabs[randomPrefab], spawnPos, Quaternion.identity );
        spawn.destroyPoint = destroyPoint;
        // Higher clouds move faster: height 0 gives half speed, height 1 gives full speed.
        spawn.distMult = 0.5f + 0.5f * useHeight;

        // Parenting keeps world position, so the spawn point set above still holds.
        spawn.transform.parent = this.transform; // to keep the hierarchy clean
	}
    

    // less likely to be lower clouds
    protected float GetRandomHeight()
    {
        // Values under 0.5 are kept with chance 2x and otherwise rerolled, so 0.1 survives only
        // 20% of the time while 0.5 and up always do.
        float randHeight = Random.Range(0.0f, 1.0f);
        if (randHeight < 0.5f)
        {
            float useCheck = randHeight * 2.0f;
            if (Random.Range(0.0f, 1.0f) > useCheck)
                return GetRandomHeight();
        }

        return randHeight;
    }
}
