/*
 * Runs one round of play as a scene singleton: a state machine over GameStatus that tracks score
 * and elapsed time. Public calls such as StartGame, Defeat or RestartGame check the current status
 * and may be queued while paused. They then run a virtual On* hook, fire C# delegates for UI,
 * trigger Activators responses and report to BaseMetaGame so the active game mode can react.
 * Start, unpause, restart, quit and next can wait for an activation to finish and continue in its
 * callback. A restart completes in Update: RestartGame marks the game restarting, and GameUpdate
 * calls RestartFinal once RestartReady turns true.
 */
using UnityEngine;

namespace GameStuff
{
	public class BaseGame : MonoBehaviour
	{
		/// <summary>
		/// Set by AssembleGame in every instance's Awake, so the most recently awoken BaseGame is
		/// the one all static access reaches.
		/// </summary>
		protected static BaseGame _baseGame;
		public static BaseGame baseGame { get { return _baseGame; } }

		/// <summary>
		/// When true, AddScore and SubstractScore do nothing unless status is inProgress;
		/// ForceSetScore ignores it.
		/// </summary>
		public bool lockScoreToGameplay = true;

		public enum GameStateChange { none, start, pause, unpause, pauseToggle, restart, defeat, victory, quit, next }
		/// <summary>
		/// Holds at most one state change requested while paused; OnUnpause replays it and then
		/// resets it to none.
		/// </summary>
		protected GameStateChange nextState = GameStateChange.none;

		/// <summary>
		/// Applied only to additions and truncated toward zero: adding 5 at 1.5 gives (int)7.5 = 7.
		/// </summary>
		public float scoreMultiplier = 1f;

		/// <summary>
		/// When true, start, defeat, victory and restart requests made while paused are held in
		/// nextState instead of running.
		/// </summary>
		public bool pauseInhibitsStateChange = true;
		/// <summary>
		/// Decides whether a restart resets score and time and reruns SetUp; when false,
		/// RestartFinal only calls OnRestart and status stays restarting.
		/// </summary>
		public bool internalRestart = true;
		/// <summary>
		/// Read only when internalRestart is true: begins play right after the post-restart SetUp.
		/// </summary>
		public bool restartAutoStart = true;
		/// <summary>
		/// When a running game is quit, runs the defeat hook first.
		/// </summary>
		public bool defeatOnQuit = true;
		
		protected GameStatus _status;
		public GameStatus status { get { return _status; } }

		protected float _gameTime;
		public float gameTime { get { return _gameTime; } }

		protected int _score;
		public BaseIntDelegate onScoreChange;
		/// <summary>
		/// Setting routes the difference through AddScore or SubstractScore, so the gameplay lock
		/// and multiplier still apply: from 4 with multiplier 2, setting 10 adds 6*2 and leaves 16;
		/// an equal value subtracts zero.
		/// </summary>
		public int score 
		{ 
			get { return _score;}
			set
			{
				if (value > _score)
				{
					AddScore(value-_score);
				}
				else
				{
					SubstractScore(_score-value);
				}
			}
		}

		/// <summary>
		/// Written only by OnPause and OnUnpause; the paused property goes through the guarded
		/// PauseGame and UnpauseGame.
		/// </summary>
		public bool _paused = false;
		public bool paused
		{
			get { return _paused; }
			set
			{
				if (value)
				{
					PauseGame();
				}
				else
				{
					UnpauseGame();
				}
			}
		}

		public BaseDelegate onSetupDelegate;
		public BaseDelegate onPauseDelegate;
		public BaseDelegate onUnpauseDelegate;
		public BaseDelegate onVictoryDelegate;
		public BaseDelegate onDefeatDelegate;
		public BaseDelegate onHighscoreBeatDelegate;

		[System.Serializable]
		public class GameResponses
		{
			public Activators.Activation activateOnSetup;
			public Activators.Activation activateBeforeStart;
			public Activators.Activation activateAfterStart;
			public Activators.Activation activateOnPause;
			public Activators.Activation activateOnUnPause;
			public Activators.Activation activateOnVictory;
			public Activators.Activation activateOnDefeat;
			public Activators.Activation activateOnRestart;
			public Activators.Activation activateOnQuit;
			public Activators.Activation activateOnNext;
		}
		public GameResponses responses;

		/// <summary>
		/// Cleared when a restart begins and by RestartFinal; set by RestartDoneAndReady once the
		/// restart response has finished.
		/// </summary>
		protected bool restartInternalReady = false;

		/**		Main functions
		*
		*/
		protected virtual bool WaitingOnGame()		{ return false; }
		/// <summary>
		/// Default restart gate; a subclass can override it to hold the restart until its own work
		/// is done.
		/// </summary>
		protected virtual bool RestartReady()			{ return restartInternalReady; }
		protected virtual bool NextAllowed()			{ return true; }

		//called on object creation (basically at start)
		private void Awake()
		{
			AssembleGame();
		}

		//called the first time the object is "active" (enabled and in the view)
		private void Start()
		{
			SetUp();
		}

