using System;
using UnityEngine;

/// <summary>
/// A round's states: Intro while the start countdown runs, Started while driving, then Finished
/// when the laps were driven, or LOST when the round ended before that.
/// </summary>
public enum LevelState
{
	Intro,
	Started,
	Finished,
	LOST,
}

/// <summary>
/// What the round ended with.
/// </summary>
[Serializable]
public class LevelResults
{
	public float positionScore;
} // end public class

/// <summary>
/// Runs the race round: starts it after the countdown, ends it when the player has driven the
/// laps, lets a lost round be continued, and keeps the results. The race camera is told of each
/// step, and an ended round is added to the player's statistics.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public static LevelManager Instance;

	public LevelState levelState = LevelState.Intro;
	public LevelResults results = new LevelResults();
	// Set once the free (rewarded video) continue is gone: the next continue is paid.
	public bool isContinuePayable;

	[SerializeField] private VehicleCamera vehicleCamera;
	[SerializeField] private CameraSettings cameraSettings;
	// Shown when the round ends, once the results are kept.
	[SerializeField] private GameObject resultsPanel;

	private float countDown;
	// A round is counted once, however often a lost round is ended again.
	private bool roundEnded;

	public bool isPlayingState
	{
		get { return levelState == LevelState.Started; }
	}

	// Drifts count only while playing.
	public bool isDrifting
	{
		get { return isPlayingState && CachedComponents.Instance.vehicleController.isDrifting; }
	}

	private bool lapsDriven
	{
		get
		{
			int laps = GameManager.Instance.levelLaps;
			return laps > 0 && CachedComponents.Instance.playerTrackingInfo.progress >= CachedComponents.Instance.trackLength * laps;
		}
	}

	void Awake ()
	{
		Instance = this;
	} // end private void

	void Start ()
	{
		countDown = GameManager.Instance.levelCountDownTimer;
		vehicleCamera.DoCameraSettings (cameraSettings);
		vehicleCamera.RoundInit ();
	} // end private void

	void Update ()
	{
		if (levelState == LevelState.Intro)
		{
			countDown -= Time.deltaTime;
			if (countDown <= 0f)
			{
				levelState = LevelState.Started;
				vehicleCamera.RoundReady ();
			} // end if
		} // end if
		else if (isPlayingState && lapsDriven)
			GameFinished ();
	} // end private void

	/// <summary>
	/// Ends the round and keeps the player's position. A round with laps to drive that ends before
	/// they are driven is lost, and is over once it is finished again instead of continued.
	/// </summary>
	public void GameFinished ()
	{
		if (levelState == LevelState.LOST)
		{
			EndRound ();
			return;
		} // end if
		if (!isPlayingState)
			return;
		results.positionScore = CachedComponents.Instance.playerTrackingInfo.GetPosScore ();
		levelState = GameManager.Instance.levelLaps > 0 && !lapsDriven ? LevelState.LOST : LevelState.Finished;
		if (levelState == LevelState.Finished)
			EndRound ();
	} // end public void

	/// <summary>
	/// Counts the round for the mode type: a cup for a finished 1st place, the best distance and
	/// the overtakes; then saves the statistics, turns the camera to the finish view and shows the
	/// results.
	/// </summary>
	void EndRound ()
	{
		if (roundEnded)
			return;
		roundEnded = true;
		PlayerStatistics statics = GameManager.Instance.statics;
		ModeStatistics stats = statics.GetModeStatistics (GameManager.Instance.currentGameMode);
		TrackingInfo player = CachedComponents.Instance.playerTrackingInfo;
		statics.totalPlayed++;
		if (levelState == LevelState.Finished && results.positionScore == 1f)
			stats.totalCups++;
		stats.bestDistance = Math.Max (stats.bestDistance, player.progress);
		stats.totalOvertake += player.overtakes;
		ES2.Save (statics, Db.playerStatistics);
		vehicleCamera.RoundFinished ();
		resultsPanel.SetActive (true);
	} // end private void

	/// <summary>
	/// A lost round goes on where it stopped.
	/// </summary>
	public void ContinueGame ()
	{
		if (levelState == LevelState.LOST)
			levelState = LevelState.Started;
	} // end public void

	public void SwitchContinueToPayable ()
	{
		isContinuePayable = true;
	} // end public void
} // end public class
