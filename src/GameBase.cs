/*
 * Holds the single active Mode for the current race and exposes its data through read properties,
 * most of which fall back to 0, empty or null when there is no mode or no level. A game is set up
 * by one of the Create methods, each of which replaces mode. The career, challenge, demo and
 * regular builders also raise isGameReady, while Reset installs an empty Mode and lowers it.
 * CreateNewRegularGame depends on a mode core already placed by CreateMode, because it reads
 * currentModeCore to find track info and to pick the mode subtype. The remaining methods check web
 * requests and server replies in order: transport error, empty body, known server error text, and
 * then token and bundle during a handshake.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

/// <summary>
/// Inherits the configuration lookups used here, such as tracksByName, careerDB, atlases,
/// serverSignature and bundle, from GameSettings.
/// </summary>
public class GameBase : GameSettings
{
	/// <summary>
	/// Replaced as a whole by every Create method and by Reset; nearly every property below reads
	/// through it.
	/// </summary>
	[HideInInspector]
	public Mode mode;

	private Season _currentSeason;

	private bool _isGameReady;

	/// <summary>
	/// These pass-through accessors have no null check, so they assume mode is non-null, as it is
	/// after Reset or any Create method.
	/// </summary>
	public ChallengeResult currentChallengeResult
	{
		get
		{
			return mode.challengeResult;
		}
		set
		{
			mode.challengeResult = value;
		}
	}

	public ChallengedGame currentChallengedGame
	{
		get
		{
			return mode.challengedGame;
		}
	}

	public ChallengerGame currentChallengerGame
	{
		get
		{
			return mode.challengerGame;
		}
	}

	/// <summary>
	/// Returns the runtime subtype of mode, such as Career, Demo or Rally, so callers can tell
	/// which builder made it.
	/// </summary>
	public Type currentGameMode
	{
		get
		{
			return mode.GetType();
		}
	}

	public ModeCore currentModeCore
	{
		get
		{
			return mode.modeCore;
		}
	}

	/// <summary>
	/// Returns null when there is no mode or the mode carries no level values, as after Reset; the
	/// level properties below turn that into 0 or 0f.
	/// </summary>
	public LevelValues levelValues
	{
		get
		{
			if (mode != null && mode.levelValues != null)
			{
				return mode.levelValues;
			}
			return null;
		}
	}

	public int levelLaps
	{
		get
		{
			if (this.levelValues == null)
			{
				return 0;
			}
			return this.levelValues.laps;
		}
	}

	public int levelAiCount
	{
		get
		{
			if (this.levelValues == null)
			{
				return 0;
			}
			return this.levelValues.aiCount;
		}
	}

	public float levelCountDownTimer
	{
		get
		{
			if (this.levelValues != null)
			{
				return this.levelValues.countDownTimer;
			}
			return 0f;
		}
	}

	public float bonusStageTimer
	{
		get
		{
			if (this.levelValues == null)
			{
				return 0f;
			}
			return this.levelValues.bonusStageTimer;
		}
	}

	/// <summary>
	/// Falls back to an empty array rather than null, so the mission loops below run zero times
	/// instead of failing.
	/// </summary>
	public Mission[] missions
	{
		get
		{
			if (mode != null && mode.missions != null)
			{
				return mode.missions;
			}
			return new Mission[0];
		}
	}

	public string currentSeasonId
	{
		get
		{
			if (mode != null)
			{
				return mode.seasonId;
			}
			return string.Empty;
		}
	}

	public string currentEventId
	{
		get
		{
			if (mode != null)
			{
				return mode.eventId;
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Resolved by id through GameManager on each read; the season id comes from mode.
	/// </summary>
	public Season currentSeason
	{
		get
		{
			if (mode != null)
			{
				return GameManager.Instance.SelectSeasonById(currentSeasonId);
			}
			return null;
		}
	}

	/// <summary>
	/// With no mode, both ids come back as empty strings, so the lookup receives empty ids rather
	/// than null.
	/// </summary>
	public CareerEvent currentEvent
	{
		get
		{
			return GameManager.Instance.SelectEventById(currentSeasonId, currentEventId);
		}
	}

	public Season[] seasons
	{
		get
		{
			return careerDB.m_seasons;
		}
	}

	public bool isGameReady
	{
		get
		{
			return _isGameReady;
		}
		set
		{
			_isGameReady = value;
		}
	}

	/// <summary>
	/// Keyed by levelValues.track, which the regular builder fills from the track's scene name and
	/// the demo builder from the active scene name; a name missing from tracksByName yields null.
	/// </summary>
	public Track currentTrack
	{
		get
		{
			if (levelValues != null)
			{
				if (tracksByName.ContainsKey(levelValues.track))
				{
					return tracksByName[levelValues.track];
				}
				return null;
			}
			return null;
		}
	}

	/// <summary>
	/// False unless both level values and a matching track exist.
	/// </summary>
	public bool isLoopTrack
	{
		get
		{
			Track currentTrack = this.currentTrack;
			if (levelValues != null && currentTrack != null)
			{
				return currentTrack.isLoop;
			}
			return false;
		}
	}

	public bool trackHasTunnel
	{
		get
		{
			Track currentTrack = this.currentTrack;
			if (levelValues != null && currentTrack != null)
			{
				return currentTrack.hasTunnel;
			}
			return false;
		}
	}

	/// <summary>
	/// Every Create method except the replay ones sets this to an empty string.
	/// </summary>
	public string levelScoreText
	{
		get
		{
			return mode.levelScore;
		}
	}

	public string levelTrackName
	{
		get
		{
			if (levelValues != null)
			{
				return levelValues.track;
			}
			return string.Empty;
		}
	}

	public ReplayData currentReplayData
	{
		get
		{
			return mode.replayData;
		}
		set
		{
			mode.replayData = value;
		}
	}

	public ReplayData currentChallengeReplayData
	{
		get
		{
			return mode.challengeReplayData;
		}
		set
		{
			mode.challengeReplayData = value;
		}
	}

	public void OnGameBaseAwake()
	{
	}

	/// <summary>
	/// Clears the level score so that no text from an earlier game carries over, then marks the
	/// game ready.
	/// </summary>
	public void CreateCareerGame(CareerEvent m_event)
	{
		mode = new Career(m_event);
		mode.levelScore = string.Empty;
		isGameReady = true;
		Utils.logObject(mode);
	}

	public void CreateChallengedGame(ChallengedGame m_challengeData, ReplayData m_replayData, ChallengeResult _result)
	{
		mode = new ChallengedMode(m_challengeData, m_replayData, _result);
		mode.levelScore = string.Empty;
		isGameReady = true;
	}

	public void CreateChallengerGame(ChallengerGame _challengerGame)
	{
		mode = new ChallengerMode(_challengerGame);
		mode.levelScore = string.Empty;
		isGameReady = true;
	}

	/// <summary>
	/// Delegates to the current mode, so which mode subtype is active decides how the score and
	/// replay are stored.
	/// </summary>
	public void SetChallengerScore(long _score, ReplayData _replayData)
	{
		mode.SetChallengerScore(_score, _replayData);
	}

	/// <summary>
	/// The demo gets a mode core of the Rally type.
	/// </summary>
	public void CreateDemoGame()
	{
		// The level uses the active scene name as its track, no AI cars and a countdown of 700,
		// which makes HasCountDownTimer true; laps and the bonus timer are not set here.
		LevelValues levelValues = new LevelValues();
		levelValues.track = SceneManager.GetActiveScene().name;
		levelValues.aiCount = 0;
		levelValues.countDownTimer = 700f;
		// This is the same five-mission set that the regular builder makes. Index 0 (Distance) is
		// the mission MainMission and hasTargetScore read, and only the Overtake mission gets a
		// target score, 100.
		Mission[] missions = new Mission[5];
		missions[0] = new Mission();
		missions[0].id = "regular1";
		missions[0].missionType = MissionType.Distance;
		missions[1] = new Mission();
		missions[1].id = "regular2";
		missions[1].missionType = MissionType.Survival;
		missions[2] = new Mission();
		missions[2].id = "regular3";
		missions[2].missionType = MissionType.Overtake;
		missions[2].targetScore = 100L;
		missions[3] = new Mission();
		missions[3].id = "regular4";
		missions[3].missionType = MissionType.Classic;
		missions[4] = new Mission();
		missions[4].id = "regular5";
		missions[4].missionType = MissionType.TimeTrial;
		mode = new Demo(levelValues, missions);
		mode.modeCore = new ModeCore();
		mode.modeCore.modeType = typeof(Rally);
		isGameReady = true;
	}

	/// <summary>
	/// Unlike the other builders, neither replay overload touches levelScore or isGameReady, so
	/// readiness stays as it was.
	/// </summary>
	public void CreateReplayGame(ReplayData _repData)
	{
		mode = new Replay(_repData);
	}

	public void CreateReplayGame(ChallengerGame m_challengerGame, ReplayData _repData)
	{
		mode = new Replay(m_challengerGame, _repData);
	}

	/// <summary>
	/// Requires currentModeCore to be set first, as CreateMode does. If the core has no track info
	/// for this track, the method returns before changing mode or readiness.
	/// </summary>
	public void CreateNewRegularGame(Track m_track)
	{
		ModeTrackInfo modeTrackInfo = currentModeCore.FindTrackInfo(m_track);
		if (modeTrackInfo == null)
		{
			return;
		}
		// Laps, start time and bonus timer come from the core's per-track info, so the same track
		// can differ between mode cores.
		LevelValues levelValues = new LevelValues();
		levelValues.track = m_track.sceneName;
		levelValues.laps = modeTrackInfo.laps;
		levelValues.countDownTimer = modeTrackInfo.startTime;
		levelValues.bonusStageTimer = modeTrackInfo.bonusStageTimer;
		Mission[] missions = new Mission[5];
		missions[0] = new Mission();
		missions[0].id = "regular1";
		missions[0].missionType = MissionType.Distance;
		missions[1] = new Mission();
		missions[1].id = "regular2";
		missions[1].missionType = MissionType.Survival;
		missions[2] = new Mission();
		missions[2].id = "regular3";
		missions[2].missionType = MissionType.Overtake;
		missions[2].targetScore = 100L;
		missions[3] = new Mission();
		missions[3].id = "regular4";
		missions[3].missionType = MissionType.Classic;
		missions[4] = new Mission();
		missions[4].id = "regular5";
		missions[4].missionType = MissionType.TimeTrial;
		// The subtype is picked by comparing the core's mode type with Offroad, Asphalt and Rally,
		// in that order; a type matching none of them creates no new mode.
		if (currentModeCore.modeType.Type.Equals(typeof(Offroad)))
		{
			mode = new Offroad(levelValues, missions, currentModeCore);
		}
		else if (currentModeCore.modeType.Type.Equals(typeof(Asphalt)))
		{
			mode = new Asphalt(levelValues, missions, currentModeCore);
		}
		else if (currentModeCore.modeType.Type.Equals(typeof(Rally)))
		{
			mode = new Rally(levelValues, missions, currentModeCore);
		}
		isGameReady = true;
		// The vehicle lookup and new-game report are wrapped so that a failure there does not
		// escape after the game has already been created.
		try
		{
			UserVehicle userCurrentVehicle = GameManager.Instance.GetUserCurrentVehicle();
			FirebaseManager.Instance.NewGameStarted(currentModeCore.modeType.Type.ToString(), m_track.trackName, userCurrentVehicle.vehicleId, userCurrentVehicle.currentLevel);
		}
		catch
		{
		}
	}

	public void CreateMode(ModeCore _modeCore)
	{
		mode = new Mode(_modeCore);
	}

	/// <summary>
	/// Installs an empty Mode instead of null, so the unguarded pass-through properties still have
	/// an object to read. With levelValues null, the level properties return 0 and currentTrack
	/// returns null.
	/// </summary>
	public void Reset()
	{
		mode = new Mode();
		mode.modeCore = null;
		mode.levelValues = null;
		isGameReady = false;
	}

	/// <summary>
	/// Expects at least one mission, as the regular and demo builders provide five.
	/// </summary>
	public Mission MainMission()
	{
		return missions[0];
	}

	public bool HasOvertakeMission()
	{
		for (int i = 0; i < missions.Length; i++)
		{
			if (missions[i] != null && missions[i].missionType.Equals(MissionType.Overtake))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True only for a positive countdown; 0f comes back when there are no level values.
	/// </summary>
	public bool HasCountDownTimer()
	{
		return levelCountDownTimer > 0f;
	}

	public bool hasTargetScore
	{
		get
		{
			return missions[0].targetScore > 0;
		}
	}

	public bool HasSurvivalMission()
	{
		for (int i = 0; i < missions.Length; i++)
		{
			if (missions[i] != null && missions[i].missionType.Equals(MissionType.Survival))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first atlas, in array order, whose sprite list contains the name; returns null
	/// when none does or when there are no atlases.
	/// </summary>
	public UIAtlas FindAtlasOfSprite(string spritename)
	{
		if (atlases == null || atlases.Length == 0)
		{
			return null;
		}
		foreach (UIAtlas atlas in atlases)
		{
			if (atlas.GetListOfSprites().Contains(spritename))
			{
				return atlas;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns true when the request should be treated as failed, with checks in this order:
	/// transport error (with an optional no-connection message), empty body, then, if
	/// includeServerError, the body against known server error texts. Only a non-empty body that
	/// passes all of these returns false.
	/// </summary>
	public bool CheckWWError(UnityWebRequest www, Custom.DebugType _debugType = Custom.DebugType.None, bool showMsg = true, bool includeServerError = true)
	{
		if (www.isError)
		{
			if (showMsg && TopMsgUI.Instance != null)
			{
				TopMsgUI.Instance.Message(TopMsgType.Error, "no_connection_title", "no_connection_msg", string.Empty, true);
			}
			Custom.DebugLog("SUNUCUYA ERISIM YOK: " + www.error, _debugType);
			return true;
		}
		if (string.IsNullOrEmpty(www.downloadHandler.text))
		{
			Custom.DebugLog("SUNUCUDAN BOS CEVAP GELDI!!!", _debugType);
			return true;
		}
		if (includeServerError)
		{
			return CheckServerError(www.downloadHandler.text, _debugType, showMsg);
		}
		return false;
	}

	/// <summary>
	/// Only texts found in Strings.serverErrors count. A listed text with no message from
	/// GetServerErrorMsg is still reported as an error but shows no popup. showErrMsg defaults to
	/// false here, while CheckWWError passes its own showMsg, which defaults to true.
	/// </summary>
	public bool CheckServerError(string text, Custom.DebugType _debugType, bool showErrMsg = false)
	{
		if (Strings.serverErrors.Contains(text))
		{
			string serverErrorMsg = Strings.GetServerErrorMsg(text);
			if (showErrMsg && !string.IsNullOrEmpty(serverErrorMsg) && TopMsgUI.Instance != null)
			{
				TopMsgUI.Instance.Message(TopMsgType.Error, "error_title", serverErrorMsg, string.Empty, true);
			}
			Custom.DebugLog(text, _debugType);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Parses the JSON body and copies the data dictionary and token string if present; values of
	/// the wrong type become null. If the body does not decode to a dictionary, the lookup on the
	/// null result throws and is caught, so the method returns null instead of a response.
	/// </summary>
	public ServerResponse GetServerResponseObj(string text)
	{
		try
		{
			Dictionary<string, object> obj = Json.decode(text) as Dictionary<string, object>;
			ServerResponse serverResponse = new ServerResponse();
			object data = null;
			if (obj.TryGetValue("data", out data))
			{
				serverResponse.data = data as Dictionary<string, object>;
			}
			object token = null;
			if (obj.TryGetValue("token", out token))
			{
				serverResponse.token = token as string;
			}
			return serverResponse;
		}
		catch (Exception ex)
		{
			Custom.DebugLog("SUNUCU CEVABINI ALIRKEN HATA OLUŞTU: " + ex, Custom.DebugType.None);
			return null;
		}
	}

	/// <summary>
	/// Succeeds only if the token checks against serverSignature and the data's bundle string
	/// equals bundle. OnGameSettingsAwake sets bundle to Application.identifier, so that method
	/// must run first. A missing bundle key fails the handshake just as a mismatched one does.
	/// </summary>
	public bool CheckServerHandshake(ref ServerResponse _serverResponse, Custom.DebugType _debugType = Custom.DebugType.None)
	{
		if (!_serverResponse.CheckToken(serverSignature))
		{
			Custom.DebugLog("HATALI TOKEN GELDİ", _debugType);
			return false;
		}
		Dictionary<string, object> data = _serverResponse.data;
		object value = null;
		if (data.TryGetValue("bundle", out value))
		{
			string text = value as string;
			if (text != bundle)
			{
				Custom.DebugLog("BUNDLE HATALI", _debugType);
				return false;
			}
		}
		else
		{
			Custom.DebugLog("BUNDLE BOŞ", _debugType);
			return false;
		}
		return true;
	}

	public void SetDemoMode()
	{
	}
}
