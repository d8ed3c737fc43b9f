using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

public enum PriceType
{
	Money,
	Gold,
}

public enum Operation
{
	Add,
	Subtract,
}

/// <summary>
/// Who the player is to the servers: client_id is given by the server, device_id is made on the
/// first start.
/// </summary>
[Serializable]
public class PlayerProfile
{
	public string client_id = string.Empty;

	public string device_id;
}

[Serializable]
public class PlayerFinance
{
	public int money;

	public int gold;
}

/// <summary>
/// The player's totals for one mode type.
/// </summary>
[Serializable]
public class ModeStatistics
{
	public int totalCups;

	public float bestDrift;

	public float bestDistance;

	public int totalOvertake;
}

/// <summary>
/// Races played, and the totals per mode type kept under the type's name. The records are per
/// mode type only, so the track argument of the getters is not used.
/// </summary>
[Serializable]
public class PlayerStatistics
{
	public int totalPlayed;

	public Dictionary<string, ModeStatistics> modes = new Dictionary<string, ModeStatistics>();

	/// <summary>
	/// The record of a mode type, added empty the first time it is asked for.
	/// </summary>
	public ModeStatistics GetModeStatistics(Type modeType)
	{
		ModeStatistics statistics;
		if (!modes.TryGetValue(modeType.Name, out statistics))
		{
			statistics = new ModeStatistics();
			modes.Add(modeType.Name, statistics);
		}
		return statistics;
	}

	public int GetTotalCups(Type modeType, string track)
	{
		return GetModeStatistics(modeType).totalCups;
	}

	public float GetBestDrift(Type modeType, string track)
	{
		return GetModeStatistics(modeType).bestDrift;
	}

	public float GetBestDistance(Type modeType, string track)
	{
		return GetModeStatistics(modeType).bestDistance;
	}

	public int GetTotalOvertake(Type modeType, string track)
	{
		return GetModeStatistics(modeType).totalOvertake;
	}
}

/// <summary>
/// A car the player owns: its level and the index of its last upgrade (-1 for none), and
/// whether it is the one selected to race.
/// </summary>
[Serializable]
public class UserVehicle
{
	public string vehicleId;

	public int currentLevel;

	public int upgradeInd = -1;

	public bool selected;
}

/// <summary>
/// The screen size the device started with.
/// </summary>
[Serializable]
public class Resolutions
{
	public int width;

	public int height;
}

/// <summary>
/// The one game manager, made from the manager prefab and kept across scenes. It holds the
/// player's data, loaded through ES2 under the keys of Db.
/// </summary>
public class GameManager : GameBase
{
	public static GameManager Instance;

	public static List<MenuWindow> menuHistory = new List<MenuWindow>();

	// Set once a race has been started in this run.
	public static bool isRaced;

	// The season whose events the event list shows.
	public static string cachedSeasonId;

	[HideInInspector] public UserOptions options;
	[HideInInspector] public PlayerProfile profile;
	[HideInInspector] public PlayerStatistics statics;
	[HideInInspector] public PlayerFinance finance;
	[HideInInspector] public List<UserVehicle> vehicles;
	[HideInInspector] public List<string> invites;
	[HideInInspector] public List<ServiceUserProfile> friends;
	[HideInInspector] public List<Achievement> achievements;
	[HideInInspector] public List<ServiceUserProfile> leaderboardUsers;
	[HideInInspector] public Dictionary<string, ChallengerGame> challengerGames;
	[HideInInspector] public List<ChallengedGame> challengedGames;

