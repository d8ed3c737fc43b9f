/*
 * Fetches a games list and display settings from a server once per app run. It then shows either a
 * game button with the first entry's icon or a fallback message button. The list, settings and
 * cektim are static, so later instances reuse the first fetch in Start. The banner opens through
 * ListeyiGoster, or through OtomatikGoster when the server enabled automatic display and the
 * stored timestamp and count allow it. Gosterdim records each showing in ES2 storage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class VOOyun
{
    public string baslik; // ismini ogrenecez animasyon icin
    public string market_url;
    public string banner_url;
    public string icon_url;
    public Texture2D banner_img;
    public Texture2D icon;
}

public class Oyunlarimiz : MonoBehaviour {
    #region EDITOR_DEGERLERİ
    /// <summary>
    /// Set in Awake, so the instance that awakened last is the one held here.
    /// </summary>
    public static Oyunlarimiz Instance;
    [SerializeField] private OyunlarimizHeaderButon oyunlarimizButonUI; // oyun listesi var mi bakamazsa burasi gorunmez
    [SerializeField] private OyunlarimizListe oyunlarimizBannerUI; // otomatik gosterir
    [SerializeField] private GameObject mesajButon;
    #endregion
    #region DEĞİŞKENLER
    /// <summary>
    /// Set to true once a response arrives, even a failed one. After that, Start uses the cached
    /// state and does not fetch again.
    /// </summary>
    public static bool cektim = false;
    /// <summary>
    /// These defaults stay in effect until the server response overrides them. interval is passed
    /// to Custom.IsPassTime together with the stored timestamp.
    /// </summary>
    private static int interval = 120;
    private static bool otomatik_goster = false;
    private static int max_gosterim = 3;
    // bunlar sunucudan gelecek!
    private static List<VOOyun> oyunListesi = new List<VOOyun>();
    /// <summary>
    /// Counts automatic showings in this run. Gosterdim writes it to storage.
    /// </summary>
    private static int gosterim_sayisi = 0;
    private const string listeyiGosterFunc = "ListeyiGoster";
    /// <summary>
    /// Returns true if either stored key is missing. Otherwise the interval must have passed since
    /// the last showing and the stored count must be below max_gosterim.
    /// </summary>
    bool gosterebilirMİ()
    {
        if (ES2.Exists(Db.oyunlarimiz) == false || ES2.Exists(Db.oyunlarimizGosterim) == false)
            return true;

        return Custom.IsPassTime(ES2.Load<long>(Db.oyunlarimiz),interval) && gosterimSayisiTamam();
    }
    bool gosterimSayisiTamam() // max gosterim yediyse otomatik goremez
    {
        // Example: with max_gosterim 3, a stored count of 2 returns true and a stored count of 3
        // returns false.
        return ES2.Exists(Db.oyunlarimizGosterim) == false || ES2.Load<int>(Db.oyunlarimizGosterim) < max_gosterim;
    }
    void Gosterdim()
    {
        // The timestamp is saved on every showing, but the count is saved only when
        // otomatik_goster is on.
        ES2.Save(Custom.UtcTimestampNow(), Db.oyunlarimiz);
        if(otomatik_goster == true)
        {
            gosterim_sayisi += 1;
            ES2.Save(gosterim_sayisi, Db.oyunlarimizGosterim);
        }
    }
    #endregion

    #region METODLAR
    void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Both views stay hidden until the fetch result, or the cached state, decides which one to
        // show.
        oyunlarimizButonUI.gameObject.SetActive(false);
        oyunlarimizBannerUI.gameObject.SetActive(false);

        // If a fetch already happened, this chooses from the cached list without a new request. It
        // also shows the message button once the showing count has reached its limit.
        if(cektim == true)
        {
            if(oyunListesi.Count == 0 || gosterimSayisiTamam() == false)
                MesajButonuGoster();
            else
                OyunButonGoster();
            return;
        }
        
        StartCoroutine(OyunlariCek());
    }

    // sunucuda oyun varsa yollu oyun yoksa burasi
    void MesajButonuGoster()
    {
        oyunlarimizButonUI.gameObject.SetActive(false);
        mesajButon.SetActive(true);
    }
    void MesajButonuGizle()
    {
        mesajButon.SetActive(false);
    }

    IEnumerator OyunlariCek()
    {
        if (enabled == false)
            yield break;

        // The enabled check above runs only before this two-second wait.
        yield return new WaitForSeconds(2f);
        ServerForm form = new ServerForm();
        form.AddField("v", GameManager.Instance.appVersion);
        form.AddField("bundle", GameManager.Instance.bundle);

        WWWForm wwwForm = new WWWForm(); // istek atacaz

        // The request carries the serialized form under "data" and a token derived from the server
        // signature.
        wwwForm.AddField("data", form.GetForm());
        wwwForm.AddField("token", form.GetToken(GameManager.Instance.serverSignature));
        UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post("http://games.example/Ads/oyunlarimiz.php", wwwForm);
        yield return www.Send();
        // cektim is set before the error check, so a failed request is not retried by later Start
        // calls during this run.
        cektim = true;
        if(GameManager.Instance.CheckWWError(www, Custom.DebugType.ServerSync, false, false))
        {
            MesajButonuGoster();

            StopCoroutine(OyunlariCek());
            yield break;
        }
   
        ServerResponse response = GameManager.Instance.GetServerResponseObj(www.downloadHandler.text);
        if (response == null)
        {
            MesajButonuGoster();
            Custom.DebugLog("OYUNLARiMiZ: SUNUCUDAN CEVAP GELMEDi", Custom.DebugType.None);
            StopCoroutine(OyunlariCek());
            yield break;
        }

        Dictionary<string, object> res = response.data;

        object oyunlarObj = null;
        // Each setting replaces the stored value only when its key is present, so missing keys
        // keep earlier values. The otomatik_goster value is cast directly to bool.
        if (res.TryGetValue("oyunlar", out oyunlarObj))
            oyunListesi = Prime31.Json.decodeObject<List<VOOyun>>(oyunlarObj);

        object intervalObj = null;
        if (res.TryGetValue("interval", out intervalObj))
            interval = Custom.ToInt32(intervalObj);

        object maxGosterimObj = null;
        if (res.TryGetValue("max_gosterim", out maxGosterimObj))
            max_gosterim = Custom.ToInt32(maxGosterimObj);

        object goster = null;
        if (res.TryGetValue("otomatik_goster",out goster))
        {
            otomatik_goster = (bool)goster;
        }

        if (oyunListesi.Count == 0)
            MesajButonuGoster();
        else
            OyunButonGoster();
        yield return null;
    }

    void OyunButonGoster()
    {
        // Only the first list entry is shown, and the list must not be empty. The downloaded icon
        // is kept on the entry, so later calls skip the download.
        VOOyun oyun = oyunListesi[0];
        if (oyun.icon != null)
        {
            OyunButonAc(oyun);
            return;
        }
        StartCoroutine(OyunIconYukle(oyun));  
    }

    IEnumerator OyunIconYukle(VOOyun oyun)
    {
        // The URL is decoded in place on the entry itself.
        oyun.icon_url = Custom.UrlDecode(oyun.icon_url);
        WWW www = new WWW(oyun.icon_url);
        yield return www;
        // A 4x4 placeholder texture is created, and LoadImageIntoTexture resizes it to the
        // downloaded image.
        oyun.icon = new Texture2D(4, 4, TextureFormat.ETC_RGB4, false);
        www.LoadImageIntoTexture(oyun.icon);
        if (oyun.icon == null)
            yield break;
        OyunButonAc(oyun);
    }
    void OyunButonAc(VOOyun oyun)
    {
        oyunlarimizButonUI.Ayarla(oyun);
        oyunlarimizButonUI.gameObject.SetActive(true);
        MesajButonuGizle();
    }

    public IEnumerator OyunBannerYukle(VOOyun oyun, bool hemen_goster = true)
    {
        oyun.banner_url = Custom.UrlDecode(oyun.banner_url);
        WWW www = new WWW(oyun.banner_url);
        yield return www;
        oyun.banner_img = new Texture2D(4, 4, TextureFormat.ETC_RGB4, false);
        www.LoadImageIntoTexture(oyun.banner_img);
        if (oyun.banner_img == null)
            yield break;
        OyunBannerAc(oyun);
    }
    void OyunBannerAc(VOOyun oyun)
    {
        // Cancels any pending delayed ListeyiGoster. The banner opens only while the game button
        // is active in the hierarchy.
        CancelInvoke(listeyiGosterFunc);
        if (oyunlarimizButonUI.gameObject.activeInHierarchy == false)
            return;
        oyunlarimizBannerUI.Ayarla(oyun);
        oyunlarimizBannerUI.gameObject.SetActive(true);
        // Every opening updates the stored timestamp, including ones not triggered automatically.
        Gosterdim(); // otomatik gostereceği icin _> gosterim sayisi +1
    }
    #region USER_SCRIPTS
    public void ListeyiGoster() // oyun butonlari boyle cagiracak
    {
        // Indexes the first entry directly, so the list must not be empty. The downloaded banner
        // is kept on the entry for reuse.
        VOOyun oyun = oyunListesi[0];
        if (oyun.banner_img != null)
        {
            OyunBannerAc(oyun);
            return;
        }
        StartCoroutine(OyunBannerYukle(oyun));
    }

    public void OtomatikGoster()
    {
        // Schedules ListeyiGoster after 0.3 s and also calls it now. If the banner is already
        // cached, it opens immediately and the CancelInvoke in OyunBannerAc removes the scheduled
        // call. If not, the scheduled call may start a second download, and whichever download
        // finishes first cancels any call still pending.
        CancelInvoke(listeyiGosterFunc);
        if (otomatik_goster == false || gosterebilirMİ() == false)
            return;
        Invoke(listeyiGosterFunc, .3f); // biraz bekleyip goster
        ListeyiGoster();
    }
    public void ListeAcildi()
    {
        // Hides the banner when the game button is not shown.
        if(oyunlarimizButonUI.gameObject.activeInHierarchy == false)
            oyunlarimizBannerUI.gameObject.SetActive(false); 
    }

    public void Disable()
    {
        // A fetch or download in progress stops too.
        StopAllCoroutines();
        // Once the component is disabled, a later OyunlariCek exits at its enabled check.
        enabled = false;
    }
    #endregion
    #endregion
}
