/*
 * Runs the top button bar of the Other menu. Awake makes sure a scroller tagged
 * OtherTopButtonScroller exists, and Start, which Unity runs after Awake, fills it with buttons
 * whose callbacks are this component's ChangeTo methods and replaces the chat button. Update keeps
 * the Emblem attention badge in step with the number of available emblem items. Most ChangeTo
 * methods first call Destroy, which removes the scroller, the chat button and this object, and
 * then create a target page manager by name or reuse an existing one.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MonoOtherTopButtonManager : MonoBehaviour
{
    /// <summary>
    /// Text IDs passed to TopButton together with each icon path and button name.
    /// </summary>
    [NonSerialized]
    public static int HANDBOOK_TEXT_ID = 10125;

    [NonSerialized]
    public static int SETUP_TEXT_ID = 10126;

    [NonSerialized]
    public static int EMBLEM_TEXT_ID = 10876;

    [NonSerialized]
    public static int FEEDBACK_TEXT_ID = 10228;

    [NonSerialized]
    public static int WIKI_TEXT_ID = 10233;

    [NonSerialized]
    public static int STORE_TEXT_ID = 10047;

    [NonSerialized]
    public static int BROADCAST_TEXT_ID = 10279;

    [NonSerialized]
    public static int ACHIEVEMENT_TEXT_ID = 10288;

    [NonSerialized]
    public static int BONUS_TEXT_ID = 10300;

    [NonSerialized]
    public static int VIP_TEXT_ID = 10934;

    /// <summary>
    /// Web view insets read as x left, y top, z right and w bottom. ChangeToBroadcast picks one by
    /// aspect category. Default and Wide hold equal values, and Standard differs only in its top
    /// inset.
    /// </summary>
    [NonSerialized]
    private static Vector4 DefaultWebViewRatio = new Vector4((float)0, 0.2375f, (float)0, (float)0);

    [NonSerialized]
    private static Vector4 WideWebViewRatio = new Vector4((float)0, 0.2375f, (float)0, (float)0);

    [NonSerialized]
    private static Vector4 StandardWebViewRatio = new Vector4((float)0, 0.1914f, (float)0, (float)0);

    /// <summary>
    /// Creating the scroller here lets Start find it by tag. The rename removes the "(Clone)"
    /// suffix that Unity adds to instantiated objects.
    /// </summary>
    public virtual void Awake()
    {
        if (GameObject.FindWithTag("OtherTopButtonScroller") == null)
        {
            UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("MenusV2/General/OtherTopBtnScroller")).name = "OtherTopBtnScroller";
        }
    }

    public virtual void Start()
    {
        // If no scroller is found, no top buttons are added at all. Buttons go in this order:
        // Store, Broadcast, Setup, Handbook, Emblem, optional FeedBack, Wiki, optional Bonus,
        // optional VIP.
        if (GameObject.FindWithTag("OtherTopButtonScroller") != null)
        {
            MonoTopButtonScroller monoTopButtonScroller = (MonoTopButtonScroller)GameObject.FindWithTag("OtherTopButtonScroller").GetComponent(typeof(MonoTopButtonScroller));
            monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToStore), "MenusV2/Machine/TopIcons/Store", STORE_TEXT_ID, "Store", TopButton.FlashRepeatCount));
            monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToBroadcast), "MenusV2/Other/TopIcons/Broadcast", BROADCAST_TEXT_ID, "Broadcast", TopButton.FlashRepeatCount));
            monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToSetup), "MenusV2/Other/TopIcons/Setup", SETUP_TEXT_ID, "Setup", TopButton.FlashRepeatCount));
            monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToHandbook), "MenusV2/Other/TopIcons/Handbook", HANDBOOK_TEXT_ID, "Handbook", TopButton.FlashRepeatCount));
            monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToEmblem), "MenusV2/Other/TopIcons/Emblem", EMBLEM_TEXT_ID, "Emblem", TopButton.FlashRepeatCount));
            // FeedBack is added only when GlobalVars.DefaultTimeoutSeconds equals one of the eight
            // values listed here. Any other value skips it.
            if (GlobalVars.DefaultTimeoutSeconds == GlobalVars.SequenceStep03 || GlobalVars.DefaultTimeoutSeconds == GlobalVars.SequenceStep05 || GlobalVars.DefaultTimeoutSeconds == GlobalVars.SequenceStep04 || GlobalVars.DefaultTimeoutSeconds == GlobalVars.SequenceStep07 || GlobalVars.DefaultTimeoutSeconds == GlobalVars.SequenceStep18 || GlobalVars.DefaultTimeoutSeconds == GlobalVars.SequenceStep31 || GlobalVars.DefaultTimeoutSeconds == GlobalVars.SpecialEventCode44 || GlobalVars.DefaultTimeoutSeconds == GlobalVars.SpecialEventCode42)
            {
                monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToFeedBack), "MenusV2/Other/TopIcons/FeedBack", FEEDBACK_TEXT_ID, "FeedBack", TopButton.FlashRepeatCount));
            }
            monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToWiki), "MenusV2/Other/TopIcons/Wiki", WIKI_TEXT_ID, "Wiki", TopButton.FlashRepeatCount));
            // Checked once, when Start runs, so a later change to the bonus setting does not add
            // or remove this button.
            if (SPGeneralLogic.IsBonusEnabled())
            {
                monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToBonus), "MenusV2/Other/TopIcons/Bonus", BONUS_TEXT_ID, "Bonus", TopButton.FlashRepeatCount));
            }
            // VIP is added only for this single DefaultTimeoutSeconds value.
            if (GlobalVars.DefaultTimeoutSeconds == GlobalVars.SequenceStep20)
            {
                monoTopButtonScroller.AddTopButton(new TopButton(new CompilerGenerated.ButtonCallback(ChangeToVIP), "MenusV2/Other/TopIcons/VIP", VIP_TEXT_ID, "VIP", TopButton.FlashRepeatCount));
            }
        }

        // Removes any chat button left from a previous screen so that it can be recreated below.
        // Unity's Destroy takes effect at the end of the frame, so the old and new buttons can
        // coexist for that frame.
        if (GameObject.FindWithTag("ChatButton") != null)
        {
            UnityEngine.Object.Destroy(GameObject.FindWithTag("ChatButton"));
        }

        // When chat is disabled, the screen ends up with no chat button.
        if (SPGeneralLogic.IsChatEnabled())
        {
            UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("MenusV2/Map/ChatButton"));
        }
    }

    public virtual void Update()
    {
        // While any of these five dialog tags is present, the badge is left as it was.
        if (GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null || GameObject.FindWithTag("GeneralDoubleButtonDialog") != null)
        {
            return;
        }
        GameObject gameObject = GameObject.FindWithTag("OtherTopButtonScroller");
        if (gameObject != null)
        {
            // The badge shows for a positive count and hides for zero or less. For example, 3
            // shows "3", while 10 or 12 shows "N". The blue background is hidden and the plain one
            // shown.
            int count = EmblemGeneralLogic.CountAvailableItems();
            if (count > (int)0)
            {
                gameObject.transform.Find("Emblem/AttentionMark").localScale = Vector3.one;
                gameObject.transform.Find("Emblem/AttentionMark/AttentionBGBlue").localScale = Vector3.zero;
                gameObject.transform.Find("Emblem/AttentionMark/AttentionBG").localScale = Vector3.one;
                CommonMenuUIData.SetTextWithFont(gameObject.transform.Find("Emblem/AttentionMark/AttentionText"), count >= 10 ? "N" : RuntimeServices.op_Addition(string.Empty, (object)count), CommonMenuUIData.ColorGrayMedium, false);
            }
            else
            {
                gameObject.transform.Find("Emblem/AttentionMark").localScale = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Destroy only schedules removal, so the rest of this method still runs. An existing
    /// EquipmentBoxPageManager is reused, and Init is called on it in either case.
    /// </summary>
    public virtual void ChangeToHandbook()
    {
        Destroy();
        if (GameObject.Find("EquipmentBoxPageManager") == null)
        {
            UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentBoxPageManager")).name = "EquipmentBoxPageManager";
        }
        ((MonoEquipmentBoxPageManager)GameObject.Find("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager))).Init(MonoEquipmentBoxPageManager.VIEW_HANDBOOK);
    }

    /// <summary>
    /// No Init follows, so an existing SetupPageManager is left as it is, and a new one starts in
    /// its default state.
    /// </summary>
    public virtual void ChangeToSetup()
    {
        Destroy();
        if (GameObject.Find("SetupPageManager") == null)
        {
            UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("MenusV2/Other/SetupPageManager")).name = "SetupPageManager";
        }
    }

    /// <summary>
    /// Same pattern as ChangeToHandbook: create or reuse EmblemBoxPageManager, then Init it with
    /// FROM_TOP_TO_EMBLEM.
    /// </summary>
    public virtual void ChangeToEmblem()
    {
        Destroy();
        if (GameObject.Find("EmblemBoxPageManager") == null)
        {
            UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("MenusV2/Emblem/EmblemBoxPageManager")).name = "EmblemBoxPageManager";
        }
        ((MonoEmblemBoxPageManager)GameObject.Find("EmblemBoxPageManager").GetComponent(typeof(MonoEmblemBoxPageManager))).Init(MonoEmblemBoxPageManager.FROM_TOP_TO_EMBLEM);
    }

    /// <summary>
    /// Does not call Destroy, so the top bar stays behind the web view. When DefaultRetryCount
    /// equals StateIndex10, an external page opens in the browser instead. Otherwise the view is
    /// created only if no FeedBackWebView exists, so repeated taps do not stack views.
    /// </summary>
    public virtual void ChangeToFeedBack()
    {
        if (GlobalVars.DefaultRetryCount == GlobalVars.StateIndex10)
        {
            Application.OpenURL("https://www.facebook.com/examplegamepage");
        }
        else if (GameObject.Find("FeedBackWebView") == null)
        {
            UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("MenusV2/General/WebViewNotice")).name = "FeedBackWebView";
            // RuntimeServices.op_Addition joins its operands as text. The query carries the build
            // value, the version string, the user ID and the user name, in that order.
            string url = RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://", ServerGeneralLogic.GetFeedbackHost()), "/bbs/plugin.php?id=fb_opinion:main&mod=apply&mobile=2");
            url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition("&build=", GlobalVars.DefaultTimeoutSeconds));
            url = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(url, "&ver="), GlobalVars.GetVersionString()), "&name="), PlayerGeneralLogicV2.GetUserId()), "&username="), AccountGeneralLogic.GetUserName());
            ((MonoWebViewNotice)GameObject.Find("FeedBackWebView").GetComponent(typeof(MonoWebViewNotice))).Url = url;
        }
    }

    /// <summary>
    /// The two StateIndex cases open external pages and leave the top bar in place. Every other
    /// value tears the bar down and opens HelpPageManager, reusing one that already exists.
    /// </summary>
    public virtual void ChangeToWiki()
    {
        if (GlobalVars.DefaultRetryCount == GlobalVars.StateIndex10)
        {
            Application.OpenURL("http://wiki.partner-kr.example");
        }
        else if (GlobalVars.DefaultRetryCount == GlobalVars.StateIndex21)
        {
            Application.OpenURL("http://support.partner-hk.example");
        }
        else
        {
            Destroy();
            if (GameObject.Find("HelpPageManager") == null)
            {
                UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("MenusV2/Other/HelpPageManager")).name = "HelpPageManager";
            }
        }
    }

    /// <summary>
    /// Destroy runs only when IsSupported is true, but OpenStore is called either way, so otherwise
    /// the top bar stays up beneath the store.
    /// </summary>
    public virtual void ChangeToStore()
    {
        if (TheBaseAccountManager.GetInstance().IsSupported())
        {
            Destroy();
        }
        BankGeneralLogicV2.OpenStore(MonoStoreItemBoxPageManager.FROM_OTHER_PAGE);
    }

    /// <summary>
    /// Builds a signed URL from player data and shows it in a WebViewNotice named BroadcastWebView,
    /// with insets chosen by screen aspect. Nothing is created if that view already exists.
    /// </summary>
    public virtual void ChangeToBroadcast()
    {
        Destroy();
        if (GameObject.Find("BroadcastWebView") == null)
        {
            GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)((UnityEngine.Object)AssetBundleDataV2.LoadAsset("MenusV2/General/WebViewNotice") as GameObject));
            gameObject.name = "BroadcastWebView";
            int userId = PlayerGeneralLogicV2.GetUserId();
            // Build value, an underscore, then the server ID. For example, build 20 on server 3
            // gives "20_3".
            string region = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GlobalVars.DefaultTimeoutSeconds, "_"), ServerGeneralLogic.GetServerId());
            string nickName = PlayerGeneralLogicV2.GetNickName();
            int softCoins = PlayerGeneralLogicV2.GetSoftCoins();
            int hardCoins = PlayerGeneralLogicV2.GetHardCoins();
            int timestamp = GlobalVars.GetUnixTimeNow();
            // The key goes into the signed text only and is never placed in the URL.
            int key = (int)CRC32.GetKey();
            // Hashes region, user ID, soft coins, hard coins, timestamp and key, joined with no
            // separators in that order. Reordering these terms changes the sign.
            string sign = EncryptedPlayerPrefsV2.Hash(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(region, userId), softCoins), hardCoins), timestamp), key));
            SuperDebug.Log(2, RuntimeServices.op_Addition("sign=", sign));
            string url = RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://", ServerGeneralLogic.GetWebViewHost()), "/lanrara/hsod2_webview/index.php/broadcastTop/List");
            url = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(url, "?from=other&uid="), userId), "&build="), GlobalVars.DefaultTimeoutSeconds);
            url = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(url, "&region="), region), "&nickname="), WWW.EscapeURL(nickName)), "&scoin="), softCoins), "&hcoin="), hardCoins), "&timestamp="), timestamp), "&sign="), sign);
            Vector4 ratio;
            ratio = default(Vector4);
            // Standard aspect uses the smaller top inset. Wide and every other category get equal
            // insets, because WideWebViewRatio and DefaultWebViewRatio hold the same values.
            if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
            {
                ratio = StandardWebViewRatio;
            }
            else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide)
            {
                ratio = WideWebViewRatio;
            }
            else
            {
                ratio = DefaultWebViewRatio;
            }
            ((MonoWebViewNotice)gameObject.GetComponent(typeof(MonoWebViewNotice))).Url = url;
            ((MonoWebViewNotice)gameObject.GetComponent(typeof(MonoWebViewNotice))).leftRatio = ratio.x;
            ((MonoWebViewNotice)gameObject.GetComponent(typeof(MonoWebViewNotice))).topRatio = ratio.y;
            ((MonoWebViewNotice)gameObject.GetComponent(typeof(MonoWebViewNotice))).rightRatio = ratio.z;
            ((MonoWebViewNotice)gameObject.GetComponent(typeof(MonoWebViewNotice))).bottomRatio = ratio.w;
        }
    }

    /// <summary>
    /// Same pattern as ChangeToEmblem: the BonusPageManager is created or reused, then initialised
    /// with FROM_TOP_TO_BONUS.
    /// </summary>
    public virtual void ChangeToBonus()
    {
        Destroy();
        if (GameObject.Find("BonusPageManager") == null)
        {
            UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("MenusV2/Other/BonusPageManager")).name = "BonusPageManager";
        }
        ((MonoBonusPageManager)GameObject.Find("BonusPageManager").GetComponent(typeof(MonoBonusPageManager))).Init(MonoBonusPageManager.FROM_TOP_TO_BONUS);
    }

    /// <summary>
    /// Unlike Handbook, Emblem and Bonus, Init is called only on a newly created
    /// VIPDetailPageManager, and an existing one is left without a fresh Init. Its origin constant
    /// comes from MonoStoreItemBoxPageManager.
    /// </summary>
    public virtual void ChangeToVIP()
    {
        Destroy();
        if (GameObject.Find("VIPDetailPageManager") == null)
        {
            UnityEngine.Object.Instantiate((UnityEngine.Object)AssetBundleDataV2.LoadAsset("MenusV2/VIP/VIPDetailPageManager")).name = "VIPDetailPageManager";
            ((MonoVIPDetailPageManager)GameObject.Find("VIPDetailPageManager").GetComponent(typeof(MonoVIPDetailPageManager))).Init(MonoStoreItemBoxPageManager.FROM_TOP_TO_VIP);
        }
    }

    /// <summary>
    /// Each FindWithTag returns at most one object, so each call removes at most one scroller and
    /// one chat button. All removals are deferred to the end of the frame.
    /// </summary>
    public virtual void Destroy()
    {
        if (GameObject.FindWithTag("OtherTopButtonScroller") != null)
        {
            UnityEngine.Object.Destroy(GameObject.FindWithTag("OtherTopButtonScroller"));
        }
        if (GameObject.FindWithTag("ChatButton") != null)
        {
            UnityEngine.Object.Destroy(GameObject.FindWithTag("ChatButton"));
        }
        UnityEngine.Object.Destroy(gameObject);
    }
}
