/*
 * Checks pooled and spawned decorations by building each scene with Load, then advancing frames
 * and reading positions, scales and counts. Prefabs are made inside Host.Prefabs() and passed to
 * the spawners. The timed checks rely on a step of 0.02 s a frame, which the cloud test's expected
 * distance states outright.
 */
using Activators;
using UnityEngine;
using Xunit;

/// <summary>Job 29: pools, spawners, particles, clouds and turning decorations.</summary>
public class PoolTests : HostTest
{
    /// <summary>
    /// Load's own frame counts toward the timings: after it and 49 more, one second has passed in
    /// DecorationsTurnAtTheirRates.
    /// </summary>
    static void Load(System.Action build)
    {
        Host.AddScene("scene", build);
        Host.LoadLevel("scene");
        Host.Frame();
    }

    [Fact]
    public void SpawnerReusesExpiredParticlesInsideItsArea()
    {
        Sprite spark = new Sprite("spark", 4, 4);
        GameObject prefab;
        using (Host.Prefabs())
        {
            prefab = new GameObject("Spark");
            prefab.AddComponent<SpriteRenderer>();
            PoolParticle2D particle = prefab.AddComponent<PoolParticle2D>();
            particle.lifeTime = 0.25f;
            particle.startVelocityMin = particle.startVelocityMax = new Vector2(0, 2);
            particle.startScaleMin = particle.startScaleMax = 1;
            particle.possibleSprites.Add(spark);
        }
        PoolSpawnerEnabler enabler = null;
        PoolSpawner spawner = null;
        Load(() =>
        {
            enabler = new GameObject("Fountain").AddComponent<PoolSpawnerEnabler>();
            GameObject emitter = new GameObject("Emitter");
            emitter.transform.position = new Vector3(5, 0, 0);
            emitter.transform.parent = enabler.transform;
            spawner = emitter.AddComponent<PoolSpawner>();
            spawner.poolPrefab = prefab;
            spawner.spawnRate = 10;
            PoolSpawnerArea_Cube area = emitter.AddComponent<PoolSpawnerArea_Cube>();
            area.minRange = new Vector3(-1, 0, 0);
            area.maxRange = new Vector3(1, 0, 0);
        });
        Host.Frames(10);
        // The spawner makes nothing until the enabler is activated.
        Assert.Equal(0, spawner.poolSize);

        // activationIndex 1 turns the fountain on, and 0, further down, turns it off.
        new Activation { activator = enabler, activationIndex = 1 }.Activate();
        Host.Frames(60);
        // About a dozen sparks, a tenth of a second apart, each living a quarter: three objects serve them all.
        Assert.Equal(3, spawner.poolSize);
        bool risen = false;
        for (int i = 0; i < spawner.poolSize; i++)
        {
            Transform t = spawner.GetObject(i).transform;
            if (!t.gameObject.activeSelf)
                continue;
            Assert.InRange(t.position.x, 4, 6);
            // Rising at 2 units a second for at most 0.25 s, a spark climbs 0.5, inside the 0.6
            // bound; x stays within the emitter's 5 plus or minus 1.
            Assert.InRange(t.position.y, 0, 0.6f);
            risen |= t.position.y > 0;
            Assert.Equal(Vector3.one, t.localScale);
            Assert.Same(spark, t.GetComponent<SpriteRenderer>().sprite);
        }
        Assert.True(risen);
        Assert.InRange(spawner.totalActiveAmount, 2, 3);

        new Activation { activator = enabler, activationIndex = 0 }.Activate();
        // 20 frames are 0.4 s, longer than a spark's 0.25 s life.
        Host.Frames(20);
        Assert.Equal(0, spawner.totalActiveAmount);
        Assert.Empty(spawner.GetComponentsInChildren<PoolParticle2D>());
    }

    [Fact]
    public void CloudsDriftFasterHigherUpAndGoPastTheDestroyPoint()
    {
        Cloud prefab;
        using (Host.Prefabs())
        {
            prefab = new GameObject("Cloud").AddComponent<Cloud>();
            prefab.minScale = prefab.maxScale = 1;
            prefab.minSpeed = prefab.maxSpeed = 4;
            Transform tail = new GameObject("Tail").transform;
            tail.parent = prefab.transform;
            tail.localPosition = new Vector3(-1, 0, 0);
            prefab.endPoint = tail;
        }
        CloudSpawner sky = null;
        Load(() =>
        {
            sky = new GameObject("Sky").AddComponent<CloudSpawner>();
            sky.cloudPrefabs.Add(prefab);
            sky.spawnPoint = new GameObject("Left").transform;
            sky.spawnPoint.position = new Vector3(-10, 0, 0);
            sky.destroyPoint = new GameObject("Right").transform;
            sky.destroyPoint.position = new Vector3(10, 0, 0);
            sky.spawnHeight = 2;
            sky.minSpawnDelay = sky.maxSpawnDelay = 1;
        });
        // With the 1 s delay the first cloud is out after Load's frame and 55 more, 1.12 s.
        Host.Frames(55);
        Cloud first = sky.GetComponentInChildren<Cloud>();
        float x = first.transform.position.x, y = first.transform.position.y;
        Assert.InRange(y, 0, 2);
        Host.Frame();
        // Full speed at the top of the band, half at the bottom.
        Assert.Equal(4 * (0.5f + 0.5f * y / 2) * 0.02f, first.transform.position.x - x, 4);

        Host.Frames(600);
        // Unity's == reports a destroyed object as null, so this checks the first cloud was
        // removed after reaching x 10. The child count range leaves room for the random heights,
        // whose speeds run from 2 to 4.
        Assert.True(first == null);
        Assert.InRange(sky.transform.childCount, 5, 11);
    }

    [Fact]
    public void DecorationsTurnAtTheirRates()
    {
        Transform rotate = null, constant = null, dog = null, monkey = null;
        Load(() =>
        {
            rotate = new GameObject("Globe").AddComponent<Rotate>().transform;
            ConstantRotate spin = new GameObject("Wheel").AddComponent<ConstantRotate>();
            spin.rotate = new Vector3(0, 0, 45);
            constant = spin.transform;
            TitleScreenDog spinner = new GameObject("Dog").AddComponent<TitleScreenDog>();
            spinner.constantRotate = -30;
            dog = spinner.transform;
            MonkeyIntroSwing swing = new GameObject("Monkey").AddComponent<MonkeyIntroSwing>();
            swing.delay = 0.5f;
            swing.intoPlaceSpeed = 100;
            monkey = swing.transform;
            monkey.eulerAngles = new Vector3(0, 0, 60);
        });
        Host.Frames(19);
        // 20 frames, 0.4 s, are still inside the 0.5 s delay, so the monkey keeps its 60 degrees.
        Assert.Equal(60, monkey.eulerAngles.z, 2);
        Host.Frames(30);
        Assert.Equal(100, rotate.eulerAngles.y, 2);
        Assert.Equal(45, constant.eulerAngles.z, 2);
        // Turning -30 degrees a second for one second gives -30, read back as 330; the wheel's 45
        // a second likewise gives 45.
        Assert.Equal(330, dog.eulerAngles.z, 2);
        Assert.Equal(0, monkey.eulerAngles.z, 2);
    }
}
