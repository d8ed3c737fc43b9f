/*
 * Defines the serializable containers that hold the game's configuration. AllSettings groups the
 * tunable GameSetter values, the default user options and the AssetsDB of databases and atlases.
 * GameSettings holds one AllSettings and reads every setting through it, and its awake step turns
 * the missionMoney list into the moneyPerMission dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]

public class AllSettings
{
	public GameSetter gameSettings;

	public UserOptions options;

	public AssetsDB assets = new AssetsDB();
}

/// <summary>
/// One entry of the per-mission reward list. Each type may appear only once, because GameSettings
/// adds the entries to a dictionary keyed by type.
/// </summary>
[Serializable]

public class MissionMoney
{
	public MissionType type;

	public int money;
}

[Serializable]

public class AssetsDB
{
	public CareerDB careerDB;

	public VehicleDB vehicleDB;

	public LeaderboardsDB leaderboardsDB;

	public TrackDB trackDB;

	public ModeDB modeDB;

	public AchievementsDB achievementsDB;

	/// <summary>
	/// Starts as three empty slots to be filled in the inspector; FindAtlasOfSprite walks them in
	/// order.
	/// </summary>
	public UIAtlas[] atlases = new UIAtlas[3];
}

[Serializable]

public class GameSetter
{
	/// <summary>
	/// Unity does not serialize readonly fields, so these signatures and the readonly intervals
	/// below keep their initializer values whatever the inspector data holds.
	/// </summary>
	public readonly string serverSignature = "SERVER_SIGNATURE_PLACEHOLDER";

	public readonly string purchaseVerifyServerSignature = "PURCHASE_VERIFY_SIGNATURE_PLACEHOLDER";

	public bool _debug;

	public string appVersion;

	[Tooltip("Skorların senkronizasyon aralığı (sn)")]

	public readonly int servicesSyncTime = 2592000;

	public readonly int checkChallengeServerTime = 60;

	public readonly int friendSyncTime = 1296000;

	public readonly int houseAdCheckTime = 3600;

	public readonly int inviteFriendTime = 2592000;

	public readonly int serverSyncTime = 60;

	public int challengerGamesLimit = 10;

	[Tooltip("Sunucudaki veritabanı id.")]
	public int serverId = 7;

	public string analyticsProfileId = "ANALYTICS_PROFILE_ID_PLACEHOLDER";

	public string analyticsAppName = "Rally Racer Unlocked";

	public int defaultMoney = 36000;

	public int defaultGold;

	public string defaultVehicle = "SubaruXV";

	/// <summary>
	/// The tilt sensitivity range is 3 to 8 and the steering range is 0.4 to 3; all four bounds are
	/// readonly and therefore fixed.
	/// </summary>
	public readonly float minTiltSens = 3f;

	public readonly float maxTiltSens = 8f;

	public readonly float minSteeringSens = 0.4f;

	public readonly float maxSteeringSens = 3f;

	public int inviteFriendCount = 5;

	public int inviteFriendMoney = 1000;

	public float overtakeMinPts = 100f;

	public float overtakeIncPts = 50f;

	public float ptsPerDrift = 1f;

	public float ptsPerExtendedTime = 5f;

	public float ptsPerRoundFinished = 1000f;

	public float ptsPerBonusObj = 10f;

	/// <summary>
	/// The only negative points value among these settings.
	/// </summary>
	public float ptsPerMissedBonus = -0.2f;

	public int ptsForFirstPosition;

	public float moneyPerPts = 0.5f;

	[Tooltip("Her bir perfect\'ten kazanacağı para")]
	public int moneyPerPerfect = 100;

	public int moneyPerExcellent = 250;

	public int moneyPerOutstanding = 400;

	[Tooltip("Hit başına kazanılan para (kazanç = toplam hit * moneyPerHit)")]
	public float moneyPerDrift = 0.1f;

	public float moneyPerTime = 10f;

	public float moneyPerMeter = 0.4f;

	public MissionMoney[] missionMoney;

	/// <summary>
	/// Unity does not serialize Dictionary fields, so this is empty after loading and is rebuilt
	/// from missionMoney when GameSettings awakes.
	/// </summary>
	public Dictionary<MissionType, int> moneyPerMission = new Dictionary<MissionType, int>();

	public int mainMissionBonusMoney = 100;

	[Tooltip("Geçtiği araba başına kazanacağı para (kazanç = toplam geçilen araba * moneyPerOvertake")]
	public int moneyPerOvertake = 250;

	[Header("_Time Trial Modu_")]
	[Tooltip("Tur başına kazanacağı para")]
	public int trialMoneyPerLap = 1000;

	[Tooltip("Time trial\'da yaptığı yüksek skor için kazanacağı para")]
	public int trialHiScoreMoney = 1500;

	[Tooltip("Revive fiyatı.")]
	public int revivePrice = 6000;

	[Tooltip("Survival\'da Revive olduktan sonra verilecek ek süre.")]
	public float survivalReviveTime = 40f;

	[Tooltip("Arena\'da Revive olduktan sonra verilecek ek süre.")]
	public float arenaReviveTime = 15f;

	/// <summary>
	/// The thresholds ascend as set (100, 200, 300), matching the perfect, excellent and
	/// outstanding money values of 100, 250 and 400.
	/// </summary>
	public int perfectLimit = 100;

	public int excellentLimit = 200;

	public int outstandingLimit = 300;

	/// <summary>
	/// Three slots; until they are set in the inspector, each holds the enum's default value.
	/// </summary>
	public MissionType[] challengeModes = new MissionType[3];

	public PriceType tryAgainPriceType = PriceType.Gold;

	public int tryAgainPrice = 5;

	public int waypointTimePrice = 100;

	public int coinsPerInvite = 5000;

	public int rateMoney = 5000;
}
