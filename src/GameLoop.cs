/*
 * Runs a simple state machine. ChangeState only queues a state; the next Update ends the current
 * state, begins the queued one, then updates it. OnGUI draws whichever state is current.
 */
using UnityEngine;

public class GameLoop : MonoBehaviour
{
	public static GameLoop Instance = null;

	public GameState StartGameState;
	public GameState DeadGameState;

	GameState _currentState;
	GameState _nextState;

	public GameLoop ()
	{
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// On resume, if distance is above zero and the game is not already paused, it gets paused.
		if (!pauseStatus && Stats.Distance > 0 && !Stats.Paused)
		{
			Stats.PauseUnpause();

		}
	}

	void Start ()
	{
 		Instance = this;
		if (StartGameState != null)
			ChangeState (StartGameState);

	}
	
	void Update ()
	{
		if (_nextState != null) {

			if (_currentState != null)
			{
				_currentState.EndGs();
			}
			
			_currentState = _nextState;
			_nextState = null;
			
			if (_currentState != null)
			{
				_currentState.BeginGs ();
			}
		} 


		if (_currentState != null)
		{
			_currentState.UpdateGs ();
		}

	}

	void OnGUI ()
	{

		if (_currentState != null)
		{
		   _currentState.DrawGs ();
		}

	}
	
	public void ChangeState (GameState state)
	{
		_nextState = state;

	}
}
