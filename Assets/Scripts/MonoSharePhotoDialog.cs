/*
 * Shows a dialog that loads the snapshot saved at FriendGeneralLogicDataV2.PicPersistentPath,
 * shrinks it and writes it back to that file, and displays it on a quad with one share button per
 * platform. ShareManager is a lazily created singleton that picks exactly one platform from
 * GlobalVars.DefaultTimeoutSeconds and wraps it in a BasePlatform. BasePlatform maps a platform
 * type to its name and to static share functions, which it calls through Boo ICallable adapters. A
 * click travels from SharePhotoButton or ShareTextButton to ShareManager, then BasePlatform, then
 * the platform SDK object. The SDK's callbacks return to OnShareResponse, which shows a result
 * dialog or asks for authorization, and to OnOauthResponse, which retries the share.
 */
using System.Collections;
using System.Text.RegularExpressions;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class MonoSharePhotoDialog : MonoBehaviour
{
    /// <summary>
    /// Dialog size in the same units as transform.position; Awake uses the width and height to find
    /// the dialog's edges, and Start uses PhotoHeight as the full height of the photo quad.
    /// </summary>
    private static int DialogWidth = 564;
    private static int DialogHeight = 408;
    private static int PhotoHeight = 390;
    private static int PaddingWidth = 10;
    /// <summary>
    /// Dialog edges as fractions of the screen size, from 0 at the bottom or left to 1 at the top
    /// or right, set once in Awake.
    /// </summary>
    protected float _top;
    protected float _bottom;
    protected float _left;
    protected float _right;
    /// <summary>
    /// One button per entry of ShareManager.GetPlatforms(), in the same order; it stays null until
    /// Start has run, which Update checks for.
    /// </summary>
    private SharePhotoButton[] _shareButton;
    private GeneralShortFunctionButton _backButton;
    private static int SharePhotoShareTitleText = 10280;
    private static int SharePhotoShareDescriptionText = 10281;

    public virtual void Awake()
    {
        // The formula treats position 0 as the screen centre, so half the screen size is added
        // before dividing. Example: screen height 768 and position.y 0 give _top = (384 + 204) /
        // 768 ≈ 0.77 and _bottom = (384 - 204) / 768 ≈ 0.23.
        _top = (GlobalVars.GetScreenHeightForAspect() / 2 + (transform.position.y + DialogHeight / 2)) / GlobalVars.GetScreenHeightForAspect();
        _bottom = (GlobalVars.GetScreenHeightForAspect() / 2 + (transform.position.y - DialogHeight / 2)) / GlobalVars.GetScreenHeightForAspect();
        _left = (GlobalVars.GetScreenWidthForAspect() / 2 + (transform.position.x - DialogWidth / 2)) / GlobalVars.GetScreenWidthForAspect();
        _right = (GlobalVars.GetScreenWidthForAspect() / 2 + (transform.position.x + DialogWidth / 2)) / GlobalVars.GetScreenWidthForAspect();
    }

    /// <summary>
    /// Runs as a coroutine: the buttons and texts are set up at once, then the method pauses at the
    /// WWW load and finishes the image work on a later frame.
    /// </summary>
    public virtual IEnumerator Start()
    {
        BasePlatform[] btnNames = ShareManager.GetInstance().GetPlatforms();
        _shareButton = new SharePhotoButton[btnNames.Length];

        Transform child;
        for (int i = 0; i < btnNames.Length; i++)
        {
            // Each platform needs a child named SharePhotoButton followed by its platform name,
            // for example SharePhotoButtonWeixin.
            child = transform.Find("SharePhotoButton" + btnNames[i].GetPlatformName());
            child.localScale = Vector3.one * 1.4f;
            _shareButton[i] = new SharePhotoButton(child, btnNames[i]);
        }

        // The cancel button closes the dialog through BackCallBack.
        _backButton = new GeneralShortFunctionButton(transform.Find("CancelButton"), new CompilerGenerated.ButtonCallback(BackCallBack));
        CommonMenuUIData.SetTextById(transform.Find("TitleText"), SharePhotoShareTitleText, CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextById(transform.Find("DespText"), SharePhotoShareDescriptionText, CommonMenuUIData.ColorGrayMedium, true);
        CommonMenuUIData.SetTextById(transform.Find("CancelButton/ButtonText"), CommonMenuUIData.TextId10012, CommonMenuUIData.ColorWhite, true);

        // While the wheel is visible, Update ignores all input, so the buttons stay inactive until
        // Hide at the end of this method.
        LoadingWheel.Show();
        WWW www = null;
        // Reads the saved snapshot from local storage through a file URL.
        www = new WWW("file://" + FriendGeneralLogicDataV2.PicPersistentPath);

        yield return www;
        // Width over height of the loaded image, for example 1.333 for 800x600; it sets both the
        // resized size and the quad's shape.
        float ratio = www.texture.width * 1.0f / www.texture.height;
        // Resizes to a height of FriendCountLimit and a width that keeps the aspect ratio,
        // truncated to an int.
        Texture2D newTex = resizeTexture(www.texture, (int)(ratio * FriendGeneralLogicDataV2.FriendCountLimit), FriendGeneralLogicDataV2.FriendCountLimit);

        byte[] bytes = newTex.EncodeToPNG();
        System.IO.File.WriteAllBytes(FriendGeneralLogicDataV2.PicPersistentPath, bytes);

        //Resize mesh
        GameObject.Find("SnapShootPhoto").AddComponent("MeshFilter");
        GameObject.Find("SnapShootPhoto").renderer.material.mainTexture = www.texture;
        Mesh mesh = (GameObject.Find("SnapShootPhoto").GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
        // Half extents of the quad: half of PhotoHeight, and that value times the ratio. Example:
        // ratio 1.333 gives 195 by 260, or 214.5 by 286 after the 1.1 enlargement on the standard
        // aspect category.
        float height = PhotoHeight / 2f;
        float width = height * ratio;
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
        {
            height *= 1.1f;
            width *= 1.1f;
        }
        // Two triangles, (0,1,2) and (3,4,5), list their corners separately instead of sharing
        // them; each uv matches its vertex's corner, so the whole texture maps once with the
        // bottom left at (0,0).
        mesh.vertices = new Vector3[] { new Vector3(-width, -height, 0), new Vector3(-width, height, 0), new Vector3(width, height, 0), new Vector3(-width, -height, 0), new Vector3(width, height, 0), new Vector3(width, -height, 0) };
        mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, 0) };
        mesh.triangles = new int[] { 0, 1, 2, 3, 4, 5 };
        LoadingWheel.Hide();
    }

    /// <summary>
    /// Forwards input to the buttons each frame unless a blocking overlay is present.
    /// </summary>
    public virtual void Update()
    {
        // Input is ignored while the loading wheel shows or while any object with one of these
        // dialog tags exists.
        if (LoadingWheel.IsVisible() || GameObject.FindWithTag("ConnectionDialog") != null || GameObject.FindWithTag("ErrorDialog") != null || GameObject.FindWithTag("ExceptionAlertDialog") != null || GameObject.FindWithTag("QuitConfirmDialog") != null || GameObject.FindWithTag("GeneralSingleButtonDialog") != null)
            return;

        // The null checks cover frames before Start has built the buttons and after Destroy has
        // cleared them.
        if (_shareButton != null)
        {
            for (int i = 0; i < _shareButton.Length; i++)
            {
                if (_shareButton[i] != null)
                    _shareButton[i].ProcessInput();
            }
        }
        if (_backButton != null)
            _backButton.ProcessInput();
    }

    /// <summary>
    /// Called by BackCallBack. Destroy(gameObject) resolves to Unity's Object.Destroy, which
    /// removes the dialog at the end of the frame, and the button references are dropped so Update
    /// does nothing further.
    /// </summary>
    public virtual void Destroy()
    {
        Destroy(gameObject);
        _shareButton = null;
        _backButton = null;
    }

    public virtual void BackCallBack()
    {
        Destroy();
    }

    /// <summary>
    /// Resamples the source with bilinear filtering into a new texture that has the source format
    /// and mipmaps.
    /// </summary>
    private Texture2D resizeTexture(Texture2D texture, int resizewidth, int resizeheight)
    {
        Texture2D result = new Texture2D(resizewidth, resizeheight, texture.format, true);
        Color[] rpixels = result.GetPixels(0);
        float endincX = 1.0f / resizewidth;
        float endincY = 1.0f / resizeheight;
        // Pixels of mip level 0 are stored row by row from the bottom, so index px maps to column
        // px % width and row px / width. Example: width 4 and px 5 give column 1, row 1, sampled
        // at u = 0.25 and v = 1 / height.
        for (int px = 0; px < rpixels.Length; px++)
        {
            rpixels[px] = texture.GetPixelBilinear(endincX * 1.0f * (px % resizewidth), endincY * 1.0f * Mathf.Floor(px / resizewidth));
        }
        result.SetPixels(rpixels, 0);
        // Apply uploads the new pixels to the GPU.
        result.Apply();
        return result;
    }
}

