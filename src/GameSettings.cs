/*
 * A MonoBehaviour that owns one serialized AllSettings and exposes its databases, tuning values
 * and default options as read-only properties, each resolved through allSettings on every read
 * with no caching. OnGameSettingsAwake prepares the state the rest depends on: it initializes each
 * database that is present, logs any that is missing, records the app identifier in bundle and
 * builds moneyPerMission from the missionMoney list. GameBase inherits from this class, so these
 * properties and bundle feed its track lookup and server handshake. Lookups for vehicles and
 * leaderboard ids sit on top of the same databases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameSettings : MonoBehaviour
{
	/// <summary>
	/// Empty until OnGameSettingsAwake stores Application.identifier; the server handshake compares
	/// replies against it.
	/// </summary>
	[HideInInspector]
	public string bundle;

	[HideInInspector]
	public Resolutions resolution;

	[SerializeField]
	public AllSettings allSettings;

	public readonly List<string> loginScenes = new List<string>
	{
		"Intro",
		"Menu"
	};

	private const string googleLink = "https://google.com";

	/// <summary>
	/// Each database accessor reads allSettings.assets on every call; a database left unassigned
	/// reads as null, which OnGameSettingsAwake checks for.
	/// </summary>
	public TrackDB trackDB
	{
		get
		{
			return allSettings.assets.trackDB;
		}
	}

	public VehicleDB vehicleDB
	{
		get
		{
			return allSettings.assets.vehicleDB;
		}
	}

	public LeaderboardsDB leaderboardsDB
	{
		get
		{
			return allSettings.assets.leaderboardsDB;
		}
	}

	public CareerDB careerDB
	{
		get
		{
			return allSettings.assets.careerDB;
		}
	}

	public ModeDB modeDB
	{
		get
		{
			return allSettings.assets.modeDB;
		}
	}

	public AchievementsDB achievementsDB
	{
		get
		{
			return allSettings.assets.achievementsDB;
		}
	}

	public UIAtlas[] atlases
	{
		get
		{
			return allSettings.assets.atlases;
		}
	}

	/// <summary>
	/// Read through trackDB, so it needs a track database assigned; GameBase.currentTrack looks
	/// tracks up here by scene name.
	/// </summary>
	public Dictionary<string, Track> tracksByName
	{
		get
		{
			return trackDB.tracksByName;
		}
	}

	public Track[] tracks
	{
		get
		{
			return trackDB.tracks;
		}
	}

	public ModeCore[] modes
	{
		get
		{
			return modeDB.modes.ToArray();
		}
	}

	public VehicleAIObj[] aiVehicles
	{
		get
		{
			return vehicleDB.aiVehicles;
		}
	}

	public VehicleAIObj[] overtakeAiVehicles
	{
		get
		{
			return vehicleDB.overtakeAiVehicles;
		}
	}

	public List<Leaderboard> leaderboards
	{
		get
		{
			return leaderboardsDB.leaderboards;
		}
	}

	public UserOptions defaultOptions
	{
		get
		{
			return allSettings.options;
		}
	}

	/// <summary>
	/// This and the GameSetter-backed values below pass straight through; the interval and
	/// signature properties return GameSetter's readonly initializer values.
	/// </summary>
	public bool _debug
	{
		get
		{
			return allSettings.gameSettings._debug;
		}
	}

	public int challengerGamesLimit
	{
		get
		{
			return allSettings.gameSettings.challengerGamesLimit;
		}
	}

	public int servicesSyncTime
	{
		get
		{
			return allSettings.gameSettings.servicesSyncTime;
		}
	}

	public int friendSyncTime
	{
		get
		{
			return allSettings.gameSettings.friendSyncTime;
		}
	}

	public int inviteFriendTime
	{
		get
		{
			return allSettings.gameSettings.inviteFriendTime;
		}
	}

	public int serverSyncTime
	{
		get
		{
			return allSettings.gameSettings.serverSyncTime;
		}
	}

	public int checkChallengeServerTime
	{
		get
		{
			return allSettings.gameSettings.checkChallengeServerTime;
		}
	}

	public int houseAdCheckTime
	{
		get
		{
			return allSettings.gameSettings.houseAdCheckTime;
		}
	}

	public string serverSignature
	{
		get
		{
			return allSettings.gameSettings.serverSignature;
		}
	}

	public string purchaseVerifyServerSignature
	{
		get
		{
			return allSettings.gameSettings.purchaseVerifyServerSignature;
		}
	}

	public string appVersion
	{
		get
		{
			return allSettings.gameSettings.appVersion;
		}
	}

	public int serverId
	{
		get
		{
			return allSettings.gameSettings.serverId;
		}
	}

	public string analyticsProfileId
	{
		get
		{
			return allSettings.gameSettings.analyticsProfileId;
		}
	}

	public string analyticsAppName
	{
		get
		{
			return allSettings.gameSettings.analyticsAppName;
		}
	}

	public int defaultMoney
	{
		get
		{
			return allSettings.gameSettings.defaultMoney;
		}
	}

	public int defaultGold
	{
		get
		{
			return allSettings.gameSettings.defaultGold;
		}
	}

	public string defaultVehicle
	{
		get
		{
			return allSettings.gameSettings.defaultVehicle;
		}
	}

	/// <summary>
	/// The default* properties read the serialized UserOptions, while the min and max bounds come
	/// from GameSetter.
	/// </summary>
	public float defaultTiltSens
	{
		get
		{
			return defaultOptions.tiltSens;
		}
	}

	public string defaultLanguage
	{
		get
		{
			return defaultOptions.language;
		}
	}

	public float minTiltSens
	{
		get
		{
			return allSettings.gameSettings.minTiltSens;
		}
	}

	public float maxTiltSens
	{
		get
		{
			return allSettings.gameSettings.maxTiltSens;
		}
	}

	public float defaultSteeringSens
	{
		get
		{
			return defaultOptions.steeringSens;
		}
	}

	public float minSteeringSens
	{
		get
		{
			return allSettings.gameSettings.minSteeringSens;
		}
	}

	public float maxSteeringSens
	{
		get
		{
			return allSettings.gameSettings.maxSteeringSens;
		}
	}

	public float defaultVolume
	{
		get
		{
			return defaultOptions.volume;
		}
	}

	public Control defaultControl
	{
		get
		{
			return defaultOptions.ctrl;
		}
	}

	public int defaultCamera
	{
		get
		{
			return defaultOptions.currentCamInd;
		}
	}

	public int moneyPerPerfect
	{
		get
		{
			return allSettings.gameSettings.moneyPerPerfect;
		}
	}

	public int moneyPerExcellent
	{
		get
		{
			return allSettings.gameSettings.moneyPerExcellent;
		}
	}

	public int moneyPerOutstanding
	{
		get
		{
			return allSettings.gameSettings.moneyPerOutstanding;
		}
	}

	public int trialMoneyPerLap
	{
		get
		{
			return allSettings.gameSettings.trialMoneyPerLap;
		}
	}

	public int moneyPerOvertake
	{
		get
		{
			return allSettings.gameSettings.moneyPerOvertake;
		}
	}

	/// <summary>
	/// Holds content only after OnGameSettingsAwake has built it.
	/// </summary>
	public Dictionary<MissionType, int> moneyPerMission
	{
		get
		{
			return allSettings.gameSettings.moneyPerMission;
		}
	}

	public int ptsForFirstPosition
	{
		get
		{
			return allSettings.gameSettings.ptsForFirstPosition;
		}
	}

	/// <summary>
	/// Private, and used only to build moneyPerMission.
	/// </summary>
	private MissionMoney[] missionMoney
	{
		get
		{
			return allSettings.gameSettings.missionMoney;
		}
	}

	public int mainMissionBonusMoney
	{
		get
		{
			return allSettings.gameSettings.mainMissionBonusMoney;
		}
	}

	public float moneyPerDrift
	{
		get
		{
			return allSettings.gameSettings.moneyPerDrift;
		}
	}

	public float moneyPerTime
	{
		get
		{
			return allSettings.gameSettings.moneyPerTime;
		}
	}

	public float moneyPerMeter
	{
		get
		{
			return allSettings.gameSettings.moneyPerMeter;
		}
	}

	public int perfectLimit
	{
		get
		{
			return allSettings.gameSettings.perfectLimit;
		}
	}

	public int excellentLimit
	{
		get
		{
			return allSettings.gameSettings.excellentLimit;
		}
	}

	public int outstandingLimit
	{
		get
		{
			return allSettings.gameSettings.outstandingLimit;
		}
	}

	public int inviteFriendCount
	{
		get
		{
			return allSettings.gameSettings.inviteFriendCount;
		}
	}

	public int inviteFriendMoney
	{
		get
		{
			return allSettings.gameSettings.inviteFriendMoney;
		}
	}

	public MissionType[] challengeModes
	{
		get
		{
			return allSettings.gameSettings.challengeModes;
		}
	}

	public PriceType tryAgainPriceType
	{
		get
		{
			return allSettings.gameSettings.tryAgainPriceType;
		}
	}

	public int tryAgainPrice
	{
		get
		{
			return allSettings.gameSettings.tryAgainPrice;
		}
	}

	public int waypointTimePrice
	{
		get
		{
			return allSettings.gameSettings.waypointTimePrice;
		}
	}

	public float overtakeMinPts
	{
		get
		{
			return allSettings.gameSettings.overtakeMinPts;
		}
	}

	public float overtakeIncPts
	{
		get
		{
			return allSettings.gameSettings.overtakeIncPts;
		}
	}

	public float ptsPerExtendedTime
	{
		get
		{
			return allSettings.gameSettings.ptsPerExtendedTime;
		}
	}

	public float ptsPerDrift
	{
		get
		{
			return allSettings.gameSettings.ptsPerDrift;
		}
	}

	public float moneyPerPts
	{
		get
		{
			return allSettings.gameSettings.moneyPerPts;
		}
	}

	public float ptsPerRoundFinished
	{
		get
		{
			return allSettings.gameSettings.ptsPerRoundFinished;
		}
	}

	public float ptsPerBonusObj
	{
		get
		{
			return allSettings.gameSettings.ptsPerBonusObj;
		}
	}

	public float ptsPerMissedBonus
	{
		get
		{
			return allSettings.gameSettings.ptsPerMissedBonus;
		}
	}

	public int coinsPerInvite
	{
		get
		{
			return allSettings.gameSettings.coinsPerInvite;
		}
	}

	public int rateMoney
	{
		get
		{
			return allSettings.gameSettings.rateMoney;
		}
	}

	private IEnumerator ConnectToGoogle()
	{
		WWW www = new WWW(googleLink);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			yield return true;
		}
		else
		{
			yield return false;
		}
	}

	/// <summary>
	/// Must run before any code that uses the databases, bundle or moneyPerMission. Each missing
	/// database is logged and skipped, so the remaining ones still initialize.
	/// </summary>
	public void OnGameSettingsAwake()
	{
		if (trackDB != null)
		{
			trackDB.Init();
		}
		else
		{
			Debug.LogError("trackDB BULUNAMADI");
		}
		if (vehicleDB != null)
		{
			vehicleDB.Init();
		}
		else
		{
			Debug.LogError("vehicleDB BULUNAMADI");
		}
		if (careerDB != null)
		{
			careerDB.Init();
		}
		else
		{
			Debug.LogError("careerDB BULUNAMADI");
		}
		if (modeDB != null)
		{
			modeDB.Init();
		}
		else
		{
			Debug.LogError("modeDB BULUNAMADI");
		}
		if (achievementsDB != null)
		{
			achievementsDB.Init();
		}
		else
		{
			Debug.LogError("achievementsDB BULUNAMADI");
		}
		if (leaderboardsDB != null)
		{
			leaderboardsDB.Init();
		}
		else
		{
			Debug.LogError("leaderboardsDB BULUNAMADI");
		}
		// Stored for CheckServerHandshake, which rejects replies whose bundle differs from this
		// identifier.
		bundle = Application.identifier;
		// A fresh dictionary on each call means running this again does not re-add old keys, but a
		// repeated MissionType within missionMoney makes Add throw. For example, the entries
		// {Distance, 200} and {Survival, 300} give two keys.
		allSettings.gameSettings.moneyPerMission = new Dictionary<MissionType, int>();
		for (int i = 0; i < missionMoney.Length; i++)
		{
			allSettings.gameSettings.moneyPerMission.Add(missionMoney[i].type, missionMoney[i].money);
		}
	}

	/// <summary>
	/// Calls Prepare before returning vehicleList; without a database it returns a new empty list
	/// instead of null.
	/// </summary>
	public List<Vehicle> GetVehicles()
	{
		if (vehicleDB == null)
		{
			return new List<Vehicle>();
		}
		vehicleDB.Prepare();
		return vehicleDB.vehicleList;
	}

	/// <summary>
	/// Returns the id of the first leaderboard, in list order, that matches both score type and
	/// scene name, or null when none matches.
	/// </summary>
	public string GetLeaderboardId(ScoreType _scoreType, string _sceneName)
	{
		foreach (Leaderboard leaderboard in leaderboards)
		{
			if (leaderboard.scoreType.Equals(_scoreType) && leaderboard.sceneName.Equals(_sceneName))
			{
				return leaderboard.leaderboardId;
			}
		}
		return null;
	}
}
