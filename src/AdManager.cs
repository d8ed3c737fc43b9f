/*
 * Chooses, preloads and shows rewarded and interstitial ads from Unity Ads, AdMob and Chartboost
 * through a single persistent component. At startup it posts a signed request to the game server,
 * and the returned list decides which inspector-defined company entries go into orderedAds, with
 * unit ids and enable flags overridden. Caching coroutines walk orderedAds, run each entry's
 * prepare delegate and wait on a shared fetching flag that the company's prepare method or SDK
 * callback clears, stopping at the first company that reports ready. Show requests wait a bounded
 * number of polls for a fetch still in progress, then run the ready entry's show delegate. SDK
 * result callbacks turn rewarded outcomes into continue, finish or paid-continue paths, and end
 * interstitials by running the caller's stored action, while a static counter of lost levels
 * compared against a server-set step limits how often interstitials are fetched and shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Advertisements;
using GoogleMobileAds;
using GoogleMobileAds.Common;
using GoogleMobileAds.Api;
using ChartboostSDK;

/// <summary>
/// Kept as a single instance across scenes; other scripts reach it through Instance and drive it
/// with RequestRewardedVideo/ShowRewardedAd and RequestInterstitial/ShowInterstitial.
/// </summary>
public class AdManager : MonoBehaviour {
    #region Variables
    //ALL
    private const string unityGameId = "YOUR_UNITY_GAME_ID";
    /// <summary>
    /// Device id passed to AddTestDevice on every AdMob AdRequest built here; the AdMob methods
    /// also log when it is empty but carry on regardless.
    /// </summary>
    private const string tablet = "YOUR_TABLET_TEST_DEVICE_ID";
    private const string telefon = "YOUR_PHONE_TEST_DEVICE_ID";
    /// <summary>
    /// Set by the first AdManager to wake; any later copy destroys its own GameObject in Awake.
    /// </summary>
    public static AdManager Instance;
    /// <summary>
    /// Side effect of the rewardedAdReady getter: the entry that passed the last readiness check,
    /// or null when none did.
    /// </summary>
    [SerializeField]
    private VOAd readyRewarded;          //Izlenici hazir olan reklamin kendisi.
    /// <summary>
    /// Side effect of the interstitialReady getter; ShowInterstitial only starts showing when this
    /// is non-null and has a show delegate.
    /// </summary>
    [SerializeField]
    private VOAd readyInterstitial;      //Izlenici hazir olan reklamin kendisi.


    //INTERSTITIAL
    private System.Action interstitialAction;
    /// <summary>
    /// Backing field for admobRewardedAd, filled on first access so every AdMob rewarded call uses
    /// the same RewardBasedVideoAd object.
    /// </summary>
    private RewardBasedVideoAd m_admobRewardedAd;
    //ADMOB
    private RewardBasedVideoAd admobRewardedAd
    {
        get
        {
            // RewardBasedVideoAd.Instance is the SDK's shared rewarded object, so caching it
            // changes nothing about which ad is loaded; it only avoids repeated lookups.
            if (m_admobRewardedAd == null)
                m_admobRewardedAd = RewardBasedVideoAd.Instance;
            return m_admobRewardedAd;
        }
    }
    //interstitial cagrildaktan hemen sonra ise basa -1 degeri atilir.
    private static int interstitialCalls = -1;
    //Ayni displayin (reklamin bitimi vs) birden fazla kez cagrilmamasini koruyan bool.
    [SerializeField]
    private bool rewardedIsCaching;
    //iste reklam gosteriliyorken, reklam yukleniyorken vs gosterilen mesaji setlemek icin
    //bu variable'ı kullanıyorum. diğer script bu bool'a her baktığında reklamın gosterilmediğini öğreniyor.
    //kucuk hack :)
    [SerializeField]
    private bool odulluReklamCekiyorum;
    /// <summary>
    /// Guard against starting a second CacheInterstitialCoroutine while one is still walking
    /// orderedAds; cleared when that coroutine ends.
    /// </summary>
    public bool inerstitialIsCaching;
    /// <summary>
    /// Interstitial counterpart of odulluReklamCekiyorum: set per attempt by
    /// CacheInterstitialCoroutine, cleared by a prepare method or load callback, and forced false
    /// by WaitForInterstitialCache after its poll limit.
    /// </summary>
    public bool interstitialCekiyorum;
    //UI interstitial yollamissak true oluyor. Ilgili tüm işler bitirilince tekrar fire ediyor.
    private bool interstitialActionExecuted;
    //ADMOB section
    private bool rewardBasedEventHandlersSet;
    /// <summary>
    /// Set only by the AdMob reward event; the closed handler reads it to choose between
    /// RewardedCompleted and RewardedNotCompleted.
    /// </summary>
    private bool Admob_rewardedCompleted;
    /// <summary>
    /// A new AdMob interstitial object is built on every Admob_PrepareInterstitial call and dropped
    /// when it closes, so it is null between a close and the next prepare.
    /// </summary>
    private InterstitialAd admobInterstitial;

    //CHARTBOOST
    private bool Chartboost_rewardedVideoCompleted;
    /// <summary>
    /// Makes Chartboost_SetupDelegates idempotent; it is called both from OnEnable and when the
    /// server lists Chartboost, and subscribing twice would run every Chartboost handler twice.
    /// </summary>
    private bool chartboostSetted;
    /// <summary>
    /// Alternative Chartboost location that Chartboost_PrepareInterstitial picks at random instead
    /// of the configured interstitial unit id.
    /// </summary>
    private const string chartboost_staticInterstitial = "static_interstitial";

    //IKISINDE DE ORTAK VARIABLELAR
    //Sunucudan gelecek numara kadar maksimum olurdugunda interstitial cekip basa -1 atilir
    [SerializeField]
    private int showAdStep = 1;

    /// <summary>
    /// The VOAd objects in this list are the same instances that SetVoAd and DefaultAdSettings put
    /// into orderedAds, so readiness flags written through either collection are seen by both.
    /// </summary>
    [SerializeField]
    private List<VOAd> ads = new List<VOAd>(); //Editorde elle tanimlanmis reklamlar. Bunlarin Unit IDleri sunuccudan degistirilebiliyor
    /// <summary>
    /// Rebuilt from the server list (or from DefaultAdSettings) and looked up by company in every
    /// prepare, show and callback method; the caching coroutines try companies in its enumeration
    /// order.
    /// </summary>
    [SerializeField]
    private Dictionary<AdCompany, VOAd> orderedAds = new Dictionary<AdCompany, VOAd>();
    #endregion
    /// <summary>
    /// Server company strings go through Enum.Parse against these names, which is case-sensitive
    /// and throws on any name not listed here.
    /// </summary>
    private enum AdCompany
    {
        UnityAds,
        Admob,
        Chartboost
    }

    /// <summary>
    /// Per-company settings edited in the inspector, plus the readiness flags this class updates at
    /// runtime.
    /// </summary>
    [System.Serializable]
    private class VOAd
    {
        public AdCompany company;
        public string rewardedUnitId;
        public string interstitialUnitId;
        public string bannerUnitId;

        public bool rewarded = true;
        public bool interstitial = true;
        public bool banner = false;
        //ODULLU REKLAMLAR
        public EventDelegate prepareRewardedFunc;           //Pointer to aktif rewarded video ad prep
        /// <summary>
        /// The prepare delegates are run by the caching coroutines and must lead to the matching
        /// fetching flag being cleared, or the coroutine keeps waiting; the show delegates are run
        /// by WaitForRewardedCache and WaitForInterstitialCache.
        /// </summary>
        public EventDelegate prepareInterstitialFunc;       //Pointer to aktif interstitial video ad prep
        public EventDelegate showRewardedFunc;              //Pointer to aktif rewarded video ad show
        public EventDelegate showInterstitialFunc;          //Pointer to aktif interstitial video ad show

        //runtime properties
        [HideInInspector]
        public bool isRewardedReady;
        /// <summary>
        /// Both readiness flags are the cached answer the getters check first; RewardedAdExists and
        /// InterstitialAdExists overwrite them with a fresh SDK query.
        /// </summary>
        [HideInInspector]
        public bool isInterstitialReady;
    }

    /// <summary>
    /// Shape of one entry in the server's "ads" array as decoded by Prime31.Json; company is kept
    /// as text and parsed into AdCompany later.
    /// </summary>
    [System.Serializable]
    private class ServerAd
    {
        public string company;
        public string rewardedUnitId;
        public string interstitialUnitId;
        public string bannerUnitId;
        public bool rewarded;
        public bool interstitial;
        public bool banner;
    }

    /// <summary>
    /// Runs the singleton check before anything else so a duplicate never starts its own server
    /// request.
    /// </summary>
    void Awake()
    {
        // Another instance already exists, so this one removes itself; the return keeps the
        // destroyed copy from starting a fetch.
        if (AdManager.Instance != null && AdManager.Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            AdManager.Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        // orderedAds stays at its field-initializer value until this coroutine fills it, so
        // caching requests made earlier find no companies to try.
        StartCoroutine(GetAdListFromServer());
    }

    /// <summary>
    /// Fetches the ad configuration: on network failure or a null response orderedAds is left
    /// unchanged, on a failed handshake the inspector defaults are used, and on success the server
    /// list replaces orderedAds.
    /// </summary>
    IEnumerator GetAdListFromServer()
    {
        Custom.DebugLog("REKLAMLAR SUNUCUDAN CEKiLECEK", Custom.DebugType.ADS);

        ServerForm form = new ServerForm();
        form.AddField("bundle", GameManager.Instance.bundle);
        form.AddField("v", GameManager.Instance.appVersion);

        // The payload is sent as a "data" field with a "token" computed from it and the server
        // signature, so the server can check the request.
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("data", form.GetForm());
        wwwForm.AddField("token", form.GetToken(GameManager.Instance.serverSignature));

        UnityWebRequest request = UnityWebRequest.Post("http://game-server.example/Ads/ad_list.php", wwwForm);

        // Suspends the coroutine until the POST finishes; the response is read only after this
        // returns.
        yield return request.Send();

        // Exits without touching orderedAds when CheckWWError reports a problem with the request.
        if (GameManager.Instance.CheckWWError(request, Custom.DebugType.ADS, false, true))
        {
            StopCoroutine(GetAdListFromServer());
            yield break;
        }

        ServerResponse serverResponse = GameManager.Instance.GetServerResponseObj(request.downloadHandler.text);
        // Same early exit when the body could not be turned into a ServerResponse.
        if (serverResponse == null)
        {
            Custom.DebugLog("SUNUCUDAN CEVAP GELMEDİ", Custom.DebugType.ADS);
            StopCoroutine(GetAdListFromServer());
            yield break;
        }

        Dictionary<string, object> response = serverResponse.data;

        // A reply that fails the handshake falls back to the first two inspector entries instead
        // of keeping whatever orderedAds held.
        if (!GameManager.Instance.CheckServerHandshake(ref serverResponse, Custom.DebugType.ADS))
        {
            DefaultAdSettings();
            yield break;
        }
        

        // Stores the current UTC timestamp through ES2 under the Db.lastAdCheck key once a valid
        // reply has arrived.
        ES2.Save(Custom.UtcTimestampNow(), Db.lastAdCheck);

        object show_ad_step = null;
        // showAdStep keeps its serialized value (1 by default) when the reply has no "showAdStep"
        // key.
        if (response.TryGetValue("showAdStep", out show_ad_step))
        {
            showAdStep = Custom.ToInt32(show_ad_step);
        }

        List<ServerAd> serverAds = new List<ServerAd>();
        object server_ads = null;
        if (response.TryGetValue("ads", out server_ads))
        {
            // With no "ads" key, serverAds stays an empty list and the else branch below clears
            // orderedAds.
            serverAds = Prime31.Json.decodeObject<List<ServerAd>>(server_ads);
        }

        if (serverAds.Count > 0)
        {
            // A fresh dictionary replaces the old one so companies dropped by the server are no
            // longer tried.
            orderedAds = new Dictionary<AdCompany, VOAd>();
            foreach (ServerAd a in serverAds)
            {
                // Entries with an empty company are skipped rather than parsed, since Enum.Parse
                // would throw on them.
                if (string.IsNullOrEmpty(a.company))
                    continue;
                // For example a company value of "Admob" parses to AdCompany.Admob, while "admob"
                // throws and stops the coroutine before any later entries are added.
                AdCompany company = (AdCompany)System.Enum.Parse(typeof(AdCompany), a.company);
                //Her reklam firmasinda (girilen structlarda) initalize edilmesi gereken bir işlem var mı
                switch (company)
                {
                    // Unity Ads must be initialized with the game id before IsReady or Show can
                    // report a placement as ready.
                    case AdCompany.UnityAds:
                        Advertisement.Initialize(unityGameId);
                        break;
                    // Chartboost results arrive only through its static events, so the handlers
                    // are wired before any cache call can complete.
                    case AdCompany.Chartboost:
                        Chartboost_SetupDelegates();
                        break;
                }
                SetVoAd(company, a);
            }
        }
        else
        {
            // An empty server list leaves no company in orderedAds, so the caching coroutines try
            // nothing and both ready checks stay false.
            orderedAds = new Dictionary<AdCompany, VOAd>();
        }
    }

    /// <summary>
    /// Copies one server entry onto every inspector entry of the same company and registers it in
    /// orderedAds, so server data can only configure companies that already have an inspector
    /// entry.
    /// </summary>
    private void SetVoAd(AdCompany company, ServerAd ad)
    {
        foreach (VOAd a in ads)
        {
            if (a.company == company)
            {
                // Empty unit ids from the server keep the inspector value; non-empty ones replace
                // it.
                if (!string.IsNullOrEmpty(ad.rewardedUnitId))
                    a.rewardedUnitId = ad.rewardedUnitId;
                if (!string.IsNullOrEmpty(ad.interstitialUnitId))
                    a.interstitialUnitId = ad.interstitialUnitId;
                if (!string.IsNullOrEmpty(ad.bannerUnitId))
                    a.bannerUnitId = ad.bannerUnitId;
                // The enable flags are copied as they are, so a server entry can switch off
                // rewarded or interstitial use for that company.
                a.rewarded = ad.rewarded;
                a.interstitial = ad.interstitial;
                a.banner = ad.banner;
                // Adds the list object itself, not a copy; Dictionary.Add throws if the server
                // lists the same company twice or the list holds two entries for it. Chartboost
                // entries also get automatic caching turned off, so its prepare methods must
                // request each ad explicitly.
                orderedAds.Add(a.company, a);

                //Manuel cache alsın
                if (a.company == AdCompany.Chartboost)
                    Chartboost.setAutoCacheAds(false);
            }
        }
    }

    /// <summary>
    /// Needs at least two inspector entries with different companies: Add throws on a duplicate key
    /// and the index throws on a shorter list.
    /// </summary>
    void DefaultAdSettings()
    {
        orderedAds = new Dictionary<AdCompany, VOAd>();
        orderedAds.Add(ads[0].company, ads[0]);
        orderedAds.Add(ads[1].company, ads[1]);
    }

    /// <summary>
    /// Used when a rewarded ad closed without the reward being earned: resets Time.timeScale to 1,
    /// closes the loading overlay and ends the level through GameFinished.
    /// </summary>
    private void RewardedNotCompleted()
    {
        Time.timeScale = 1.0f;
        if (Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty,
                                        1.0f, true, 5.0f);
        LevelManager.Instance.GameFinished();
    }

    /// <summary>
    /// Used when no rewarded ad could be shown or the SDK reported failure; after the error message
    /// it switches the continue option to the paid path.
    /// </summary>
    private void RewardedFailed()
    {
        Time.timeScale = 1.0f;
        if (Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty,
                                        1.0f, true, 5.0f);
        // Any exception from showing the message is swallowed so SwitchContinueToPayable still
        // runs.
        try
        {
            TopMsgUI.Instance.Message(TopMsgType.Error, "error_title", "unexpected_error_msg", string.Empty, true);
        }
        catch { }

        LevelManager.Instance.SwitchContinueToPayable();
    }

    /// <summary>
    /// Used when the ad was watched to the end: restores time scale, closes the overlay and resumes
    /// the level through ContinueGame.
    /// </summary>
    private void RewardedCompleted()
    {
        Time.timeScale = 1f;
        if (Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty,
                                        1.0f, true, 5.0f);
        LevelManager.Instance.ContinueGame();
    }

    #region REWARDED ADS
    /// <summary>
    /// Starts fetching a rewarded ad unless one is already ready or a fetch is running, so repeated
    /// calls while fetching do nothing.
    /// </summary>
    public void RequestRewardedVideo()
    {
        // rewardedAdReady also refreshes readyRewarded as a side effect of this check.
        if (rewardedAdReady || rewardedIsCaching)
        {
            Custom.DebugLog("REWARDED CEKiLMEYECEK, rewardedAdReady: " + rewardedAdReady + " rewardedIsCaching: " + rewardedIsCaching, Custom.DebugType.ADS);
            return;
        }
        rewardedIsCaching = true;
        StartCoroutine(CacheRewardedAdCoroutine());
    }

    /// <summary>
    /// Tries each company in orderedAds in turn and stops at the first that ends up ready; with
    /// none ready it simply ends with both flags cleared.
    /// </summary>
    private IEnumerator CacheRewardedAdCoroutine()
    {
        foreach (KeyValuePair<AdCompany, VOAd> ad in orderedAds)
        {
            // Set before each attempt; the prepare method or a later SDK load callback clears it,
            // which releases the WaitWhile below.
            odulluReklamCekiyorum = true;
            Custom.DebugLog("REWARDED iSTENDi " + ad.Key, Custom.DebugType.ADS);
            // Companies with rewarded switched off or no prepare delegate are marked not ready and
            // skipped after one frame.
            if (ad.Value.rewarded && ad.Value.prepareRewardedFunc != null)
            {
                Debug.Log("REWARDED CEKMEYi DENiYORUM");
                ad.Value.prepareRewardedFunc.Execute();
                // Waits across frames for asynchronous loads such as AdMob or Chartboost; Unity
                // Ads clears the flag inside its prepare call, so this wait ends at once.
                yield return new WaitWhile(() => odulluReklamCekiyorum);
                Debug.Log("REWARDED CEKMEYi DENEDiM");
                // A failed company goes straight to the next entry via continue, skipping the
                // one-frame yield below.
                if (ad.Value.isRewardedReady)
                {
                    rewardedIsCaching = false;
                    odulluReklamCekiyorum = false;
                    Custom.DebugLog("REWARDED CEKILDI FiRMA: " + ad.Key, Custom.DebugType.ADS);
                    yield break;
                }
                else
                    continue;
            }
            else
            {
                ad.Value.isRewardedReady = false;
            }
            // Spreads skipped entries over frames instead of walking the whole dictionary in one
            // frame.
            yield return null;
        }
        // Reached only when no company became ready; clearing both flags lets RequestRewardedVideo
        // start a new attempt later.
        rewardedIsCaching = false;
        odulluReklamCekiyorum = false;
    }

    /// <summary>
    /// Asks the company's SDK directly whether its rewarded ad can be shown and writes the answer
    /// back into isRewardedReady before returning it.
    /// </summary>
    private bool RewardedAdExists(VOAd ad)
    {
        switch (ad.company)
        {
            case AdCompany.UnityAds:
                return ad.isRewardedReady = Advertisement.IsReady(ad.rewardedUnitId);
            case AdCompany.Chartboost:
                return ad.isRewardedReady = Chartboost.hasRewardedVideo(CBLocation.locationFromName(ad.rewardedUnitId));
            case AdCompany.Admob:
                // AdMob uses the single shared rewarded object, so the unit id is not part of this
                // check.
                return ad.isRewardedReady = admobRewardedAd.IsLoaded();
            default:
                return false;
        }
    }

    /// <summary>
    /// Walks the inspector list rather than orderedAds; since both hold the same objects, flags set
    /// through orderedAds are visible here.
    /// </summary>
    private bool rewardedAdReady
    {
        get
        {
            foreach (VOAd ad in ads)
            {
                // The SDK is queried only for entries whose cached flag is already true; a stale
                // true is corrected to false by RewardedAdExists.
                if (ad.isRewardedReady && RewardedAdExists(ad))
                {
                    readyRewarded = ad;
                    return true;
                }
            }
            readyRewarded = null;
            return false;
        }
    }

    /// <summary>
    /// Lets callers offer the rewarded option while a fetch is still running, since
    /// WaitForRewardedCache will wait for it before deciding.
    /// </summary>
    public bool willShowRewardedVideo
    {
        get
        {
            return rewardedAdReady || odulluReklamCekiyorum;
        }
    }

    /// <summary>
    /// Picks the first enabled entry whose cached flag says ready, without re-asking the SDK;
    /// leaves readyRewarded unchanged when none matches.
    /// </summary>
    private void FoundReadyRewardedAd()
    {
        foreach (VOAd ad in ads)
        {
            if (ad.rewarded && ad.isRewardedReady)
            {
                readyRewarded = ad;
                break;
            }
        }
    }

    /// <summary>
    /// Opens the "preparing_rewarded_video" loading overlay; the rewarded result handlers call the
    /// same delegate with false to close it.
    /// </summary>
    public void ShowRewardedAd()
    {
        if(Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(true, "preparing_rewarded_video",string.Empty, 1, true, 6f);
        StartCoroutine(WaitForRewardedCache());
    }

    /// <summary>
    /// Waits for any running fetch, then shows the ready rewarded ad or reports failure; the
    /// outcome of a shown ad arrives later through the company's SDK callback.
    /// </summary>
    private IEnumerator WaitForRewardedCache()
    {
        float waitTime = 0;
        //Rewarded henüz cekilmemisse o anda cekiyorsa, heniz cekilmediginden
        //showRewardedFunc null olacaktir. Sunucudan veri geldikten sonra reklam cekilmeden izlenemez.
        while (odulluReklamCekiyorum)
        {
            // waitTime grows by 0.25 per poll: after 24 polls it is 6.0, which is not over the
            // limit, and after the 25th it is 6.25, so the flag is forced false and the loop
            // exits.
            waitTime += 0.25f;
            yield return Yielders.Get(0.25f);
            if(waitTime > 6.0f)
            {
                odulluReklamCekiyorum = false;
            }
        }
        // This check also refreshes readyRewarded, which the show step below relies on.
        if (!rewardedAdReady)
        {
            //Reklam cekilememis, yuklenmemis. Rewarded gosterilmeyecek, mesaj ver, siyah ekran dondurma.
            RewardedFailed();
            readyRewarded = null;
            yield break;
        }
        if (readyRewarded == null)
        {
            //Bi tesadüfle readyrewarded null olmussa tekrar bulmaya calis.
            FoundReadyRewardedAd();
        }
        // The show delegate decides which company's Show method runs; without one the attempt
        // counts as failed.
        if (readyRewarded != null && readyRewarded.showRewardedFunc != null)
        {
            if (Delegates.OnAdWillDisplay != null)
                Delegates.OnAdWillDisplay();
            // OnAdWillDisplay is raised before the show delegate here, whereas the interstitial
            // path raises it after.
            readyRewarded.showRewardedFunc.Execute();
         }
        else
        {
            RewardedFailed();
        }
        readyRewarded = null;
    }
    #endregion
    #region INTERSTITIAL
    /// <summary>
    /// Interstitial counterpart of RewardedAdExists: queries the SDK for the configured
    /// interstitial unit and stores the answer in isInterstitialReady.
    /// </summary>
    private bool InterstitialAdExists(VOAd ad)
    {
        switch (ad.company)
        {
            case AdCompany.UnityAds:
                return ad.isInterstitialReady = Advertisement.IsReady(ad.interstitialUnitId);
            case AdCompany.Chartboost:
                return ad.isInterstitialReady = Chartboost.hasInterstitial(CBLocation.locationFromName(ad.interstitialUnitId));
            case AdCompany.Admob:
                return ad.isInterstitialReady = admobInterstitial.IsLoaded();
            default:
                return false;
        }
    }

    /// <summary>
    /// True only when the lost-level counter has climbed exactly to showAdStep.
    /// </summary>
    private bool shouldShowInterstitial
    {
        get
        {
            return (showAdStep == interstitialCalls);
        }
    }

    /// <summary>
    /// Counts lost levels and starts an interstitial fetch only once the count reaches showAdStep;
    /// other level states check the threshold without counting.
    /// </summary>
    public void RequestInterstitial(LevelState state)
    {
        // interstitialCalls starts at -1, so with showAdStep 1 the first loss gives 0 (not shown)
        // and the second gives 1, which matches and triggers a fetch.
        if (state == LevelState.LOST)
            interstitialCalls ++;
        // Clamping keeps the counter at showAdStep, so later losses stay eligible until
        // WaitForInterstitialCache resets it to -1.
        if (interstitialCalls > showAdStep)
            interstitialCalls = showAdStep;

        if (!shouldShowInterstitial)
        {
            Custom.DebugLog("Henuz interstitial cekilmicek: " + (showAdStep - interstitialCalls)+ " oyun sonra.", Custom.DebugType.ADS);
            return;
        }

        // Skips a new fetch when an interstitial is already ready or a fetch is running.
        if (interstitialReady || inerstitialIsCaching)
        {
            return;
        }
        inerstitialIsCaching = true;
        StartCoroutine(CacheInterstitialCoroutine());
    }

    /// <summary>
    /// Same walk as CacheRewardedAdCoroutine but with the interstitial flags and delegates: first
    /// company whose prepare leaves it ready wins.
    /// </summary>
    private IEnumerator CacheInterstitialCoroutine()
    {
        
        foreach (KeyValuePair<AdCompany, VOAd> ad in orderedAds)
        {
            interstitialCekiyorum = true;
            Custom.DebugLog("iNTERSTiTiAL iSTENDi " + ad.Key, Custom.DebugType.ADS);
            if (ad.Value.interstitial && ad.Value.prepareInterstitialFunc != null)
            {
                Debug.Log("iNTERSTiTiAL CEKMEYi DENiYORUM");
                ad.Value.prepareInterstitialFunc.Execute();
                yield return new WaitWhile(()=>interstitialCekiyorum);
                Debug.Log("iNTERSTiTiAL CEKMEYi DENEDiM");
                if (ad.Value.isInterstitialReady)
                {
                    inerstitialIsCaching = false;
                    interstitialCekiyorum = false;
                    Custom.DebugLog("iNTERSTiTiAL CEKILDI FiRMA: " + ad.Key, Custom.DebugType.ADS);
                    yield break;
                }
                else
                    continue;
            }
            else
            {
                ad.Value.isInterstitialReady = false;
            }
            yield return null;
        }
        inerstitialIsCaching = false;
        interstitialCekiyorum = false;
    }

    /// <summary>
    /// Same scan as rewardedAdReady over the inspector list; the side effect on readyInterstitial
    /// is what ShowInterstitial checks.
    /// </summary>
    public bool interstitialReady
    {
        get
        {
            foreach (VOAd ad in ads)
            {
                if (ad.isInterstitialReady && InterstitialAdExists(ad))
                {
                    readyInterstitial = ad;
                    return true;
                }
            }
            readyInterstitial = null;
            return false;
        }
    }

    //Disaridan cagrilir
    public void ShowInterstitial(System.Action _interstitialAction = null)
    {
        // The action is stored before anything else because it runs later from whichever SDK close
        // callback fires, or right away when no ad will be shown.
        interstitialActionExecuted = false;
        interstitialAction = _interstitialAction;

        // readyInterstitial is only filled by an earlier interstitialReady read, so a ready ad
        // that was never checked still takes the no-ad path.
        if (shouldShowInterstitial && readyInterstitial != null && readyInterstitial.showInterstitialFunc != null)
        {
            StartCoroutine(WaitForInterstitialCache());
        }
        else
        {
            ExecuteInterstitialAction();
        }
    }

    /// <summary>
    /// Shows a "Please wait" overlay, waits 0.3 plus up to 25 polls for a running fetch, then
    /// either shows the interstitial or runs the stored action.
    /// </summary>
    private IEnumerator WaitForInterstitialCache()
    {
        if (Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(true, "Please wait", string.Empty,
                                        1.0f, true, 2f);

        // A short pause before polling, giving the overlay a moment before the fetching flag is
        // examined.
        yield return Yielders.Get(0.3f);
        float waitTime = 0;
        // Same timeout as the rewarded wait: waitTime passes 6.0 on the 25th poll and the fetching
        // flag is forced false.
        while (interstitialCekiyorum)
        {
            waitTime += 0.25f;
            yield return Yielders.Get(0.25f);
            if (waitTime > 6.0f)
            {
                interstitialCekiyorum = false;
            }
        }
        // With nothing ready the caller's action runs at once so the game can move on.
        if (!interstitialReady)
        {
            ExecuteInterstitialAction();
            yield break;
        }
        // The counter goes back to -1 before the show delegate runs, so the next interstitial
        // needs another showAdStep + 1 lost levels.
        if (readyInterstitial != null && readyInterstitial.showInterstitialFunc != null)
        {
            //Reklam istendiginde ve reklam izlenilmeden once acildiginda Basa -1 ekle 
            interstitialCalls = -1;
            readyInterstitial.showInterstitialFunc.Execute();
            if (Delegates.OnAdWillDisplay != null)
                Delegates.OnAdWillDisplay();
        }
    }
    /// <summary>
    /// Runs the action given to ShowInterstitial, if any; every interstitial close, failure and
    /// skip path ends here so the caller is not left waiting.
    /// </summary>
    public void ExecuteInterstitialAction()
    {
        if (interstitialAction != null)
        {
            interstitialActionExecuted = true;
            interstitialAction();
        }
    }
    #endregion
    //UNITY ADS
    #region UNITYADS
    public void UnityAds_PrepareRewarded()
    {
        // Unity Ads has no load callback used here: readiness is read once from IsReady and the
        // fetching flag is cleared synchronously, so an unready placement makes the coroutine move
        // on.
        if (!Advertisement.isInitialized)
            Advertisement.Initialize(unityGameId);
        Custom.DebugLog("UnityAds_PrepareRewarded CALIStI", Custom.DebugType.ADS);
        if (orderedAds.ContainsKey(AdCompany.UnityAds))
            orderedAds[AdCompany.UnityAds].isRewardedReady = Advertisement.IsReady(orderedAds[AdCompany.UnityAds].rewardedUnitId);
        // Always cleared, even when Unity Ads is not in orderedAds, so the caching coroutine never
        // waits on this company.
        odulluReklamCekiyorum = false;
    }

    /// <summary>
    /// Shows the Unity Ads rewarded placement only when the company is listed, enabled and marked
    /// ready; any other case reports failure.
    /// </summary>
    public void UnityAds_ShowRewardedAd()
    {
        if (!orderedAds.ContainsKey(AdCompany.UnityAds))
        {
            orderedAds[AdCompany.UnityAds].isRewardedReady = false;
            RewardedFailed();
            return;
        }

        if (!orderedAds[AdCompany.UnityAds].rewarded)
        {
            orderedAds[AdCompany.UnityAds].isRewardedReady = false;
            RewardedFailed();
            return;
        }

        if (!orderedAds[AdCompany.UnityAds].isRewardedReady)
        {
            RewardedFailed();
            return;
        }

        // The result arrives in UnityAds_RewardedVideoCallback, which maps it to completed, not
        // completed or failed.
        var options = new ShowOptions { resultCallback = this.UnityAds_RewardedVideoCallback };
        Advertisement.Show(orderedAds[AdCompany.UnityAds].rewardedUnitId, options);
        // Marked not ready once shown, so the next rewarded show needs a new prepare.
        orderedAds[AdCompany.UnityAds].isRewardedReady = false;
    }

    /// <summary>
    /// Finished grants the continue, Skipped ends the level, Failed falls back to the paid
    /// continue; any other result value does nothing.
    /// </summary>
    private void UnityAds_RewardedVideoCallback(ShowResult result)
    {
        Custom.DebugLog("UnityAds_RewardedVideoCallback => " + result.ToString(), Custom.DebugType.ADS);
        switch (result)
        {
            case ShowResult.Finished:
                RewardedCompleted();
                break;
            case ShowResult.Skipped:
                RewardedNotCompleted();
                break;
            case ShowResult.Failed:
                RewardedFailed();
                break;
        }
    }

    /// <summary>
    /// Interstitial counterpart of UnityAds_PrepareRewarded: reads readiness once and releases the
    /// coroutine straight away.
    /// </summary>
    public void UnityAds_PrepareInterstitial()
    {
        if (!Advertisement.isInitialized)
            Advertisement.Initialize(unityGameId);
        if (orderedAds.ContainsKey(AdCompany.UnityAds))
            orderedAds[AdCompany.UnityAds].isInterstitialReady = Advertisement.IsReady(orderedAds[AdCompany.UnityAds].interstitialUnitId);
        interstitialCekiyorum = false;
    }

    /// <summary>
    /// Shows the Unity Ads interstitial when listed, enabled and ready; otherwise the caller's
    /// action runs immediately.
    /// </summary>
    public void UnityAds_ShowInterstitial()
    {
        if (!orderedAds.ContainsKey(AdCompany.UnityAds))
        {
            orderedAds[AdCompany.UnityAds].isInterstitialReady = false;
            ExecuteInterstitialAction();
            return;
        }

        if (!orderedAds[AdCompany.UnityAds].interstitial)
        {
            orderedAds[AdCompany.UnityAds].isInterstitialReady = false;
            ExecuteInterstitialAction();
            return;
        }

        if (!orderedAds[AdCompany.UnityAds].isInterstitialReady)
        {
            ExecuteInterstitialAction();
            return;
        }

        var options = new ShowOptions { resultCallback = this.UnityAds_InterstitialCallback };
        Advertisement.Show(orderedAds[AdCompany.UnityAds].interstitialUnitId, options);
        orderedAds[AdCompany.UnityAds].isInterstitialReady = false;
    }

    private void UnityAds_InterstitialCallback(ShowResult result)
    {
        Custom.DebugLog("UnityAds_InterstitialCallback => " + result.ToString(), Custom.DebugType.ADS);
        // The action runs for every result, so finished, skipped and failed interstitials all
        // continue the game the same way.
        ExecuteInterstitialAction();
        switch (result)
        {
            case ShowResult.Finished:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
    #endregion
    #region ADMOB
    //ADMOB REWARDED
    public void Admob_PrepareRewarded()
    {
        // The completion flag is reset before each load so a reward from an earlier ad cannot
        // carry over.
        Admob_rewardedCompleted = false;
        if (!orderedAds.ContainsKey(AdCompany.Admob))
        {
            orderedAds[AdCompany.Admob].isRewardedReady = false;
            odulluReklamCekiyorum = false;
            return;
        }
        
        // Handlers are attached to the shared RewardBasedVideoAd only once, because repeated
        // subscriptions would fire each handler several times per event.
        if (!rewardBasedEventHandlersSet)
        {
            //Event handlerlari sadece bir kez set ediyorum.
            
            // Called when an ad request has successfully loaded.
            admobRewardedAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
            // Called when an ad request failed to load.
            admobRewardedAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            // Called when an ad is shown.
            admobRewardedAd.OnAdOpening += HandleRewardBasedVideoOpened;
            // Called when the ad starts to play.
            admobRewardedAd.OnAdStarted += HandleRewardBasedVideoStarted;
            // Called when the user should be rewarded for watching a video.
            admobRewardedAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
            // Called when the ad is closed.
            admobRewardedAd.OnAdClosed += HandleRewardBasedVideoClosed;
            // Called when the ad click caused the user to leave the application.
            admobRewardedAd.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
            rewardBasedEventHandlersSet = true;
        }
        else
        {
            // On later calls an ad already loaded is reused without a new request.
            if (admobRewardedAd.IsLoaded())
            {
                orderedAds[AdCompany.Admob].isRewardedReady = true;
                odulluReklamCekiyorum = false;
                return;
            }
        }
        // From here a load request is sent and the fetching flag stays set until
        // HandleRewardBasedVideoLoaded or HandleRewardBasedVideoFailedToLoad clears it.
        orderedAds[AdCompany.Admob].isRewardedReady = false;
        AdRequest requestAdmobRewarded;
        odulluReklamCekiyorum = true;
        // The request marks the tablet id as a test device.
        requestAdmobRewarded = new AdRequest.Builder().AddTestDevice(tablet).Build();
        admobRewardedAd.LoadAd(requestAdmobRewarded, orderedAds[AdCompany.Admob].rewardedUnitId);
    }

    /// <summary>
    /// Shows the loaded AdMob rewarded ad after checking the company is listed, enabled and loaded;
    /// each failed check reports failure and marks it not ready.
    /// </summary>
    public void Admob_ShowRewardedAd()
    {
        Admob_rewardedCompleted = false;
        if (string.IsNullOrEmpty(tablet))
        {
            Custom.DebugLog("TEST DEVICE EKLENMEMİŞ", Custom.DebugType.ADMOB);
        }

        if (!orderedAds.ContainsKey(AdCompany.Admob))
        {
            RewardedFailed();
            return;
        }

        if (!orderedAds[AdCompany.Admob].rewarded)
        {
            orderedAds[AdCompany.Admob].isRewardedReady = false;
            RewardedFailed();
            return;
        }

        if (admobRewardedAd == null)
        {
            orderedAds[AdCompany.Admob].isRewardedReady = false;
            RewardedFailed();
            return;
        }

        if (!admobRewardedAd.IsLoaded())
        {
            orderedAds[AdCompany.Admob].isRewardedReady = false;
            RewardedFailed();
            return;
        }
        // The outcome is decided later in HandleRewardBasedVideoClosed from the
        // Admob_rewardedCompleted flag.
        admobRewardedAd.Show();
    }

    /// <summary>
    /// Marks AdMob ready only if it is still listed, and always releases the waiting coroutine.
    /// </summary>
    private void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        if (orderedAds.ContainsKey(AdCompany.Admob))
        {
            Custom.DebugLog("ADMOB REWARDED LOADED", Custom.DebugType.ADMOB);
            orderedAds[AdCompany.Admob].isRewardedReady = true;
        }
        odulluReklamCekiyorum = false;
    }

    /// <summary>
    /// Marks AdMob not ready and releases the waiting coroutine so the next company can be tried.
    /// </summary>
    private void HandleRewardBasedVideoFailedToLoad(object sender, System.EventArgs args)
    {
        Admob_rewardedCompleted = false;
        Custom.DebugLog("ADMOB REWARDED FAILED TO LOAD", Custom.DebugType.ADMOB);
        if (orderedAds.ContainsKey(AdCompany.Admob))
        {
            orderedAds[AdCompany.Admob].isRewardedReady = false;
        }
        odulluReklamCekiyorum = false;
    }

    /// <summary>
    /// Opening consumes the loaded ad, so it is marked not ready; the completion flag stays false
    /// until the reward event arrives.
    /// </summary>
    private void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        Custom.DebugLog("ADMOB REWARDED OPENED", Custom.DebugType.ADMOB);
        Admob_rewardedCompleted = false;
        odulluReklamCekiyorum = false;
        orderedAds[AdCompany.Admob].isRewardedReady = false;
    }

    private void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        Custom.DebugLog("ADMOB REWARDED STARTED", Custom.DebugType.ADMOB);
        Admob_rewardedCompleted = false;
        odulluReklamCekiyorum = false;
        orderedAds[AdCompany.Admob].isRewardedReady = false;
    }

    /// <summary>
    /// The only place Admob_rewardedCompleted becomes true; opening and starting reset it to false
    /// before this can fire.
    /// </summary>
    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        Admob_rewardedCompleted = true;
        Custom.DebugLog("ADMOB REWARDED TAMAMEN IZLENDi", Custom.DebugType.ADMOB);
        odulluReklamCekiyorum = false;
        orderedAds[AdCompany.Admob].isRewardedReady = false;
    }

    /// <summary>
    /// For example a user who closes before the reward event leaves the flag false and the level
    /// ends through RewardedNotCompleted.
    /// </summary>
    private void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        Custom.DebugLog("ADMOB REWARDED CLOSED: is Completed:  " + Admob_rewardedCompleted, Custom.DebugType.ADMOB);
        orderedAds[AdCompany.Admob].isRewardedReady = false;
        if (Admob_rewardedCompleted)
        {
            RewardedCompleted();
        }
        else
        {
            RewardedNotCompleted();
        }
    }

    /// <summary>
    /// Takes no action; the reward decision rests on the rewarded and closed handlers.
    /// </summary>
    private void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
    }

    //ADMOB INTERSTITIAL

    public void Admob_PrepareInterstitial()
    {
        // Logs only; the test device id is still passed to the request below either way.
        if (string.IsNullOrEmpty(tablet))
        {
            Custom.DebugLog("TEST DEVICE EKLENMEMIS", Custom.DebugType.ADMOB);
        }

        if (!orderedAds.ContainsKey(AdCompany.Admob))
        {
            interstitialCekiyorum = false;
            return;
        }
        // Each call builds a new InterstitialAd with the configured unit id and starts loading it;
        // the handlers attached next clear interstitialCekiyorum when loading ends.
        admobInterstitial = new InterstitialAd(orderedAds[AdCompany.Admob].interstitialUnitId);
        AdRequest requestAdmobInterstitial = new AdRequest.Builder().AddTestDevice(tablet).Build();
        admobInterstitial.LoadAd(requestAdmobInterstitial);

        // Called when an ad request has successfully loaded.
        admobInterstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        admobInterstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when the ad is closed.
        admobInterstitial.OnAdClosed += HandleInterstitialClosed;
    }

    /// <summary>
    /// Runs the caller's action and drops the used interstitial so the next prepare builds a fresh
    /// one.
    /// </summary>
    private void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        ExecuteInterstitialAction();
        admobInterstitial = null;
        interstitialCekiyorum = false;
        orderedAds[AdCompany.Admob].isInterstitialReady = false;
    }

    /// <summary>
    /// Marks AdMob's interstitial ready and releases the waiting coroutine.
    /// </summary>
    private void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        if (orderedAds.ContainsKey(AdCompany.Admob))
        {
            orderedAds[AdCompany.Admob].isInterstitialReady = true;
        }
        interstitialCekiyorum = false;
    }

    /// <summary>
    /// Marks it not ready and releases the coroutine so the next company is tried.
    /// </summary>
    private void HandleInterstitialFailedToLoad(object sender, System.EventArgs args)
    {
        if (orderedAds.ContainsKey(AdCompany.Admob))
        {
            orderedAds[AdCompany.Admob].isInterstitialReady = false;
        }
        interstitialCekiyorum = false;
    }

    /// <summary>
    /// Shows the prepared AdMob interstitial if the company is listed and enabled; the caller's
    /// action runs from HandleInterstitialClosed once the ad closes.
    /// </summary>
    public void Admob_ShowInterstitial()
    {
        if (string.IsNullOrEmpty(tablet))
        {
            Custom.DebugLog("TEST DEVICE EKLENMEMIS", Custom.DebugType.ADMOB);
        }

        if (!orderedAds.ContainsKey(AdCompany.Admob))
        {
            ExecuteInterstitialAction();
            return;
        }

        if (!orderedAds[AdCompany.Admob].interstitial)
        {
            orderedAds[AdCompany.Admob].isInterstitialReady = false;
            ExecuteInterstitialAction();
            return;
        }

        if (admobInterstitial == null)
        {
            orderedAds[AdCompany.Admob].isInterstitialReady = false;
            ExecuteInterstitialAction();
        }

        if (!admobInterstitial.IsLoaded())
        {
            orderedAds[AdCompany.Admob].isInterstitialReady = false;
            ExecuteInterstitialAction();
            return;
        }
        // The caller's action is not run here; HandleInterstitialClosed runs it after the ad is
        // dismissed.
        admobInterstitial.Show();
    }


    #endregion
    /////////////////////////////////////// CHARTBOOST ///////////////////////////////////////////

    void OnEnable()
    {
        // Chartboost events are static, so they are wired as soon as the component is enabled,
        // independent of the server list.
        Chartboost_SetupDelegates();
    }

    /// <summary>
    /// Unsubscribes every Chartboost handler so the static events stop calling into this destroyed
    /// instance, and clears the guard so a new instance can subscribe.
    /// </summary>
    void OnDestroy()
    {
        chartboostSetted = false;
        //INTERSTITIAL DELEGATES
        Chartboost.didDismissInterstitial -= Chartboost_DidDismissInterstitial;
        Chartboost.didCloseInterstitial -= Chartboost_DidCloseInterstitial;
        Chartboost.didFailToLoadInterstitial -= Chartboost_DidFailToLoadInterstitial;
        Chartboost.didCacheInterstitial -= Chartboost_DidCacheInterstitial;

        //REWARDED DELEGATES
        Chartboost.didCacheRewardedVideo -= Chartboost_DidCacheRewardedVideo;
        Chartboost.didCompleteRewardedVideo -= Chartboost_DidCompleteRewardedVideo;
        Chartboost.didFailToLoadRewardedVideo -= Chartboost_DidFailToLoadRewardedVideo;
        Chartboost.didClickRewardedVideo -= Chartboost_DidClickRewardedVideo;
        Chartboost.didDismissRewardedVideo -= Chartboost_DidDismissRewardedVideo;
    }

    /// <summary>
    /// Subscribes all Chartboost interstitial and rewarded handlers once; the guard makes later
    /// calls return immediately.
    /// </summary>
    private void Chartboost_SetupDelegates()
    {
        if (chartboostSetted)
            return;
        chartboostSetted = true;
        //INTERSTITIAL DELEGATES
        Chartboost.didDismissInterstitial += Chartboost_DidDismissInterstitial;
        Chartboost.didCloseInterstitial += Chartboost_DidCloseInterstitial;
        Chartboost.didFailToLoadInterstitial += Chartboost_DidFailToLoadInterstitial;
        Chartboost.didCacheInterstitial += Chartboost_DidCacheInterstitial;
        
        //REWARDED DELEGATES
        Chartboost.didCacheRewardedVideo += Chartboost_DidCacheRewardedVideo;
        Chartboost.didCompleteRewardedVideo += Chartboost_DidCompleteRewardedVideo;
        Chartboost.didFailToLoadRewardedVideo += Chartboost_DidFailToLoadRewardedVideo;
        Chartboost.didClickRewardedVideo += Chartboost_DidClickRewardedVideo;
        Chartboost.didDismissRewardedVideo += Chartboost_DidDismissRewardedVideo;

    }

    #region CHARTBOOST REWARDED
    /// <summary>
    /// Marks Chartboost rewarded ready and releases the waiting coroutine; the flag is cleared even
    /// when Chartboost is not listed.
    /// </summary>
    private void Chartboost_DidCacheRewardedVideo(CBLocation location)
    {
        if (orderedAds.ContainsKey(AdCompany.Chartboost))
        {
            orderedAds[AdCompany.Chartboost].isRewardedReady = true;
            Custom.DebugLog("Chartboost_DidCacheRewardedVideo()", Custom.DebugType.CHARTBOOST);
        }
        odulluReklamCekiyorum = false;
    } 

    /// <summary>
    /// Marks Chartboost rewarded not ready and releases the coroutine so the next company is tried.
    /// </summary>
    private void Chartboost_DidFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        Chartboost_rewardedVideoCompleted = false;
        if (orderedAds.ContainsKey(AdCompany.Chartboost))
        {
            orderedAds[AdCompany.Chartboost].isRewardedReady = false;
            Custom.DebugLog("Chartboost_DidFailToLoadRewardedVideo() Location: " + location + " Error:" + error, Custom.DebugType.CHARTBOOST);
        }
        odulluReklamCekiyorum = false;
    }

    /// <summary>
    /// Records that the reward was earned; the dismiss handler turns this into RewardedCompleted.
    /// </summary>
    private void Chartboost_DidCompleteRewardedVideo(CBLocation location, int reward)
    {
        Custom.DebugLog("Chartboost_DidCompleteRewardedVideo Location: " + location + " reward:" + reward, Custom.DebugType.CHARTBOOST);
        Chartboost_rewardedVideoCompleted = true;
        orderedAds[AdCompany.Chartboost].isRewardedReady = false;
    }

    /// <summary>
    /// Logging only; clicking has no effect on the reward outcome.
    /// </summary>
    private void Chartboost_DidClickRewardedVideo(CBLocation location)
    {
        Custom.DebugLog("Chartboost_DidClickRewardedVideo Location: " + location, Custom.DebugType.CHARTBOOST);
    }

    /// <summary>
    /// Completed videos continue the game, anything else ends the level through
    /// RewardedNotCompleted.
    /// </summary>
    private void Chartboost_DidDismissRewardedVideo(CBLocation location)
    {
        Custom.DebugLog("Chartboost_DidDismissRewardedVideo Location: " + location, Custom.DebugType.CHARTBOOST);
        if (Chartboost_rewardedVideoCompleted)
        {
            RewardedCompleted();
        }
        else
        {
            RewardedNotCompleted();
        }
        // Reset after use so the next video starts as not completed.
        Chartboost_rewardedVideoCompleted = false;
        orderedAds[AdCompany.Chartboost].isRewardedReady = false;
    }

    /// <summary>
    /// With manual caching, an uncached location is requested here and the coroutine keeps waiting
    /// for the cache or fail event; an already cached one is marked ready at once.
    /// </summary>
    public void Chartboost_PrepareRewarded()
    {
        Custom.DebugLog("Chartboost_PrepareRewarded CALIStI", Custom.DebugType.ADS);
        if (!orderedAds.ContainsKey(AdCompany.Chartboost))
        {
            odulluReklamCekiyorum = false;
            return;
        }

        if (!orderedAds[AdCompany.Chartboost].rewarded)
        {
            orderedAds[AdCompany.Chartboost].isRewardedReady = false;
            odulluReklamCekiyorum = false;
            return;
        }
        // The location is looked up by name from the configured rewarded unit id.
        if (!Chartboost.hasRewardedVideo(CBLocation.locationFromName(orderedAds[AdCompany.Chartboost].rewardedUnitId)))
        {
            Chartboost.cacheRewardedVideo(CBLocation.locationFromName(orderedAds[AdCompany.Chartboost].rewardedUnitId));
        }
        else
        {
            orderedAds[AdCompany.Chartboost].isRewardedReady = true;
            odulluReklamCekiyorum = false;
        }
    }

    /// <summary>
    /// Shows the Chartboost rewarded video after checking the company is listed, enabled and
    /// cached; each failed check reports failure.
    /// </summary>
    public void Chartboost_ShowRewardedAd()
    {
        Chartboost_rewardedVideoCompleted = false;
        if (!orderedAds.ContainsKey(AdCompany.Chartboost))
        {
            RewardedFailed();
            return;
        }

        if (!orderedAds[AdCompany.Chartboost].rewarded)
        {
            orderedAds[AdCompany.Chartboost].isRewardedReady = false;
            RewardedFailed();
            return;
        }

        if (!Chartboost.hasRewardedVideo(CBLocation.locationFromName(orderedAds[AdCompany.Chartboost].rewardedUnitId)))
        {
            orderedAds[AdCompany.Chartboost].isRewardedReady = false;
            RewardedFailed();
            return;
        }

        // The reward result arrives through the complete and dismiss events.
        Chartboost.showRewardedVideo(CBLocation.locationFromName(orderedAds[AdCompany.Chartboost].rewardedUnitId));
        orderedAds[AdCompany.Chartboost].isRewardedReady = false;
    }
    #endregion
    #region CHARTBOOST INTERSTITIAL
    /// <summary>
    /// Clears readiness and the fetching flag, then runs the caller's action to continue the game.
    /// </summary>
    void Chartboost_DidDismissInterstitial(CBLocation location)
    {
        if (orderedAds.ContainsKey(AdCompany.Chartboost))
        {
            orderedAds[AdCompany.Chartboost].isInterstitialReady = false;
            Custom.DebugLog("Chartboost_DidDismissInterstitial()", Custom.DebugType.CHARTBOOST);
        }
        interstitialCekiyorum = false;
        ExecuteInterstitialAction();
    }

    /// <summary>
    /// Does the same as the dismiss handler for the close event.
    /// </summary>
    void Chartboost_DidCloseInterstitial(CBLocation location)
    {
        if (orderedAds.ContainsKey(AdCompany.Chartboost))
        {
            orderedAds[AdCompany.Chartboost].isInterstitialReady = false;
            Custom.DebugLog("Chartboost_DidCloseInterstitial()", Custom.DebugType.CHARTBOOST);
        }
        interstitialCekiyorum = false;
        ExecuteInterstitialAction();
    }

    /// <summary>
    /// Marks the Chartboost interstitial ready and releases the waiting coroutine.
    /// </summary>
    void Chartboost_DidCacheInterstitial(CBLocation location)
    {
        if (orderedAds.ContainsKey(AdCompany.Chartboost))
        {
            orderedAds[AdCompany.Chartboost].isInterstitialReady = true;
            Custom.DebugLog("Chartboost_DidCacheInterstitial()", Custom.DebugType.CHARTBOOST);
        }
        interstitialCekiyorum = false;
    }
    /// <summary>
    /// Marks it not ready and releases the coroutine so the next company is tried.
    /// </summary>
    void Chartboost_DidFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        if (orderedAds.ContainsKey(AdCompany.Chartboost))
        {
            orderedAds[AdCompany.Chartboost].isInterstitialReady = false;
            Custom.DebugLog("Chartboost_DidFailToLoadInterstitial()", Custom.DebugType.CHARTBOOST);
        }
        interstitialCekiyorum = false;
    }

    /// <summary>
    /// Picks a location, requests caching when it has nothing cached, and otherwise marks the
    /// interstitial ready straight away.
    /// </summary>
    public void Chartboost_PrepareInterstitial()
    {
        if (!orderedAds.ContainsKey(AdCompany.Chartboost))
        {
            interstitialCekiyorum = false;
            return;
        }

        if (!orderedAds[AdCompany.Chartboost].interstitial)
        {
            orderedAds[AdCompany.Chartboost].isInterstitialReady = false;
            interstitialCekiyorum = false;
            return;
        }

        string interstitialUnitId = orderedAds[AdCompany.Chartboost].interstitialUnitId;
        // Random.Range with int arguments excludes the upper bound, giving 0 to 99; values 51 to
        // 99 choose the static_interstitial location, 49 chances in 100, otherwise the configured
        // unit id is used.
        if (Random.Range(0, 100) > 50)
            interstitialUnitId = chartboost_staticInterstitial;

        // When nothing is cached the fetching flag stays set until the cache or fail event
        // arrives.
        if (!Chartboost.hasInterstitial(CBLocation.locationFromName(interstitialUnitId)))
        {
            Chartboost.cacheInterstitial(CBLocation.locationFromName(interstitialUnitId));
        }
        else
        {
            orderedAds[AdCompany.Chartboost].isInterstitialReady = true;
            interstitialCekiyorum = false;
        }
    }

    /// <summary>
    /// Shows the Chartboost interstitial at the configured unit id location when listed, enabled
    /// and cached; any other case runs the caller's action at once.
    /// </summary>
    public void Chartboost_ShowInterstitial()
    {
        if (!orderedAds.ContainsKey(AdCompany.Chartboost))
        {
            ExecuteInterstitialAction();
            return;
        }

        if (!orderedAds[AdCompany.Chartboost].interstitial)
        {
            orderedAds[AdCompany.Chartboost].isInterstitialReady = false;
            ExecuteInterstitialAction();
            return;
        }

        if (!Chartboost.hasInterstitial(CBLocation.locationFromName(orderedAds[AdCompany.Chartboost].interstitialUnitId)))
        {
            orderedAds[AdCompany.Chartboost].isInterstitialReady = false;
            ExecuteInterstitialAction();
            return;
        }

        // The caller's action runs later from the dismiss or close event.
        Chartboost.showInterstitial(CBLocation.locationFromName(orderedAds[AdCompany.Chartboost].interstitialUnitId));
        orderedAds[AdCompany.Chartboost].isInterstitialReady = false;
    }
    #endregion
}