/// <summary>
/// Wraps one share platform: its index in ShareManager's list, its type, its SDK object, and the
/// text and photo share functions chosen by type.
/// </summary>
[System.Serializable]
public class BasePlatform
{
    /// <summary>
    /// These three tables are indexed by platform type, so their order must match the ShareManager
    /// platform constants 0 to 4.
    /// </summary>
    private static string[] PlatformNames = new string[] { "SinaWeibo", "Facebook", "Ralvilor", "Weixin", "Twitter" };
    /// <summary>
    /// Each adapter lets a static function be called through ICallable.Call with an object array
    /// that holds the platform, then the text.
    /// </summary>
    private static ICallable[] ShareTextFunctions = new ICallable[] { new CompilerGenerated.ShareTextCallableAdapter(SinaShareText), new CompilerGenerated.ShareTextCallableAdapter(FacebookShareText), new CompilerGenerated.ShareTextCallableAdapter(RalvilorShareText), new CompilerGenerated.ShareTextCallableAdapter(WeixinShareText), new CompilerGenerated.ShareTextCallableAdapter(TwitterShareText) };
    private static ICallable[] SharePhotoFunctions = new ICallable[] { new CompilerGenerated.SharePhotoCallableAdapter(SinaSharePhoto), new CompilerGenerated.SharePhotoCallableAdapter(FacebookSharePhoto), new CompilerGenerated.SharePhotoCallableAdapter(FacebookSharePhoto), new CompilerGenerated.SharePhotoCallableAdapter(WeixinSharePhoto), new CompilerGenerated.SharePhotoCallableAdapter(TwitterSharePhoto) };

