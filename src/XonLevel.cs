/*
 * Level setup that copies this level's field generator data and enemy list into the shared game
 * objects. In gold mode it doubles scoring, halves the powerup delays and spawns a powerup at
 * once.
 */
using UnityEngine;

using GameLevels;
using TiledGame;
using System.Collections.Generic;

public class XonLevel : Level {

    public GeneratorData generateData;

    public List<XonEnemy> spawnEnemies;

    public bool goldAchieved;

    public override void InitLevel()
    {
        base.InitLevel();

        if (generateData != null)
            XonGame.field.standardData = generateData;

        // An empty list leaves the spawner's existing enemy list in place.
        if (spawnEnemies.Count > 0)
            XonGame.enemySpawner.spawnEnemies = spawnEnemies;

        if (goldAchieved)
        {
            XonGame.game.goldAchieved = true;
            XonGame.game.scoreMultiplier = 2f;
            // delayMult scales every delay the spawner draws after this, including the one reset
            // by SpawnPowerup on the next line.
            XonGame.powerupSpawner.delayMult = 0.5f;
            XonGame.powerupSpawner.SpawnPowerup();
        }
        else
        {
            XonGame.game.goldAchieved = false;
        }
    }
}
