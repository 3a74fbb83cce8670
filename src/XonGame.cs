/*
 * Finds the scene's game components, keeps them on one static instance, and tracks how much of the
 * field has been claimed. AssembleGame must run first, because every static accessor reads the
 * instance it stores. SetUp then hooks tile changes, generates the field and creates enemies. Each
 * tile change recomputes the share of countable spots holding the win tile, pushes it to every
 * percentage display, and calls Victory once it passes the threshold. OnVictory freezes all
 * enemies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TiledGame;
using GameStuff;

public class XonGame : BaseGame
{
	/// <summary>
	/// Set in AssembleGame; every static accessor below dereferences it, so they throw if called
	/// before that.
	/// </summary>
	protected static XonGame _game;
	
	protected TiledField _field;
	protected XonPlayer _player;
	protected XonGameLives _lives;
	protected XonRoomFiller _roomFiller;
	protected XonEnemySpawner _enemySpawner;
	protected XonMotionMaster _motionMaster;
	protected XonPercentageShow[] _percentageShower;
	protected XonLevelStarter _levelStarter;
	protected XonPowerupSpawner _powerupSpawner;
	protected MitarixPowerupEffects _powerupEffects;
	protected ScorePopupManager _scorePopups;
	
	public static XonGame game
	{
		get
		{
			return _game;
		}
	}
	public static TiledField field
	{
		get
		{
			return _game._field;
		}
	}
	public static XonPlayer player
	{
		get
		{
			return _game._player;
		}
	}
	public static XonGameLives lives
	{
		get
		{
			return _game._lives;
		}
	}
	public static XonRoomFiller roomFiller
	{
		get
		{
			return _game._roomFiller;
		}
	}
	public static XonEnemySpawner enemySpawner
	{
		get
		{
			return _game._enemySpawner;
		}
	}
	public static XonMotionMaster motionMaster
	{
		get
		{
			return _game._motionMaster;
		}
	}
	public static XonLevelStarter levelStarter
	{
		get
		{
			return _game._levelStarter;
		}
	}
	public static XonPowerupSpawner powerupSpawner
	{
		get
		{
			return _game._powerupSpawner;
		}
	}
	public static MitarixPowerupEffects powerupEffects
	{
		get
		{
			return _game._powerupEffects;
		}
	}
	public static ScorePopupManager scorePopups
	{
		get
		{
			return _game._scorePopups;
		}
	}
	
	public BaseTile winTile;
	public List<BaseTile> ignoreTiles;
	/// <summary>
	/// Uses a 0 to 100 scale; OnTileChange divides it by 100 and needs the fraction to exceed it
	/// strictly.
	/// </summary>
	public float winPercentage;
	public bool goldAchieved;
	
	public float currentPerc;

	public bool AllowEnemyMotion()
	{
		return status == GameStatus.inProgress && _player.isDead == false && paused == false;
	}
	
	protected override void AssembleGame()
	{
		base.AssembleGame();
		_game = this;
		_field = Component.FindObjectOfType<TiledField>();
		_lives = Component.FindObjectOfType<XonGameLives>();
		_player = Component.FindObjectOfType<XonPlayer>();
		_roomFiller = Component.FindObjectOfType<XonRoomFiller>();
		_enemySpawner = Component.FindObjectOfType<XonEnemySpawner>();
		_percentageShower = Component.FindObjectsOfType<XonPercentageShow>();
		_motionMaster = Component.FindObjectOfType<XonMotionMaster>();
		_levelStarter= Component.FindObjectOfType<XonLevelStarter>();
		_powerupSpawner = Component.FindObjectOfType<XonPowerupSpawner>();
		_powerupEffects = Component.FindObjectOfType<MitarixPowerupEffects>();
		_scorePopups = Component.FindObjectOfType<ScorePopupManager>();
	}
	protected override void SetUp()
	{
		if(_status == GameStatus.quitting)
		{
			return;
		}
		
		base.SetUp();
		_field.onTileChange += OnTileChange;
		// The handler is attached before generation, so tile changes raised while the field is
		// built already update the percentage.
		_field.GenerateField();
		
		_enemySpawner.CreateEnemies();
	}

	protected void OnTileChange()
	{
		// Empty spots and non-ignored tiles count toward the total, but only win tiles count
		// toward the value. Example: 100 spots with 10 ignored and 18 win tiles gives 18/90 = 0.2.
		// If every spot is ignored, the 0/0 float division gives NaN, which never passes the
		// victory test.
		float maxPossible = 0;
		float currentValue = 0;
		for(int x = 0; x < _field.width; x++)
		{
			for(int y = 0; y < field.height; y++)
			{
				TileSpot spot = _field.GetTile(x, y);
				if(spot.occupiedBy)
				{
					if(ignoreTiles.Contains(spot.occupiedBy.original) == false)
					{
						maxPossible += 1;
						if(spot.occupiedBy.original == winTile)
						{
							currentValue += 1;
						}
					}
				}
				else
				{
					maxPossible += 1;
				}
			}
		}
		currentPerc = currentValue / maxPossible;
		if(_percentageShower != null)
		{
			for(int i = 0; i < _percentageShower.Length; i++)
			{
				_percentageShower[i].ShowPercentage(currentPerc);
			}
		}
		if(currentPerc > winPercentage / 100.0f)
		{
			Victory();
		}
	}

	protected override void OnVictory()
	{
		// A duration of -1 never passes the timer check in XonMotionMaster, so enemies stay at
		// speed multiplier 0 for good.
		_motionMaster.SlowDownEnemies(-1, 0);
		base.OnVictory();
	}
}