    /// <summary>
    /// Position in ShareManager's platform array; clicks and OAuth retries use it to reach this
    /// entry.
    /// </summary>
    private int _platformIndex;
    private int _platformType;
    /// <summary>
    /// SDK singleton set by InitializePlatform; it stays null for Ralvilor, whose text function
    /// does not use it.
    /// </summary>
    private OpenPlatformBase _platform;
    private string _platformName;
    private ICallable _platformShareTextFunction;
    private ICallable _platformSharePhotoFunction;

    public BasePlatform(int index, int platformType)
    {
        _platformIndex = index;
        _platformType = platformType;
        _platform = null;
        // platformType must be 0 to 4, or these lookups throw IndexOutOfRangeException.
        _platformName = PlatformNames[platformType];
        _platformShareTextFunction = ShareTextFunctions[platformType];
        _platformSharePhotoFunction = SharePhotoFunctions[platformType];
    }

    /// <summary>
    /// ShareManager.GetInstance calls this on every access.
    /// </summary>
    public virtual void InitializePlatform()
    {
        // Setup is skipped only when the SDK object is set and a scene object named after the
        // platform exists, so the platform is set up again if that object is gone.
        if (_platform != null && GameObject.Find(_platformName))
            return;

        // Ralvilor returns before configuration because its text sharing goes through
        // TheBaseAccountManager.
        if (_platformType == ShareManager.PlatformSinaWeibo)
            _platform = SinaWeibo.instance;
        else if (_platformType == ShareManager.PlatformFacebook)
            _platform = Facebook_Platform.instance;
        else if (_platformType == ShareManager.PlatformWeixin)
            _platform = Weixin.instance;
        else if (_platformType == ShareManager.PlatformTwitter)
            _platform = Twitter.instance;
        else if (_platformType == ShareManager.PlatformRalvilor)
            return;

        // Credentials and the callback URL come from GlobalVars per platform type and are set
        // before Init is called.
        _platform.appKey = GlobalVars.GetShareAppId(_platformType);
        _platform.appSecret = GlobalVars.GetShareSecret(_platformType);
        _platform.callbackUrl = GlobalVars.GetShareUrl(_platformType);
        // Share results and OAuth completions are routed to this instance's handlers below.
        _platform.OnCallBack += OnShareResponse;
        _platform.OnOauthCallBack += OnOauthResponse;
        _platform.Init();
        SuperDebug.Log(5, string.Format("Initialized for platform {0}", _platformName));
    }