		/**		Main game control function wrappers
		*
		*/
		protected virtual void AssembleGame()
		{
			// No check for an existing instance; the latest Awake replaces the static reference.
			_baseGame = this;
			_status = GameStatus.pre;
		}

		protected virtual void SetUp()
		{
			// SetUp, StartGame, PauseGame and UnpauseGame each stop at this check once quitting
			// has begun.
			if (_status == GameStatus.quitting)
			{
				//something telling us not to start?!
				return;
			}
			
			_status = GameStatus.pre;

			// Lets the active game mode prepare before the setup response and delegates run, so
			// listeners see the prepared state.
			BaseMetaGame.SetupGameplay();

			//setup routine
			responses.activateOnSetup.Activate();

			if (onSetupDelegate != null)
			{
				onSetupDelegate();
			}
		}

		public void StartGame()
		{
			if (_status == GameStatus.quitting)
			{
				//something telling us not to start?!
				return;
			}
			// While paused, the start is queued and replayed by OnUnpause.
			if (AttemptStateChange(GameStateChange.start))
			{
				return;
			}

			// With an activator, OnStart waits for the activation's completion callback, so status
			// stays pre and score stays locked until then.
			if (responses.activateBeforeStart.activator != null)
			{
				//start routine
				responses.activateBeforeStart.Activate(OnStart);
			}
			else
			{
				OnStart(null);
			}
		}

		protected virtual void OnStart(Activators.Activator activate)
		{
			_status = GameStatus.inProgress;

			BaseMetaGame.StartedGameplay();

			//start routine
			responses.activateAfterStart.Activate();
		}

		public void PauseGame()
		{
			if (_status == GameStatus.quitting)
			{
				//something telling us not to start?!
				return;
			}

			if (_paused==false)
			{
				OnPause();
			}
		}

		protected virtual void OnPause()
		{
			// Pause takes effect at once, unlike unpause, which may wait for its activation.
			_paused = true;

			//pause routine
			responses.activateOnPause.Activate();

			if (onPauseDelegate != null)
			{
				onPauseDelegate();
			}
		}

		public void UnpauseGame()
		{
			if (_status == GameStatus.quitting)
			{
				//something telling us not to start?!
				return;
			}

			if (_paused==true)
			{
				// _paused stays true until OnUnpause runs from the activation callback, so game
				// time and queued changes wait for it.
				if (responses.activateOnUnPause.activator != null)
				{
					//start routine
					responses.activateOnUnPause.Activate(OnUnpause);
				}
				else
				{
					OnUnpause(null);
				}
			}
		}

		protected virtual void OnUnpause(Activators.Activator activate)
		{
			_paused = false;

			if (onUnpauseDelegate != null)
			{
				onUnpauseDelegate();
			}

			// _paused is already false here, so the replayed call passes AttemptStateChange and
			// runs normally.
			switch(nextState)
			{
				case GameStateChange.start: StartGame(); break;
				case GameStateChange.defeat: Defeat(); break;
				case GameStateChange.victory: Victory(); break;
				case GameStateChange.restart: RestartGame(); break;
			}
			nextState = GameStateChange.none;
		}

		public void TogglePauseGame()
		{
			if (_paused)
			{
				UnpauseGame();
			}
			else
			{
				PauseGame();
			}
		}

		/// <summary>
		/// Returns true when the caller must stop. Only the first request while paused is kept:
		/// pausing, then pressing defeat and then victory, queues defeat and drops victory.
		/// </summary>
		protected bool AttemptStateChange(GameStateChange stateChange)
		{
			if (paused && pauseInhibitsStateChange)
			{
				if (nextState == GameStateChange.none)
				{
					nextState = stateChange;
				}
				return true;
			}
			return false;
		}

		public void Defeat()
		{
			// Defeat and victory only apply to a running game, so a second call after the round
			// has ended is ignored.
			if (_status == GameStatus.inProgress)
			{
				if (AttemptStateChange(GameStateChange.defeat))
				{
					return;
				}

				// Status is set before OnDefeat so delegates and the game mode already see
				// defeated.
				_status = GameStatus.defeated;

				OnDefeat();

				//defeat response
				responses.activateOnDefeat.Activate();
			}
		}

		protected virtual void OnDefeat()
		{
			if (onDefeatDelegate != null)
			{
				onDefeatDelegate();
			}

			BaseMetaGame.DefeatedGameplay();
		}

		public void Victory()
		{
			if (_status == GameStatus.inProgress)
			{
				if (AttemptStateChange(GameStateChange.victory))
				{
					return;
				}

				_status = GameStatus.victory;

				OnVictory();

				//victory response
				responses.activateOnVictory.Activate();
			}
		}

		protected virtual void OnVictory()
		{
			// Read before the delegates and before VictoryGameplay lets the mode react, so the
			// comparison uses the high score as it stood before this win.
			bool highBeat = BaseMetaGame.GetGameScore() > BaseMetaGame.GetHighScore();

			if (onVictoryDelegate != null)
			{
				onVictoryDelegate();
			}

			if (highBeat)
			{
				if (onHighscoreBeatDelegate != null)
				{
					onHighscoreBeatDelegate();
				}
			}

			BaseMetaGame.VictoryGameplay();
		}

