/*
 * Runs the state shown after the player dies: an upgrade screen where runes buy levels of three
 * bonuses, a reset-progress confirmation, a continue button that reloads the level, and an
 * optional ad fetched over HTTP. BeginGs instantiates the HUD, caches its child components by name
 * and fills the texts. UpdateGs turns each tap or click into a raycast and dispatches on the hit
 * object's name. EndGs destroys the HUD. The ad is fetched by two chained coroutines at most once
 * per process, tracked by a static flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeadGs : GameState {
    /// <summary>
    /// Prefabs instantiated by this state; the m-prefixed fields below hold the live copies and
    /// components found inside them.
    /// </summary>
    public GameObject UpgradeHUD;
    public GameObject ConfirmHUD;

    private GameObject mUpgradeHUD = null;
    private TextMesh mRuneCount;
    private TextMesh mLevelBonusDistance;
    private TextMesh mLevelBonusRange;
    private TextMesh mLevelBonusLife;
    private TextMesh mPriceBonusDistance;
    private TextMesh mPriceBonusRange;
    private TextMesh mPriceBonusLife;
    private MeshRenderer mButtonBonusDistance;
    private MeshRenderer mButtonBonusRange;
    private MeshRenderer mButtonBonusLife;
    private BoxCollider mColliderBonusDistance;
    private BoxCollider mColliderBonusRange;
    private BoxCollider mColliderBonusLife;
    private TextMesh mLastRunDistance;
    /// <summary>
    /// Original texts of the three info labels. They are kept because UpdateTexts overwrites those
    /// labels and needs the template each time it reformats them.
    /// </summary>
    private string mBeginAtInitText;
    private string mRangeInitText;
    private string mLifeInitText;
    /// <summary>
    /// Image URL and click-through link of the current ad; an empty image URL means no ad is
    /// active.
    /// </summary>
    private string mAdImage;
    private string mAdLink;
    private GameObject mConfirmHUD = null;

    /// <summary>
    /// Static, so it survives the scene reload done by ContinueBtn, and the ad download starts only
    /// on the first death in the process.
    /// </summary>
    private static bool msAdAlreadyShown = false;

    /// <summary>
    /// Nothing is set up without an UpgradeHUD prefab. UpdateGs and UpdateTexts rely on the fields
    /// cached here, so the prefab must contain every named child looked up below.
    /// </summary>
    public override void BeginGs() {
        if(UpgradeHUD != null) {
            mUpgradeHUD = Object.Instantiate(UpgradeHUD) as GameObject;

            mRuneCount = mUpgradeHUD.transform.FindChild("RuneCount").gameObject.GetComponent<TextMesh>();

            mLevelBonusDistance = mUpgradeHUD.transform.FindChild("BonusDistLevel").gameObject.GetComponent<TextMesh>();
            mPriceBonusDistance = mUpgradeHUD.transform.FindChild("BonusDistPrice").gameObject.GetComponent<TextMesh>();
            mButtonBonusDistance = mUpgradeHUD.transform.FindChild("BonusDistButton").gameObject.GetComponent<MeshRenderer>();
            mColliderBonusDistance = mUpgradeHUD.transform.FindChild("BonusDistButton").gameObject.GetComponent<BoxCollider>();

            mLevelBonusRange = mUpgradeHUD.transform.FindChild("BonusRangeLevel").gameObject.GetComponent<TextMesh>();
            mPriceBonusRange = mUpgradeHUD.transform.FindChild("BonusRangePrice").gameObject.GetComponent<TextMesh>();
            mButtonBonusRange = mUpgradeHUD.transform.FindChild("BonusRangeButton").gameObject.GetComponent<MeshRenderer>();
            mColliderBonusRange = mUpgradeHUD.transform.FindChild("BonusRangeButton").gameObject.GetComponent<BoxCollider>();

            mLevelBonusLife = mUpgradeHUD.transform.FindChild("BonusLifeLevel").gameObject.GetComponent<TextMesh>();
            mPriceBonusLife = mUpgradeHUD.transform.FindChild("BonusLifePrice").gameObject.GetComponent<TextMesh>();
            mButtonBonusLife = mUpgradeHUD.transform.FindChild("BonusLifeButton").gameObject.GetComponent<MeshRenderer>();
            mColliderBonusLife = mUpgradeHUD.transform.FindChild("BonusLifeButton").gameObject.GetComponent<BoxCollider>();

            mBeginAtInitText = mUpgradeHUD.transform.FindChild("TXT_CheckPoint_Info").gameObject.GetComponent<TextMesh>().text;
            mRangeInitText = mUpgradeHUD.transform.FindChild("TXT_Power_Info").gameObject.GetComponent<TextMesh>().text;
            mLifeInitText = mUpgradeHUD.transform.FindChild("TXT_Life_Info").gameObject.GetComponent<TextMesh>().text;
            mLastRunDistance = mUpgradeHUD.transform.FindChild("LastRunDistance").gameObject.GetComponent<TextMesh>();

            UpdateTexts();
            DarkSocial.UpdateSocialIfConnected();

            if (msAdAlreadyShown == false)
                StartCoroutine("DownloadAdInfo");
        }
    }

    // Ads !
    bool AdIsVisible() {
        // Returns true as soon as DownloadAdInfo has parsed an image URL, which happens before the
        // texture has arrived and before ShowAd runs.
        return !string.IsNullOrEmpty(mAdImage);
    }

    /// <summary>
    /// The ad and its close cross are scene objects found by name. The ad gets the texture and has
    /// both its renderer and collider enabled, while the cross only has its collider enabled.
    /// </summary>
    void ShowAd(Texture tex) {
        GameObject ad = GameObject.Find("PubFromInternet");
        ad.GetComponent<Renderer>().material.mainTexture = tex;
        ad.GetComponent<Collider>().enabled = true;
        ad.GetComponent<Renderer>().enabled = true;

        GameObject adCross = GameObject.Find("PubFromInternetCross");
        adCross.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Clearing mAdImage is what makes AdIsVisible return false, which sends taps back to the
    /// upgrade buttons.
    /// </summary>
    void HideAd() {
        mAdImage = string.Empty;
        mAdLink = string.Empty;

        GameObject ad = GameObject.Find("PubFromInternet");
        ad.GetComponent<Renderer>().enabled = false;
        ad.GetComponent<Collider>().enabled = false;


        GameObject adCross = GameObject.Find("PubFromInternetCross");
        adCross.GetComponent<Collider>().enabled = false;
    }

    IEnumerator DownloadAdInfo() {
        // The flag is set before the request is made, so a failed or empty response still counts
        // as shown.
        msAdAlreadyShown = true;

        // Hides the ad objects and clears both strings before anything is known about the
        // response.
        HideAd();

        string platform = "android";

        WWW www = new WWW("http://www.ads-host.example/game/ad.php?platform=" + platform);
        yield return www;
        string page = www.text;

        // The response must split into exactly two non-empty lines, the image URL and then the
        // link. Any other shape leaves no ad.
        if (page != string.Empty) {
            string[] lines = page.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length == 2) {
                mAdImage = lines[0];
                mAdLink = lines[1];

                StartCoroutine("DownloadAdImage");
            }
        }
    }

    /// <summary>
    /// Downloads the texture from mAdImage, and ShowAd is called only when the texture has a
    /// positive width and height.
    /// </summary>
    IEnumerator DownloadAdImage() {
        WWW www = new WWW(mAdImage);
        yield return www;
        Texture tex = www.texture;
          
        if (tex != null && tex.width > 0 && tex.height > 0)
            ShowAd(tex);
    }

    /// <summary>
    /// Shows the level as "current/max" and enables the button, then greys and disables it when the
    /// next level is unaffordable or the maximum is reached. A disabled collider is skipped by the
    /// raycast in UpdateGs, so that purchase cannot be tapped. For example, level 2 of 5 costing
    /// 300 with 250 runes shows "2/5", "300" and a grey button.
    /// </summary>
    public void HandleBonusText(TextMesh lvl, TextMesh price, MeshRenderer btn, BoxCollider col, int currentLevel, int upgradePrice, int maxlevels) {
        lvl.text = string.Format("{0}/{1}", currentLevel, maxlevels);
        btn.material.SetColor("_TintColor", Color.white);
        col.enabled = true;

        if (currentLevel < maxlevels) {
            price.text = upgradePrice.ToString();
            if (Stats.RuneCount < upgradePrice) {
                btn.material.SetColor("_TintColor", Color.gray);
                col.enabled = false;
            }
        } else {
            // At the maximum, for example 5 of 5, the price label reads "Max !" and the button
            // stays disabled whatever the rune count.
            price.text = "Max !";
            btn.material.SetColor("_TintColor", Color.gray);
            col.enabled = false;
        }
    }

    /// <summary>
    /// Labels without a "{0}" placeholder are returned unchanged.
    /// </summary>
    private string FormatLabel(string label, int value) {
        if (label.Contains("{0}"))
            return string.Format(label, value);
        return label;
    }

    /// <summary>
    /// Each bonus is shown with the price and effect of the next level (current level + 1), since
    /// that is what a tap would buy.
    /// </summary>
    public void UpdateTexts() {
        mRuneCount.text = Stats.RuneCount.ToString();

        HandleBonusText(
            mLevelBonusDistance, 
            mPriceBonusDistance, 
            mButtonBonusDistance, 
            mColliderBonusDistance, 
            Stats.LevelBonusDistance, 
            Stats.GetLevelBonusDistancePrice(Stats.LevelBonusDistance+1),
            Stats.GetLevelBonusDistanceCount());

        HandleBonusText(
            mLevelBonusRange, 
            mPriceBonusRange, 
            mButtonBonusRange, 
            mColliderBonusRange, 
            Stats.LevelBonusRange, 
            Stats.GetLevelBonusRangePrice(Stats.LevelBonusRange+1),
            Stats.GetLevelBonusRangeCount());

        HandleBonusText(
            mLevelBonusLife, 
            mPriceBonusLife, 
            mButtonBonusLife, 
            mColliderBonusLife, 
            Stats.LevelBonusLife, 
            Stats.GetLevelBonusLifePrice(Stats.LevelBonusLife+1),
            Stats.GetLevelBonusLifeCount());

        // Rewrites the info labels from the saved templates, truncating each next-level effect to
        // int.
        mUpgradeHUD.transform.FindChild("TXT_CheckPoint_Info").gameObject.GetComponent<TextMesh>().text = FormatLabel(mBeginAtInitText, (int)Stats.GetLevelBonusDistanceEffect(Stats.LevelBonusDistance+1));
        mUpgradeHUD.transform.FindChild("TXT_Power_Info").gameObject.GetComponent<TextMesh>().text = FormatLabel(mRangeInitText, (int)Stats.GetLevelBonusRangeEffect(Stats.LevelBonusRange+1));
        mUpgradeHUD.transform.FindChild("TXT_Life_Info").gameObject.GetComponent<TextMesh>().text = FormatLabel(mLifeInitText, (int)Stats.GetLevelBonusLifeEffect(Stats.LevelBonusLife+1));

        mLastRunDistance.text = string.Format("Your run : {0}m", (int)Stats.Distance);
    }

    /// <summary>
    /// Every frame in this state, regular enemies are killed and bosses are destroyed.
    /// </summary>
    public override void UpdateGs() {
        Ennemy.KillAll();
        EnnemyBoss.DestroyAllNow();

        // Reacts only on the first frame of a touch or a left mouse press. The mouse position
        // overrides the touch position when both occur.
        if((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            || Input.GetKeyDown(KeyCode.Mouse0)) {
            Vector3 pos = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Vector3.zero;
            if(Input.GetKeyDown(KeyCode.Mouse0)) {
                pos.x = Input.mousePosition.x;
                pos.y = Input.mousePosition.y;
            }
            // Rays are cast from the last camera in Camera.allCameras.
            Camera cam = Camera.allCameras[Camera.allCameras.Length - 1];
            Ray ray = cam.ScreenPointToRay(pos);

            RaycastHit hit;
            if(Physics.Raycast(ray, out hit)) {
                GameObject obj = hit.collider.gameObject;
                string name = obj.name;

                // Taps are routed in priority order. While an ad is active, only the ad and its
                // cross respond. Otherwise the upgrade buttons respond when no confirmation is
                // open, and the confirmation responds when it is.
                if(AdIsVisible()) {
                    if(name == "PubFromInternet") {
                        Application.OpenURL(mAdLink);
                        HideAd();
                    }
                    if(name == "PubFromInternetCross") {
                        HideAd();
                    }
                } else if(mConfirmHUD == null) {
                    if(name == "BonusDistButton") {
                        // Each purchase checks runes against the next level's price, then spends
                        // them, raises the level and saves it under a PlayerPrefs key. UpdateTexts
                        // runs even when the purchase fails.
                        int nextLvl = Stats.LevelBonusDistance+1;
                        int price = Stats.GetLevelBonusDistancePrice(nextLvl);
                        if(Stats.RuneCount >= price) {
                            Bouncer.BounceGo(obj);
                            Stats.SpendRunes(price);
                            Stats.LevelBonusDistance++;
                            PlayerPrefs.SetInt("LevelBonusDistance", Stats.LevelBonusDistance);
                        }
                        UpdateTexts();
                    } else if(name == "BonusRangeButton") {
                        int nextLvl = Stats.LevelBonusRange+1;
                        int price = Stats.GetLevelBonusRangePrice(nextLvl);
                        if(Stats.RuneCount >= price) {
                            Bouncer.BounceGo(obj);
                            Stats.SpendRunes(price);
                            Stats.LevelBonusRange++;
                            PlayerPrefs.SetInt("LevelBonusRange", Stats.LevelBonusRange);
                        }
                        UpdateTexts();
                    } else if(name == "BonusLifeButton") {
                        int nextLvl = Stats.LevelBonusLife+1;
                        int price = Stats.GetLevelBonusLifePrice(nextLvl);
                        if(Stats.RuneCount >= price) {
                            Bouncer.BounceGo(obj);
                            Stats.SpendRunes(price);
                            Stats.LevelBonusLife++;
                            PlayerPrefs.SetInt("LevelBonusLife", Stats.LevelBonusLife);
                        }
                        UpdateTexts();
                    } else if(name == "ContinueBtn") 
                    {
                        // Got to save music seek before reload
                        Stats.MusicSeek = GameObject.Find("AUDIO/Music_DarkG").GetComponent<AudioSource>().time;
                        // Reloading the current scene restarts play, while static state such as
                        // msAdAlreadyShown carries over.
                        Application.LoadLevel(Application.loadedLevel);
                    } else if(name == "TEMP_ResetBtn") {
                        Bouncer.BounceGo(obj);
                        // Creating mConfirmHUD switches later taps to the confirmation branch
                        // below.
                        mConfirmHUD = (GameObject)Object.Instantiate(ConfirmHUD);
                    }
                } else {
                    // Any hit while the confirmation is open closes it, but only ConfirmOk also
                    // resets progress and refreshes the texts.
                    if(name == "ConfirmOk") {
                        Bouncer.BounceGo(obj);
                        Stats.ReclaimAllCoinsAndResetProgress();
                        UpdateTexts();
                    } else if(name == "ConfirmCancel") {
                        Bouncer.BounceGo(obj);
                    }
                    Object.Destroy(mConfirmHUD);
                    mConfirmHUD = null;
                }
            }
        }
    }

    public override void DrawGs() {
    }

    /// <summary>
    /// Destroys the HUD instance, which is created again on the next BeginGs.
    /// </summary>
    public override void EndGs() {
        if(mUpgradeHUD != null) {
            Object.Destroy(mUpgradeHUD);
            mUpgradeHUD = null;
        }
    }
}