    public virtual int GetPlatformIndex()
    {
        return _platformIndex;
    }

    public virtual string GetPlatformName()
    {
        return _platformName;
    }

    public virtual void ShareText(string text)
    {
        // Calls the function chosen in the constructor; the array order must match the adapter's
        // parameters, platform first.
        _platformShareTextFunction.Call(new object[] { _platform, text });
    }

    private static void SinaShareText(OpenPlatformBase platform, string text)
    {
        SinaWeibo sina = platform as SinaWeibo;
        sina.Share(text);
    }
    private static void FacebookShareText(OpenPlatformBase platform, string text)
    {
        Facebook_Platform facebook = platform as Facebook_Platform;
        facebook.Share(text);
    }
    /// <summary>
    /// Ignores the platform argument and shares through the account manager with the current
    /// username.
    /// </summary>
    private static void RalvilorShareText(OpenPlatformBase platform, string text)
    {
        SuperDebug.Log(5, "ShareManager.RalvilorShareText is called.");
        TheBaseAccountManager.GetInstance().ShareToFacebook(text, ServerGeneralLogic.GetUsername());
    }
    /// <summary>
    /// Passes the text as both of the first two arguments and an empty third argument, posting to
    /// the timeline scene.
    /// </summary>
    private static void WeixinShareText(OpenPlatformBase platform, string text)
    {
        Weixin wx = platform as Weixin;
        wx.Share(text, text, string.Empty, ServerGeneralLogic.GetUsername(), WXScene.WXSceneTimeline);
    }
    private static void TwitterShareText(OpenPlatformBase platform, string text)
    {
        SuperDebug.Log(5, "TwitterShareText: " + text);
        Twitter twitter = platform as Twitter;
        twitter.Share(text);
    }
    public virtual void SharePhoto(string text, string filepath)
    {
        _platformSharePhotoFunction.Call(new object[] { _platform, text, filepath });
    }
    private static void SinaSharePhoto(OpenPlatformBase platform, string text, string filepath)
    {
        SinaWeibo sina = platform as SinaWeibo;
        sina.ShareWithImage(text, filepath);
    }
    private static void FacebookSharePhoto(OpenPlatformBase platform, string text, string filepath)
    {
        Facebook_Platform facebook = platform as Facebook_Platform;
        facebook.UploadPhoto(text, filepath);
    }
    /// <summary>
    /// Only the image path reaches the SDK; the text is not used.
    /// </summary>
    private static void WeixinSharePhoto(OpenPlatformBase platform, string text, string filepath)
    {
        Weixin wx = platform as Weixin;
        wx.ShareWithImage(filepath, WXScene.WXSceneTimeline);
    }
    private static void TwitterSharePhoto(OpenPlatformBase platform, string text, string filepath)
    {
        Twitter twitter = platform as Twitter;
        twitter.ShareWithImage(text, filepath);
    }
    /// <summary>
    /// Turns an SDK result into a dialog. Title and description are localization text ids passed to
    /// the dialog's Init, and show is cleared for the cases that need no dialog.
    /// </summary>
    public virtual void OnShareResponse(UniShare.ResponseResult data)
    {
        LoadingWheel.Hide();
        bool show = true;
        int title = 0;
        int description = 0;
        UniShare.ReturnType returnType = data.returnType;
        if (returnType == UniShare.ReturnType.RETURNTYPE_OAUTH_FAILED)
        {
            SuperDebug.Log(5, "==================RETURNTYPE_OAUTH_FAILED================");
            title = 10285;
            description = 10788;
        }
        else if (returnType == UniShare.ReturnType.RETURNTYPE_NEED_OAUTH)
        {
            SuperDebug.Log(5, "==================RETURNTYPE_NEED_OAUTH================");
            // Starts authorization instead of showing a dialog; when it completes, OnOauthResponse
            // retries the share.
            _platform.Authorize();
            show = false;
        }
        else if (returnType == UniShare.ReturnType.RETURNTYPE_OAUTH_TIMEOUT)
        {
            SuperDebug.Log(5, "==================**RETURNTYPE_OAUTH_TIMEOUT================");
            title = 10285;
            description = 10789;
        }
        else if (returnType == UniShare.ReturnType.RETURNTYPE_SUCCESS)
        {
            SuperDebug.Log(5, "==================RETURNTYPE_SUCCESS================");
            title = 10284;
            description = 10286;
        }
        else if (returnType == UniShare.ReturnType.RETURNTYPE_OTHER_ERROR)
        {
            SuperDebug.Log(5, "==================RETURNTYPE_OTHER_ERROR================");
            title = 10285;
            description = 10287;
        }
        else if (returnType == UniShare.ReturnType.RETURNTYPE_DEFAULT)
        {
            SuperDebug.Log(5, "==================RETURNTYPE_DEFAULT================");
            show = false;
        }
        else
        {
            SuperDebug.Log(5, "==================*default================");
            show = false;
        }
        if (show)
        {
            // Returns early when a dialog with this tag named ShareRstDialog is already open, so a
            // second result dialog is not stacked on it.
            if (GameObject.FindWithTag("GeneralSingleButtonDialog") != null && GameObject.FindWithTag("GeneralSingleButtonDialog").name == "ShareRstDialog")
                return;
            GameObject alertDialog = Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") as GameObject) as GameObject;
            (alertDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(title, description, null);
            // The name set here is what the check above looks for.
            alertDialog.name = "ShareRstDialog";
        }
    }

    /// <summary>
    /// Retries the share that needed authorization, choosing text or photo by which screen object
    /// exists in the scene.
    /// </summary>
    public virtual void OnOauthResponse()
    {
        LoadingWheel.Hide();
        if (GameObject.Find("InviteCodePageManager"))
            ShareManager.GetInstance().ShareTextToPlatform(_platformIndex);
        else if (GameObject.Find("SharePhotoDialog"))
            ShareManager.GetInstance().SharePhotoToPlatform(_platformIndex);
    }
}

/// <summary>
/// Lazily created singleton that owns the platform list chosen from
/// GlobalVars.DefaultTimeoutSeconds.
/// </summary>
[System.Serializable]
public class ShareManager
{
    private static ShareManager ManagerInstance;
    /// <summary>
    /// Has no initializer, so its value is 0.
    /// </summary>
    public static int PlatformSinaWeibo;
    public static int PlatformFacebook = 1;
    public static int PlatformRalvilor = 2;
    public static int PlatformWeixin = 3;
    public static int PlatformTwitter = 4;
    private int[] _platformType;
    private BasePlatform[] _platform;

