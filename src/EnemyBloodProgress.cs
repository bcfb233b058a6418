/*
 * Displays one enemy's health bar and optional label, showing it only while the game is running.
 */
using UnityEngine;

/// <summary>
/// 血条
/// </summary>
public class EnemyBloodProgress : MonoBehaviour
{
	public bool showMessage;
	public UILabel messageLabel;
	private string message;
	public UISlider progressBar;
	private float progress;

	void Start ()
	{
		// The subscription is removed in OnDestroy, so a destroyed bar leaves no handler behind on
		// the static event.
		GameRun.GameStateChanged += OnGameStateChanged;
	}

	void OnDestroy ()
	{
		GameRun.GameStateChanged -= OnGameStateChanged;
	}

	void OnGameStateChanged (GameRun.GAMESTATE gamestate)
	{
		gameObject.SetActive (gamestate == GameRun.GAMESTATE.GameRun);
	}
	
	void Update ()
	{		
	}	

	public float Progress {
		get {
			return progress;
		}
		set {
			progress = value;
			progressBar.sliderValue = progress;
		}
	}

	public string Message {
		get {
			return message;
		}
		set {
			// Label visibility is refreshed by showMessage on every assignment, so toggling
			// showMessage takes effect on the next Update.
			if (showMessage)
				messageLabel.gameObject.SetActive (true);
			else
				messageLabel.gameObject.SetActive (false);
			message = value;
			messageLabel.text = message;    

		}
	}
}