		public void RestartGame()
		{
			// Repeat calls while a restart is pending do nothing.
			if (_status == GameStatus.restarting)
			{
				return;
			}

			if (AttemptStateChange(GameStateChange.restart))
			{
				return;
			}

			// A running game counts as lost: OnDefeat fires the defeat delegates and
			// DefeatedGameplay, but status is not set to defeated and the defeat response is not
			// activated.
			if (_status == GameStatus.inProgress)
			{
				OnDefeat();
			}

			_status = GameStatus.restarting;

			// Cleared before the response starts; RestartDoneAndReady sets it again, and the
			// restart is finished in GameUpdate rather than inside this call, even when there is
			// no activator.
			restartInternalReady = false;

			OnPrepRestart();

			//restart response
			if (responses.activateOnRestart.activator != null)
			{
				responses.activateOnRestart.Activate(RestartDoneAndReady);
			}
			else
			{
				RestartDoneAndReady(null);
			}
		}

		protected virtual void OnPrepRestart()
		{
			// Uses ForceSetScore because status is already restarting, where AddScore and
			// SubstractScore would be locked.
			if (internalRestart)
			{
				ForceSetScore(0);
				_gameTime = 0f;
			}
		}

		protected void RestartDoneAndReady(Activators.Activator activator)
		{
			restartInternalReady = true;
		}

		/// <summary>
		/// Runs from GameUpdate once RestartReady is true; the flag is cleared first so a later
		/// frame does not finish the restart again.
		/// </summary>
		protected void RestartFinal()
		{
			restartInternalReady = false;

			OnRestart();

			if (internalRestart)
			{
				SetUp();
				if (restartAutoStart)
				{
					StartGame();
				}
			}
		}

		protected virtual void OnRestart()
		{
			BaseMetaGame.RestartedGameplay();
		}

		public void QuitGame()
		{
			if (_status == GameStatus.quitting)
			{
				//ignore, something happened?
				return;
			}

			if (_status == GameStatus.inProgress && defeatOnQuit)
			{
				OnDefeat();
			}

			// Besides the calls stopped by the quitting checks, this also blocks a later QuitGame
			// or NextGame.
			_status = GameStatus.quitting;

			OnQuit();

			//quit response
			if (responses.activateOnQuit.activator != null)
			{
				responses.activateOnQuit.Activate(QuitComplete);
			}
			else
			{
				QuitComplete(null);
			}
		}

		protected virtual void OnQuit()
		{
		}

		protected virtual void QuitComplete(Activators.Activator activator)
		{
			BaseMetaGame.QuitGameplay();
		}

		public void NextGame()
		{
			if (_status == GameStatus.quitting)
			{
				//ignore, something happened?
				return;
			}

			// Subclasses can veto moving on; the default always allows it.
			if (!NextAllowed())
			{
				return;
			}

			if (_status == GameStatus.inProgress)
			{
				OnDefeat();
			}

			// Reuses the quitting status, so the same requests are blocked afterwards.
			_status = GameStatus.quitting;

			OnNext();

			//next response
			if (responses.activateOnNext.activator != null)
			{
				responses.activateOnNext.Activate(NextComplete);
			}
			else
			{
				NextComplete(null);
			}
		}

		protected virtual void OnNext()
		{
		}

		protected virtual void NextComplete(Activators.Activator activator)
		{
			BaseMetaGame.NextGameplay();
		}

		/**		Time control, Restart control
		*
		*/
		private void Update()
		{
			GameUpdate();
		}

		protected void GameUpdate()
		{
			if (_status == GameStatus.inProgress)
			{				
				// Time runs while in progress and unpaused, or while paused if WaitingOnGame
				// reports true.
				if (!_paused || WaitingOnGame())
				{
					_gameTime += Time.deltaTime;
				}
			}
			if (_status == GameStatus.restarting)
			{
				if (RestartReady())
				{
					//We've waited, actually restart here
					RestartFinal();
				}
			}
		}

		/**		Score control
		*
		*/
		public virtual int AddScore(int add)
		{
			// Returns the amount actually applied, 0 when locked.
			if (lockScoreToGameplay && _status != GameStatus.inProgress)
			{
				return 0;
			}

			add = (int)(add * scoreMultiplier);

			_score += add;

			//score change event
			if (onScoreChange != null)
			{
				onScoreChange(add);
			}
			return add;
		}

		public virtual void SubstractScore(int sub)
		{
			if (lockScoreToGameplay && _status != GameStatus.inProgress)
			{
				return;
			}

			// Clamped so the score never goes below zero: score 3, subtract 5 gives sub 3, score 0
			// and an event of -3. The multiplier is not applied here.
			sub = Mathf.Min(sub, _score);

			_score -= sub;

			//score change event
			if (onScoreChange != null)
			{
				onScoreChange(-sub);
			}
		}

		public virtual void ForceSetScore(int set)
		{
			// Skips the lock and the multiplier; listeners get a change of 0 and must read score
			// themselves.
			_score = set;

			//score change event
			if (onScoreChange != null)
			{
				onScoreChange(0);
			}
		}
	}
}
