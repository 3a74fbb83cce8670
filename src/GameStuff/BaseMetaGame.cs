/*
 * Keeps one persistent BaseMetaGame across scene loads, holding a list of game modes of which one
 * may be active. Starting a mode records the scene to return to, runs the mode's hook and loads
 * its starting scene; exiting clears the active mode and loads a menu scene. Static helpers let
 * BaseGame and UI reach the active or an indexed mode without references, returning 0, null or
 * BaseGame's own values when none is available. BaseGame calls the static event functions at each
 * gameplay change, and they forward to the active mode's virtual handlers, which BaseMetaGameMode
 * subclasses override.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameStuff
{
	public class BaseMetaGame : MonoBehaviour
	{
		/// <summary>
		/// Set by the first instance to wake; later copies destroy themselves in MetaGameAwake.
		/// </summary>
		protected static BaseMetaGame _metaGame;
		public static BaseMetaGame metaGame { get { return _metaGame; } }

		[SerializeField]
		protected List<BaseMetaGameMode> gameModes;

		protected BaseMetaGameMode activeGameMode;
		public BaseMetaGameMode currentGameMode { get { return activeGameMode; } }

		public string mainMenuScene;
		/// <summary>
		/// Scene ExitGameMode returns to when useLastMenuScene is on; when it is empty,
		/// mainMenuScene is used.
		/// </summary>
		protected string lastMenuScene;
		public bool useLastMenuScene = true;

		/**		GameMode control
		*
		*/

		public int gameModeCount { get { if (gameModes != null) { return gameModes.Count;} return 0; } }

		public BaseMetaGameMode GetGameMode(int i)
		{
			// Out-of-range indices give null rather than throwing.
			if (i >= 0 && i < gameModes.Count)
			{
				return gameModes[i];
			}
			return null;
		}

		public static T GetGameModeType<T>() where T : BaseMetaGameMode
		{
			if (_metaGame != null)
			{
				return ConvertGameModeType<T>(_metaGame.currentGameMode);
			}
			return null;
		}

		/// <summary>
		/// An invalid index falls back to the current mode, which is then type-checked like the
		/// other overload.
		/// </summary>
		public static T GetGameModeType<T>(int i) where T : BaseMetaGameMode
		{
			if (_metaGame != null)
			{
				BaseMetaGameMode mode = _metaGame.GetGameMode(i);
				if (mode == null)
				{
					mode = _metaGame.currentGameMode;
				}
				return ConvertGameModeType<T>(mode);
			}
			return null;
		}

		protected static T ConvertGameModeType<T>(BaseMetaGameMode mode) where T : BaseMetaGameMode
		{
			if (mode != null)
			{
				// Accepts T itself or any subclass; any other mode type gives null.
				if (mode.GetType() == typeof(T) || mode.GetType().IsSubclassOf(typeof(T)))
				{
					return (T)mode;
				}
			}
			return null;
		}

		/**		Main functions
		*
		*/
		//called on object creation (basically at start)
		private void Awake()
		{
			MetaGameAwake();
		}

		protected void MetaGameAwake()
		{
			if (_metaGame == null)
			{
				_metaGame = this;

				// Until a mode starts, the scene that created the meta game counts as the menu to
				// return to.
				lastMenuScene = Application.loadedLevelName;

				// Keeps the object alive across LoadLevel calls, so gameModes and activeGameMode
				// persist between scenes.
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				Destroy(gameObject);
			}
		}

		//called the first time the object is "active" (enabled and in the view)
		private void Start()
		{
			MetaGameStart();
		}

		protected void MetaGameStart()
		{
			string currentLevel = Application.loadedLevelName;
			// When play begins directly in a mode's starting scene, that mode is made active;
			// lastMenuScene is then cleared so ExitGameMode goes to mainMenuScene instead of this
			// gameplay scene.
			foreach(BaseMetaGameMode mode in gameModes)
			{
				if (mode.startingModeScene == currentLevel)
				{
					StartGameMode(mode);
					lastMenuScene = string.Empty;
					break;
				}
			}
		}

		/**		Universal Game Mode Functions
		*
		*/

		public void AddGameMode(BaseMetaGameMode gameMode)
		{
			if (gameModes == null)
			{
				gameModes = new List<BaseMetaGameMode>();
			}
			gameModes.Add(gameMode);
		}

		public void StartGameMode(int i)
		{
			if (i >= 0 && i < gameModes.Count)
			{
				StartGameMode(gameModes[i]);
			}
		}

		public void StartGameMode(BaseMetaGameMode gameMode)
		{
			// Only the first mode started records the menu scene; switching modes keeps it.
			if (activeGameMode == null)
			{
				lastMenuScene = Application.loadedLevelName;
			}

			// Assigned before calling the mode so its StartGameMode sees itself as current and
			// runs, instead of routing back here.
			activeGameMode = gameMode;

			activeGameMode.StartGameMode();
		}

		public void ExitGameMode()
		{
			if (activeGameMode != null)
			{
				BaseMetaGameMode exiting = activeGameMode;
				// Cleared before calling the mode, so its ExitGameMode sees it is no longer
				// current and runs its own exit hook instead of calling back here.
				activeGameMode = null;

				exiting.ExitGameMode();
			}

			string newScene = mainMenuScene;
			if (useLastMenuScene && lastMenuScene != string.Empty)
			{
				newScene = lastMenuScene;
			}

			Application.LoadLevel(newScene);
		}


		/**		All helper functions that filter through to the currently active game mode
		*
		*/

		public static int GetMetaProgressIndex() 
		{
			// -1 is never a valid index, so these parameterless overloads read the active mode.
			return GetMetaProgressIndex(-1);
		}
		
		public static int GetMetaProgressIndex(int index) 
		{
			BaseMetaGameMode mode = GameModeByIndex(index);
			if (mode != null)
			{
				return mode.GetMetaProgressIndex();
			}
			return 0;
		}

		
		public static int GetMetaProgressHighIndex() 
		{
			return GetMetaProgressHighIndex(-1);
		}
		
		public static int GetMetaProgressHighIndex(int index) 
		{
			BaseMetaGameMode mode = GameModeByIndex(index);
			if (mode != null)
			{
				return mode.GetMetaProgressHighIndex();
			}
			return 0;
		}

		public static int GetGameScore() 
		{
			return GetGameScore(-1);
		}

		public static int GetGameScore(int index) 
		{
			BaseMetaGameMode mode = GameModeByIndex(index);
			if (mode != null)
			{
				return mode.GetGameScore();
			}
			// With no mode at all, score and time come straight from the running BaseGame, while
			// the other helpers return 0.
			if (BaseGame.baseGame!=null)
			{
				return BaseGame.baseGame.score;
			}
			return 0;
		}
		
		public static int GetHighScore() 
		{
			return GetHighScore(-1);
		}

		public static int GetHighScore(int index) 
		{
			BaseMetaGameMode mode = GameModeByIndex(index);
			if (mode != null)
			{
				return mode.GetHighScore();
			}
			return 0;
		}

		public static float GetGameTime() 
		{
			return GetGameTime(-1);
		}

		public static float GetGameTime(int index)
		{
			BaseMetaGameMode mode = GameModeByIndex(index);
			if (mode != null)
			{
				return mode.GetGameTime();
			}
			if (BaseGame.baseGame!=null)
			{
				return BaseGame.baseGame.gameTime;
			}
			return 0f;
		}

		/// <summary>
		/// Returns null without a meta game, or when the index is invalid and no mode is active;
		/// index 5 with three modes returns activeGameMode.
		/// </summary>
		public static BaseMetaGameMode GameModeByIndex(int index)
		{
			if (_metaGame != null)
			{
				//given a value outside the range: use our current mode
				if (index >= 0 && index < _metaGame.gameModes.Count)
				{
					return _metaGame.gameModes[index];
				}
				return _metaGame.activeGameMode;
			}
			return null;
		}

		public static bool GameIsInProgress()
		{
			if (_metaGame == null || _metaGame.currentGameMode == null)
			{
				return false;
			}

			return _metaGame.currentGameMode.GameIsInProgress();
		}

		/**		Event functions
		*
		*/

		public static void SetupGameplay()
		{
			// Each event function forwards only to the active mode and does nothing without a meta
			// game or active mode, so BaseGame also runs in scenes played without one.
			if (_metaGame!=null && _metaGame.activeGameMode!=null)
			{
				_metaGame.activeGameMode.SetupGameplay();
			}
		}

		public static void StartedGameplay()
		{
			if (_metaGame!=null && _metaGame.activeGameMode!=null)
			{
				_metaGame.activeGameMode.StartedGameplay();
			}
		}

		public static void VictoryGameplay()
		{
			if (_metaGame!=null && _metaGame.activeGameMode!=null)
			{
				_metaGame.activeGameMode.VictoryGameplay();
			}
		}

		public static void DefeatedGameplay()
		{
			if (_metaGame!=null && _metaGame.activeGameMode!=null)
			{
				_metaGame.activeGameMode.DefeatedGameplay();
			}
		}

		public static void RestartedGameplay()
		{
			if (_metaGame!=null && _metaGame.activeGameMode!=null)
			{
				_metaGame.activeGameMode.RestartedGameplay();
			}
		}

		public static void QuitGameplay()
		{
			if (_metaGame!=null && _metaGame.activeGameMode!=null)
			{
				_metaGame.activeGameMode.QuitGameplay();
			}
		}

		public static void NextGameplay()
		{
			if (_metaGame!=null && _metaGame.activeGameMode!=null)
			{
				_metaGame.activeGameMode.NextGameplay();
			}
		}
	}

	/// <summary>
	/// Base for a way of playing; its virtual handlers receive the gameplay events and queries
	/// forwarded by BaseMetaGame, and the defaults read BaseGame or return 0.
	/// </summary>
	public class BaseMetaGameMode : MonoBehaviour
	{
		//The scene we should start gameplay at with this game mode. IF string.empty, NO INITIAL DETECTION!
		public string startingModeScene;

		protected bool running = false;

		/// <summary>
		/// Set by subclasses when the mode has just been completed; read once through
		/// TryAnnounceGameCompletion.
		/// </summary>
		protected bool announceGameCompletion = false;
		/// <summary>
		/// One-shot: the first caller after the flag is set gets true and clears it, later callers
		/// get false.
		/// </summary>
		public bool TryAnnounceGameCompletion()
		{
			if (announceGameCompletion)
			{
				announceGameCompletion = false;
				return true;
			}
			return false;
		}

		/**		Meta Functions
		*
		*/
		public void StartGameMode()
		{
			// Needs BaseMetaGame.metaGame to exist. Starting a mode that is not current goes
			// through the meta game, which makes it current and calls back here.
			if (BaseMetaGame.metaGame.currentGameMode != this)
			{
				BaseMetaGame.metaGame.StartGameMode(this);
				return;
			}

			OnStartGameMode();
			running = true;

			// An empty startingModeScene starts the mode without loading a scene.
			if (startingModeScene != string.Empty)
			{
				Application.LoadLevel(startingModeScene);
			}
		}

		protected virtual void OnStartGameMode()
		{
			//nothing!
		}

		public void ExitGameMode()
		{
			// Exiting the current mode routes through the meta game, which also loads the menu
			// scene; the exit hook runs on the call back.
			if (BaseMetaGame.metaGame.currentGameMode == this)
			{
				BaseMetaGame.metaGame.ExitGameMode();
				return;
			}

			OnExitGameMode();
			running = false;
		}

		protected virtual void OnExitGameMode()
		{
			//nothing!
		}
	
		/**		All helper functions
		*
		*/

		public virtual int GetMetaProgressIndex()
		{
			return 0;
		}

		public virtual int GetMetaProgressHighIndex()
		{
			return 0;
		}
		
		public virtual int GetGameScore() 
		{
			if (BaseGame.baseGame!=null)
			{
				return BaseGame.baseGame.score;
			}
			return 0;
		}
		
		public virtual int GetHighScore() 
		{
			return 0;
		}

		public virtual float GetGameTime()
		{
			if (BaseGame.baseGame!=null)
			{
				return BaseGame.baseGame.gameTime;
			}
			return 0f;
		}

		public virtual bool GameIsInProgress()
		{
			if (BaseGame.baseGame == null)
			{
				return false;
			}

			// A pending restart still counts as in progress.
			if (BaseGame.baseGame.status == GameStatus.inProgress || BaseGame.baseGame.status == GameStatus.restarting)
			{
				return true;
			}

			return false;
		}

		/**		Event functions
		*
		*/

		public virtual void SetupGameplay()
		{
			
		}

		public virtual void StartedGameplay()
		{
			
		}

		public virtual void VictoryGameplay()
		{
			
		}

		public virtual void DefeatedGameplay()
		{
			
		}

		public virtual void RestartedGameplay()
		{
			
		}

		public virtual void QuitGameplay()
		{
			
		}

		public virtual void NextGameplay()
		{
			
		}
	}
}