	/// <summary>
	/// A second manager, as from a scene loaded again, destroys itself and the first one stays.
	/// </summary>
	private void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		OnGameSettingsAwake();
		OnGameBaseAwake();
		Reset();
		LoadPlayerData();
	}

	/// <summary>
	/// A value not saved yet gets its first value, which is saved at once.
	/// </summary>
	private void LoadPlayerData()
	{
		PlayerProfile newProfile = new PlayerProfile();
		newProfile.device_id = Guid.NewGuid().ToString("N");
		profile = Load(Db.playerProfile, newProfile);
		PlayerFinance newFinance = new PlayerFinance();
		newFinance.money = defaultMoney;
		newFinance.gold = defaultGold;
		finance = Load(Db.playerFinance, newFinance);
		options = Load(Db.playerOptions, JsonConvert.DeserializeObject<UserOptions>(JsonConvert.SerializeObject(defaultOptions)));
		statics = Load(Db.playerStatistics, new PlayerStatistics());
		UserVehicle firstVehicle = new UserVehicle();
		firstVehicle.vehicleId = defaultVehicle;
		firstVehicle.currentLevel = vehicleDB.vehicleList.Find(v => v.vehicleId == defaultVehicle).level;
		firstVehicle.selected = true;
		vehicles = Load(Db.playerVehicles, new List<UserVehicle> { firstVehicle });
		invites = Load(Db.davetler, new List<string>());
		friends = Load(Db.playerFriends, new List<ServiceUserProfile>());
		achievements = Load(Db.achievements, new List<Achievement>());
		challengerGames = Load(Db.challenges, new Dictionary<string, ChallengerGame>());
		challengedGames = Load(Db.receivedChallenges, new List<ChallengedGame>());
		leaderboardUsers = new List<ServiceUserProfile>();
	}

	private static T Load<T>(string key, T firstValue)
	{
		if (ES2.Exists(key))
		{
			return ES2.Load<T>(key);
		}
		ES2.Save(firstValue, key);
		return firstValue;
	}

	/// <summary>
	/// The device's own size is kept under Db.nativeRes on the first run; low quality halves it.
	/// </summary>
	public void SetScreenResolution()
	{
		resolution = new Resolutions();
		resolution.width = Screen.width;
		resolution.height = Screen.height;
		resolution = Load(Db.nativeRes, resolution);
		int divider = options.graphicQuality == GraphicQuality.LOW ? 2 : 1;
		Screen.SetResolution(resolution.width / divider, resolution.height / divider, true);
	}

	/// <summary>
	/// Null when no season has the id; empty season slots are skipped.
	/// </summary>
	public Season SelectSeasonById(string seasonId)
	{
		return Array.Find(seasons, s => s != null && s.id == seasonId);
	}

	public CareerEvent SelectEventById(string seasonId, string eventId)
	{
		Season season = SelectSeasonById(seasonId);
		return season != null ? Array.Find(season.events, e => e.id == eventId) : null;
	}

	public CareerEvent[] SelectSeasonEvents(string seasonId)
	{
		Season season = SelectSeasonById(seasonId);
		return season != null ? season.events : null;
	}

	/// <summary>
	/// -1 when the car has no upgrade or the player does not own it.
	/// </summary>
	public int GetUserVehicleLastUpgradeInd(string vehicleId)
	{
		UserVehicle userVehicle = vehicles.Find(v => v.vehicleId == vehicleId);
		return userVehicle != null ? userVehicle.upgradeInd : -1;
	}

	/// <summary>
	/// 0 when the player does not own the car.
	/// </summary>
	public int GetUserVehicleLastUpgradeLevel(string vehicleId)
	{
		UserVehicle userVehicle = vehicles.Find(v => v.vehicleId == vehicleId);
		return userVehicle != null ? userVehicle.currentLevel : 0;
	}

	public UserVehicle GetUserCurrentVehicle()
	{
		return vehicles.Find(v => v.selected);
	}

	/// <summary>
	/// Marks the owned car with the id as the one selected and saves the choice.
	/// </summary>
	public void SelectVehicle(string vehicleId)
	{
		foreach (UserVehicle userVehicle in vehicles)
		{
			userVehicle.selected = userVehicle.vehicleId == vehicleId;
		}
		ES2.Save(vehicles, Db.playerVehicles);
	}

	public void ChangeControlType(ControlType controlType)
	{
		options.ctrlType = controlType;
		ES2.Save(options, Db.playerOptions);
	}

	public void SaveCamera(int camInd)
	{
		options.currentCamInd = camInd;
		ES2.Save(options, Db.playerOptions);
	}

	/// <summary>
	/// Adds to or takes from the money or the gold, and saves.
	/// </summary>
	public void UpdateMoney(int amount, PriceType priceType, Operation operation)
	{
		if (operation == Operation.Subtract)
		{
			amount = -amount;
		}
		if (priceType == PriceType.Gold)
		{
			finance.gold += amount;
		}
		else
		{
			finance.money += amount;
		}
		ES2.Save(finance, Db.playerFinance);
	}

	/// <summary>
	/// A free offer can be used until its id is among the used ones saved under Db.frees.
	/// </summary>
	public bool CanUseFreeProduct(MarketBedava product)
	{
		return !ES2.Exists(Db.frees) || !ES2.LoadList<string>(Db.frees).Contains(product.id);
	}

	/// <summary>
	/// Loads the race scene after the given seconds, leaving time for the loading screen.
	/// </summary>
	public void StartGameShedule(float seconds)
	{
		Invoke("StartGame", seconds);
	}

	/// <summary>
	/// Without a game made for the selected mode yet, a regular game on the mode's first track is
	/// made first.
	/// </summary>
	private void StartGame()
	{
		if (levelValues == null)
		{
			CreateNewRegularGame(currentModeCore.trackInfos[0].trackObj.m_track);
		}
		isRaced = true;
		SceneManager.LoadScene(levelValues.track);
	}
}