    public static int DefaultShareTextId = 10282;
    public static int ShareTextIdVariantA = 10356;
    public static int ShareTextIdVariantB = 10448;
    public static int ShareTextIdVariantC = 10449;
    public static int SharePhotoTextId = 10283;

    /// <summary>
    /// Chooses exactly one platform type by comparing GlobalVars.DefaultTimeoutSeconds with several
    /// GlobalVars constants; any unmatched value falls back to Weixin. Example: a value equal to
    /// SequenceStep20 gives one BasePlatform(0, 2) named Ralvilor.
    /// </summary>
    private ShareManager()
    {
        int languageType = GlobalVars.DefaultTimeoutSeconds;
        if (languageType == GlobalVars.SequenceStep13 || languageType == GlobalVars.SequenceStep14 || languageType == GlobalVars.SpecialEventCode40 || languageType == GlobalVars.SpecialEventCode41 || languageType == GlobalVars.SequenceStep15 || languageType == GlobalVars.SequenceStep16 || languageType == GlobalVars.SequenceStep17 || languageType == GlobalVars.SequenceStep30)
            _platformType = new int[] { PlatformFacebook };
        else if (languageType == GlobalVars.SequenceStep20 || languageType == GlobalVars.SequenceStep21)
            _platformType = new int[] { PlatformRalvilor };
        else if (languageType == GlobalVars.SequenceStep03 || languageType == GlobalVars.SequenceStep04 || languageType == GlobalVars.SequenceStep05 || languageType == GlobalVars.SequenceStep07 || languageType == GlobalVars.SequenceStep18 || languageType == GlobalVars.SequenceStep31)
            _platformType = new int[] { PlatformWeixin };
        else if (languageType == GlobalVars.SpecialEventCode44 || languageType == GlobalVars.SpecialEventCode42)
            _platformType = new int[] { PlatformTwitter };
        else
            _platformType = new int[] { PlatformWeixin };
        // Index i in _platform and _platformType refers to the same platform, and it is the index
        // that buttons pass back.
        _platform = new BasePlatform[_platformType.Length];
        for (int i = 0; i < _platform.Length; ++i)
            _platform[i] = new BasePlatform(i, _platformType[i]);
    }

