/// <summary>
/// Collects named public string constants in one class with no other members, so each value is
/// written once and referred to by its name. Because they are const, their values are copied into
/// every compiled caller, so changing one requires rebuilding those callers.
/// </summary>
public class Db
{
	public const string playerProfile = "Profil";

	public const string playerVehicles = "Araclar";

	public const string playerFinance = "Finans";

	public const string playerOptions = "Ayarlar";

	public const string playerStatistics = "Istatistik";

	public const string playerFriends = "Arkadaslar";

	public const string playerEvents = "Etkinlikler";

	public const string playerHiScores = "Skorlar";

	public const string orgScreenSize = "gercekBoyut";

	public const string mesajlar = "Mesajlar";

	public const string challenges = "MeydanOkumalar";

	public const string tracks = "Bolumler";

	public const string nativeRes = "OrjCozunurluk";

	public const string achievements = "Basarimlar";

	public const string scoreSyncTime = "k_skor_sync";

	/// <summary>
	/// Unlike every other value here, this one ends in a .png extension, so it reads as a file name
	/// rather than a bare key.
	/// </summary>
	public const string profilePhoto = "ProfilResmi.png";

	public const string lastOvertakeVehicle = "SonOvertakeAraba";

	public const string receivedChallenges = "GelenMeydanOkumalar";

	public const string gameReplays = "OyunReplays";

	public const string games = "Oyunlarim";

	public const string fbProfile = "Profile_FB";

	public const string gsProfile = "Profile_GS";

	public const string lastFriendSync = "LastFriendSync";

	public const string lastServicesSync = "LastServicesSync";

	public const string remoteDataSummary = "UzakProfil";

	public const string lastSummaryDownloadTime = "LastDownloadSummary";

	public const string challengeResults = "MeydanOkumaSonuc";

	public const string lastChallengeCheck = "MeydanOkumaKontrolZaman";

	public const string lastAdCheck = "sonAdCheck";

	/// <summary>
	/// This value and bedava below share a prefix but are different strings, so one constant cannot
	/// stand in for the other.
	/// </summary>
	public const string frees = "bedavalar";

	/// <summary>
	/// This value and the one in games above are different strings, so a case-sensitive comparison
	/// treats them as unrelated.
	/// </summary>
	public const string oyunlarimiz = "oyunlarimiz";

	public const string oyunlarimizGosterim = "oyunGosterim";

	public const string davetler = "davetler";

	public const string rateTime = "rateus";

	public const string bedava = "bedava";

	public const string invited = "davetedildim";

	public const string resetlendi = "resetlendi";
}