    public static ShareManager GetInstance()
    {
        if (ManagerInstance == null)
            ManagerInstance = new ShareManager();
        // Initialize runs on every call, not only on creation, so SDK setup is rechecked each
        // time.
        ManagerInstance.Initialize();
        return ManagerInstance;
    }

    private void Initialize()
    {
        for (int i = 0; i < _platform.Length; ++i)
            _platform[i].InitializePlatform();
    }

    public virtual BasePlatform[] GetPlatforms()
    {
        return _platform;
    }

    /// <summary>
    /// Builds the localized share text and sends it through the platform at the given index.
    /// </summary>
    public virtual void ShareTextToPlatform(int index)
    {
        // The wheel is shown only for Sina Weibo and Facebook; OnShareResponse or OnOauthResponse
        // hides it.
        if (_platformType[index] == PlatformSinaWeibo || _platformType[index] == PlatformFacebook)
            LoadingWheel.Show();
        // The text id is picked by the same value the constructor uses; unmatched values use the
        // default id.
        int textID;
        int languageType = GlobalVars.DefaultTimeoutSeconds;
        if (languageType == GlobalVars.SequenceStep04)
            textID = ShareTextIdVariantA;
        else if (languageType == GlobalVars.SequenceStep06)
            textID = ShareTextIdVariantB;
        else if (languageType == GlobalVars.SequenceStep07)
            textID = ShareTextIdVariantC;
        else
            textID = DefaultShareTextId;
        string text = LocalizationGeneralLogicData.GetText(textID);
        string username = ServerGeneralLogic.GetUsername();

        // Replaces every #1 with the username and every #2 with the encoded uid, so a template
        // "Join #1, code #2" gets both values in place.
        Regex dateRegularExpression = new Regex("#1");
        if (dateRegularExpression.IsMatch(text))
            text = dateRegularExpression.Replace(text, username);
        dateRegularExpression = new Regex("#2");
        if (dateRegularExpression.IsMatch(text))
            text = dateRegularExpression.Replace(text, FriendGeneralLogicV2.GetEncodedUid());

        _platform[index].ShareText(text);
    }

    /// <summary>
    /// Shares the snapshot file written by MonoSharePhotoDialog.Start, with a localized caption.
    /// </summary>
    public virtual void SharePhotoToPlatform(int index)
    {
        if (_platformType[index] == PlatformSinaWeibo || _platformType[index] == PlatformFacebook)
            LoadingWheel.Show();
        string text = LocalizationGeneralLogicData.GetText(SharePhotoTextId);

        // #1 becomes the current local date and time in the default string form, and #2 becomes
        // the player id.
        Regex dateRegularExpression = new Regex("#1");
        if (dateRegularExpression.IsMatch(text))
            text = dateRegularExpression.Replace(text, System.DateTime.Now.ToString());
        dateRegularExpression = new Regex("#2");
        if (dateRegularExpression.IsMatch(text))
            text = dateRegularExpression.Replace(text, string.Empty + PlayerGeneralLogicV2.GetUserId());
        string content = null;
        content = FriendGeneralLogicDataV2.PicPersistentPath;
        _platform[index].SharePhoto(text, content);
    }
}

/// <summary>
/// Button on the photo dialog that shares the snapshot through its platform's index.
/// </summary>
[System.Serializable]
public class SharePhotoButton : SimpleRectButtonBase
{
    private BasePlatform _platform;

    public SharePhotoButton(Transform transformIn, BasePlatform platform)
        : base(transformIn, transformIn, SharePhotoButtonSizeX, SharePhotoButtonSizeY)
    {
        _platform = platform;
    }

    /// <summary>
    /// Hit area size given to the base constructor; static fields are initialized before any
    /// instance is built.
    /// </summary>
    private static int SharePhotoButtonSizeX = 200;

    private static int SharePhotoButtonSizeY = 80;

    public override void ProcessInput()
    {
        base.ProcessInput();
    }

    public override void OnClick()
    {
        ShareManager.GetInstance().SharePhotoToPlatform(_platform.GetPlatformIndex());
    }

    /// <summary>
    /// Plays the click sound only when a MainMenuTab object exists; otherwise the click is silent.
    /// </summary>
    public override void PlayClickSound()
    {
        if (GameObject.FindWithTag("MainMenuTab"))
        {
            (GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
        }
    }

    /// <summary>
    /// The empty overrides leave the button's look unchanged when it is pressed or released.
    /// </summary>
    protected override void ShowPressedVisual() { }

    protected override void ShowReleasedVisual() { }
}

/// <summary>
/// Same as SharePhotoButton, except that a click shares the localized text instead of the photo.
/// </summary>
[System.Serializable]
public class ShareTextButton : SimpleRectButtonBase
{
    private BasePlatform _platform;

    public ShareTextButton(Transform transformIn, BasePlatform platform)
        : base(transformIn, transformIn, ShareTextButtonSizeX, ShareTextButtonSizeY)
    {
        _platform = platform;
    }

    private static int ShareTextButtonSizeX = 200;

    private static int ShareTextButtonSizeY = 80;

    public override void ProcessInput()
    {
        base.ProcessInput();
    }

    public override void OnClick()
    {
        ShareManager.GetInstance().ShareTextToPlatform(_platform.GetPlatformIndex());
    }

    public override void PlayClickSound()
    {
        if (GameObject.FindWithTag("MainMenuTab"))
        {
            (GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.ReservedIdB);
        }
    }

    protected override void ShowPressedVisual() { }

    protected override void ShowReleasedVisual() { }
}
