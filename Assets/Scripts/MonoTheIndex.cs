/*
 * Drives the title screen. Awake picks a logo, a background illustration and a button layout for
 * the screen's aspect category, and places both buttons hidden at mirrored positions. Start plays
 * the intro sound after reading two files for a hash report. Each frame, Update runs one step from
 * INDEX_FUNCTIONS, chosen by _indexFunctionProgress; a step calls DoNextFunction to move on, so
 * the steps run strictly in list order. Update skips fades, buttons and steps while a tagged
 * dialog or window exists or the network is busy. SetNextScene must supply a non-empty name before
 * this component awakes.
 */
using UnityEngine;
using System.Collections;
using System;
using CompilerGenerated;

[Serializable]
public class MonoTheIndex : MonoBehaviour {
    /// <summary>
    /// Static, so it is shared across instances and scene loads; Awake requires it to be non-empty,
    /// and GetNextScene returns it.
    /// </summary>
    [NonSerialized]
    private static string _nextScene;

    [NonSerialized]
    private static Color FADE_COLOR = new Color(1, 1, 1, 0);
    [NonSerialized]
    private static float FADE_IN_ALPHA = 0.5f;
    [NonSerialized]
    private static float FADE_TIME = 1000000000.0f;
    [NonSerialized]
    private static float INIT_TIME = 0;
    [NonSerialized]
    private static int FADE_STATUS = 1;
    /// <summary>
    /// Fades the logo chosen in Awake; UpdateFadeEffect starts it once TO_SCROLL_VIEW seconds have
    /// passed.
    /// </summary>
    protected Flasher _logoFadeFlasher;

    [NonSerialized]
    private static Color INDEX_FADE_COLOR = new Color(1.0f,1.0f,1.0f,1.0f);
    [NonSerialized]
    private static float INDEX_FADE_TIME = 1000000000.0f;
    [NonSerialized]
    private static float INDEX_FADE_ALPHA = 0.5f;
    [NonSerialized]
    private static float INDEX_INIT_TIME = 0.5f;
    [NonSerialized]
    private static int FADE__IN = 1;
    /// <summary>
    /// Fades the IndexCG illustration; UpdateFadeEffect starts it at TO_SHOW_SERVER seconds.
    /// </summary>
    protected Flasher _indexFadeFlasher;

    /// <summary>
    /// Thresholds in seconds of _enterTime, in order: start the logo fade, start the illustration
    /// fade, then allow the move to the next step.
    /// </summary>
    [NonSerialized]
    private static float TO_SCROLL_VIEW = 1.0f;
    [NonSerialized]
    private static float TO_SHOW_SERVER = 1.5f;
    [NonSerialized]
    private static float TO_SHOW_LOGIN = 2.0f;

    protected float _enterTime;

    [NonSerialized]
    public static int ANTI_CHEAT_TITLE_TEXT_ID = 10454;

    [NonSerialized]
    public static int ANTI_CHEAT_DESP_TEXT_ID = 10455;

    /// <summary>
    /// Local positions shared by both buttons; Awake negates x for the server button, so the two
    /// buttons sit mirrored about x = 0.
    /// </summary>
    [NonSerialized]
    private static Vector3 LOCATION_Login = new Vector3(330, 285, -1.5f);
    [NonSerialized]
    private static Vector3 LOCATION_Server = new Vector3(364, 349, -1.5f);

    [NonSerialized]
    private static Vector3 LOCATION_Login155 = new Vector3(420, 285, -1.5f);

    [NonSerialized]
    private static Vector3 CG_IPAD_SCALE = new Vector3(0.9375f, 0.834f, 1);
    [NonSerialized]
    private static Vector3 CG_IPHONE_SCALE = new Vector3(1, 1, 1);
    [NonSerialized]
    private static Vector3 CG_IPHONE5_SCALE = new Vector3(1.11f, 0.834f, 1);

    [NonSerialized]
    private static string CG_IPAD = "MenusV2/Index/CG01_iPhone";
    [NonSerialized]
    private static string CG_IPHONE = "MenusV2/Index/CG01_iPad";
    [NonSerialized]
    private static string CG_IPHONE5 = "MenusV2/Index/CG01_iPhone5";

    private GeneralLongFunctionButton _serverButton;

    private GeneralLongFunctionButton _loginButton;

    /// <summary>
    /// Static, so UpdateForceLogin sends its login request only once per application run, even if
    /// this scene loads again.
    /// </summary>
    [NonSerialized]
    public static bool NEVER_LOGIN = true;

    /// <summary>
    /// Gates UpdateForceLogin; it is set true right after a non-third-party login, and this class
    /// otherwise leaves it false.
    /// </summary>
    [NonSerialized]
    public static bool LOGIN_FINISHED = false;

    private Vector3 LOGIN_BUTTON_POS;

    private Vector3 INDEX_CG_SCALE;

    private string CG_TEXTURE_PATH;

    /// <summary>
    /// Ordered step list for Update; _indexFunctionProgress is the index of the step that runs, and
    /// once it reaches the list length no step runs.
    /// </summary>
    private Boo.Lang.ICallable[] INDEX_FUNCTIONS;
	
	private int _indexFunctionProgress;

    /// <summary>
    /// Used as the login button's text id when no user name is stored.
    /// </summary>
    [NonSerialized]
    private static int STR_USER = GetRightId();

    /// <summary>
    /// Read only once, when STR_USER is initialized, so later changes to these GlobalVars values do
    /// not change the id.
    /// </summary>
    private static int GetRightId() {
        int b;
        if (GlobalVars.DefaultRetryCount == GlobalVars.StateIndex2)
            b = 10352;
        else
            b = 10226;
        return b;
    }

    public MonoTheIndex()
    {
        // The order matters: fade-in, user terms, button display, server choice, login, then
        // waiting for a touch. The last step never advances, so it keeps running on every unfrozen
        // frame until the scene changes.
        this.INDEX_FUNCTIONS = new ButtonCallback[]{
            new ButtonCallback(this.UpdateFadeEffect),
            new ButtonCallback(this.UpdateUserTerms),
            new ButtonCallback(this.ShowHideUI),
            new ButtonCallback(this.UpdateServerBox),
            new ButtonCallback(this.UpdateForceLogin),
            new ButtonCallback(this.UpdateEnterGame),
        };
    }

    public virtual void Awake() {
        // A null _nextScene also fails here, with a NullReferenceException from Length.
        if (_nextScene.Length == 0) throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

        // Each branch hides the unused logo by scaling it to zero and loads the texture for the
        // visible logo. It also chooses the illustration scale, the texture path and the button
        // position. Standard and UltraWide have their own branches; every other category takes the
        // last branch.
        if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard)
        {
            GameObject.Find("IndexLogoIPhone5").transform.localScale = Vector3.zero;
            GameObject.Find("IndexLogoIPad").transform.renderer.material.mainTexture = AssetBundleDataV2.LoadAsset("Splash/Logo_IPad") as Texture2D;
            this._logoFadeFlasher = new Flasher(GameObject.Find("IndexLogoIPad").GetComponentInChildren(typeof(Renderer)) as Renderer, FADE_COLOR, FADE_IN_ALPHA, FADE_TIME, INIT_TIME, Flasher.ColorFlag);
            this.INDEX_CG_SCALE = CG_IPHONE_SCALE;
            this.CG_TEXTURE_PATH = CG_IPHONE;
            this.LOGIN_BUTTON_POS = LOCATION_Server;
        }
        else if (GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryUltraWide)
        {
            GameObject.Find("IndexLogoIPad").transform.localScale = Vector3.zero;
            GameObject.Find("IndexLogoIPhone5").transform.renderer.material.mainTexture = AssetBundleDataV2.LoadAsset("Splash/Logo_IPhone5") as Texture2D;
            this._logoFadeFlasher = new Flasher(GameObject.Find("IndexLogoIPhone5").GetComponentInChildren(typeof(Renderer)) as Renderer, FADE_COLOR, FADE_IN_ALPHA, FADE_TIME, INIT_TIME, Flasher.ColorFlag);
            this.INDEX_CG_SCALE = CG_IPHONE5_SCALE;
            this.CG_TEXTURE_PATH = CG_IPHONE5;
            this.LOGIN_BUTTON_POS = LOCATION_Login155;
        }
        else
        {
            GameObject.Find("IndexLogoIPad").transform.localScale = Vector3.zero;
            GameObject.Find("IndexLogoIPhone5").transform.renderer.material.mainTexture = AssetBundleDataV2.LoadAsset("Splash/Logo_IPhone5") as Texture2D;
            this._logoFadeFlasher = new Flasher(GameObject.Find("IndexLogoIPhone5").GetComponentInChildren(typeof(Renderer)) as Renderer, FADE_COLOR, FADE_IN_ALPHA, FADE_TIME, INIT_TIME, Flasher.ColorFlag);
            this.INDEX_CG_SCALE = CG_IPAD_SCALE;
            this.CG_TEXTURE_PATH = CG_IPAD;
            this.LOGIN_BUTTON_POS = LOCATION_Login;
        }
        GameObject.Find("IndexCG").transform.localScale = INDEX_CG_SCALE;
        GameObject.Find("IndexCG").transform.renderer.material.mainTexture = AssetBundleDataV2.LoadAsset(CG_TEXTURE_PATH) as Texture2D;
        // Unlike the logo fader, this one also receives the illustration material's current
        // _Color.
        this._indexFadeFlasher = new Flasher(GameObject.Find("IndexCG").GetComponentInChildren(typeof(Renderer)) as Renderer, INDEX_FADE_COLOR, INDEX_FADE_ALPHA, INDEX_FADE_TIME, INDEX_INIT_TIME, Flasher.ColorFlag, (GameObject.Find("IndexCG").GetComponentInChildren(typeof(Renderer)) as Renderer).material.GetColor("_Color"));

        // Both buttons start invisible at scale zero; ShowLoginButton and ShowServerButton later
        // restore scale one.
        GameObject.Find("LoginButton").transform.localScale = Vector3.zero;
        GameObject.Find("LoginButton").transform.localPosition = LOGIN_BUTTON_POS;
        GameObject.Find("ServerButton").transform.localScale = Vector3.zero;
        GameObject.Find("ServerButton").transform.localPosition = LOGIN_BUTTON_POS;
        // Mirrors the server button: for UltraWide the login button sits at (420, 285) and the
        // server button at (-420, 285).
        float locationx = GameObject.Find("ServerButton").transform.localPosition.x * -1;
        Vector3 location = GameObject.Find("ServerButton").transform.localPosition;
        location.x = locationx;
        GameObject.Find("ServerButton").transform.localPosition = location;

        // Restarts the step sequence and the fade timer each time this component awakes.
        this._indexFunctionProgress = 0;

        this._enterTime = 0;

        // The label exists only when signature logging is on; Start finds it under Unity's default
        // "(Clone)" name and replaces its text.
        if (GlobalVars.IsSignatureLogEnabled)
            (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("Menus/Loading/VersionText")) as GameObject).guiText.text = GlobalVars.GetVersionString();
    }

    public virtual IEnumerator Start () {
        string tmpGameVersion = string.Empty;

        // The two downloads run one after the other, each yield waiting for completion, and both
        // results feed the report.
        WWW www1 = new WWW(GlobalVars.GetApkAssemblyPath());
        yield return www1;

        WWW www2 = new WWW(GlobalVars.GetApkDexPath());
        yield return www2;

        tmpGameVersion += GlobalVars.BuildBundleHashReport(www1,www2);

        if (GlobalVars.IsSignatureLogEnabled)
            GameObject.Find("VersionText(Clone)").guiText.text = tmpGameVersion;

        // The intro sound plays unless both sound and music are muted.
        if (!AudioGeneralLogicV2.IsSoundMuted() || !AudioGeneralLogicV2.IsMusicMuted())
                (GameObject.Find("LOGO_INTRO").GetComponent(typeof(AudioSource)) as AudioSource).Play();

             // Waits for unused assets to unload before forcing a garbage collection.
             yield return Resources.UnloadUnusedAssets();
             {
                 System.GC.Collect();
             }
    }// end - Start()

    public virtual void Update()
    {
        // Escape is checked before the dialog freeze, so quitting works even while a dialog is
        // open.
        if (Input.GetKeyUp(KeyCode.Escape)) GeneralLogicManagerV2.QuitApplication();

        // While any of these dialogs is open, or the network is busy sending, fades, buttons and the
        // step sequence freeze for this frame.
        if ((GameObject.FindWithTag("ConnectionDialog") != null) ||
            (GameObject.FindWithTag("ErrorDialog") != null) ||
            (GameObject.FindWithTag("ExceptionAlertDialog") != null) ||
            (GameObject.FindWithTag("GeneralSingleButtonDialog") != null) ||
            (GameObject.FindWithTag("GeneralDoubleButtonDialog") != null) ||
            (GameObject.FindWithTag("GeneralDoubleButtonDialog2") != null) ||
            GameObject.FindWithTag("BindAccountDialog") ||
            GameObject.FindWithTag("2144BindAccountDialog") ||
            GameObject.FindWithTag("ServerBoxPageManager") ||
            GameObject.FindWithTag("UserTermsWindow") ||
            RequestStatusManager.IsNetworkBusy())
            return;

        // Reached only on unfrozen frames, so fades pause while a dialog is up.
        this._logoFadeFlasher.Update();
        this._indexFadeFlasher.Update();

        if (this._loginButton != null) this._loginButton.ProcessInput();
        if (this._serverButton != null) this._serverButton.ProcessInput();

        // Runs only the current step; after DoNextFunction, the next step first runs on the
        // following frame.
        if (this._indexFunctionProgress < INDEX_FUNCTIONS.Length)
            INDEX_FUNCTIONS[this._indexFunctionProgress].Call(new object[0]);
    } // Update();

    public virtual void UpdateFadeEffect()
    {
        // Counts only frames where this step runs. At 0.02 s per frame it reaches 1.0 after about
        // 50 frames (logo fade), 1.5 after 75 (illustration fade) and 2.0 after 100.
        this._enterTime += Time.deltaTime;
        if (this._enterTime >= TO_SCROLL_VIEW)
            if (!this._logoFadeFlasher.IsFlashing()) this._logoFadeFlasher.Start(FADE_STATUS);
        if (this._enterTime >= TO_SHOW_SERVER)
            if (!this._indexFadeFlasher.IsFlashing()) this._indexFadeFlasher.Start(FADE__IN);
        // After two seconds, the step advances on the first frame where
        // SPGeneralLogic.FetchingGameData() returns true.
        if (this._enterTime >= TO_SHOW_LOGIN)
            if (SPGeneralLogic.FetchingGameData()) DoNextFunction();
    }

    public virtual void UpdateUserTerms()
    {
        if (!PlayerGeneralLogicV2.HasAgreedUserTerms())
        {
            // When DefaultRetryCount equals StateIndex12, the terms are skipped even if the user
            // has not agreed to them.
            if (GlobalVars.DefaultRetryCount != GlobalVars.StateIndex12)
            {
                // Created once. Its tag then freezes Update, so this step is not re-entered while
                // the window is open; the window advances the sequence through the DoNextFunction
                // callback passed to Init.
                if (GameObject.FindWithTag("UserTermsWindow") == null)
                {
                    GameObject termsWindow = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/UserTermsWindow") as GameObject) as GameObject;
                    // The component is then looked up by tag, so the prefab must carry the
                    // UserTermsWindow tag.
                    termsWindow.name = "UserTermsWindow";
                    (GameObject.FindWithTag("UserTermsWindow").GetComponent(typeof(MonoUserTermsWindow)) as MonoUserTermsWindow).Init(MonoUserTermsWindow.FROM_INDEX, new ButtonCallback(this.DoNextFunction));
                }
            }
            else
            {
                DoNextFunction();
            }
        }
        else
        {
            DoNextFunction();
        }
    }

    public virtual void ShowHideUI()
    {
        if (GameObject.FindWithTag("TouchToContinue") == null)
        {
            (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/TouchToContinue"))).name
                = "TouchToContinue";
        }

        // The login button shows only when the account manager asks for it, and the server button
        // only when GetAndSetServer returns false. The step then advances in the same call, so it
        // runs once.
        if (this._loginButton == null)
            if (TheBaseAccountManager.GetInstance().IsShowingLoginButton())
                ShowLoginButton();
        if (this._serverButton == null && !ServerGeneralLogic.GetAndSetServer())
            this.ShowServerButton();
        DoNextFunction();
    }

    /// <summary>
    /// Static, so the server box opens by itself only on the first visit to this scene per
    /// application run.
    /// </summary>
    [NonSerialized]
    private static bool FIRST_SHOW_SERVER_BOX = true;
    public virtual void UpdateServerBox()
    {
        if (FIRST_SHOW_SERVER_BOX)
        {
            FIRST_SHOW_SERVER_BOX = false;
            if (!ServerGeneralLogic.GetAndSetServer())
                if (GameObject.FindWithTag("ServerBoxPageManager") == null)
                {
                    GameObject serverBox = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Index/ServerBoxPageManager") as GameObject) as GameObject;
                    serverBox.name = "ServerBoxPageManager";
                    (GameObject.FindWithTag("ServerBoxPageManager").GetComponent(typeof(MonoServerBoxPageManager)) as MonoServerBoxPageManager).Init();
                }
        }
        // While a box exists, Update returns before this step. The step therefore advances on the
        // first frame after the box is gone, or at once if none was opened.
        if (GameObject.FindWithTag("ServerBoxPageManager") == null)
            DoNextFunction();
    }

    public virtual void UpdateForceLogin()
    {
        if (NEVER_LOGIN)
        {
            NEVER_LOGIN = false;
            TheBaseAccountManager.GetInstance().Login();

            // For a third-party channel, the step re-checks LOGIN_FINISHED each frame and waits
            // until it turns true; nothing in this class sets it in that case.
            if (TheBaseAccountManager.GetInstance().IsThirdPartyChannel()) LOGIN_FINISHED = false;
            else LOGIN_FINISHED = true;
        }

        if (LOGIN_FINISHED) DoNextFunction();
    }

    public virtual void UpdateEnterGame() {
        // Touches are ignored while the loading wheel is visible.
        if (!LoadingWheel.IsVisible()) {

            if (Input.touchCount == 0) {
                return;
            } // Check if input -- else return

            // Runs on every unfrozen frame with at least one touch, not only on the frame a touch
            // begins.
            HandleTouch();
        } // end - if IsLoading
    } // end UpdateEnterGame()

    /// <summary>
    /// Steps call this to end themselves; it is also handed to the user terms window as its
    /// callback.
    /// </summary>
    public virtual void DoNextFunction()
    {
        this._indexFunctionProgress++;
    }

    public static void SetNextScene(string nextScene)
    {
        _nextScene = nextScene;
    }

    public static string GetNextScene()
    {
        return _nextScene;
    }

    private void HandleTouch()
    {
        // A touch that either visible button reports as its own does not start the game.
        if (this._loginButton != null && this._loginButton.IsTouched())
        {
            return;
        }
        if (this._serverButton != null && this._serverButton.IsTouched())
        {
            return;
        }

        // The tag check keeps this dialog to one instance; its callback shuts the game down.
        if (MonoAntiCheatManager.IsCheating()) {
            // pop up dialog
            if (GameObject.FindWithTag(("GeneralSingleButtonDialog")) == null) {
                GameObject dialog = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") as GameObject) as GameObject;
                (dialog.GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).
                    Init(ANTI_CHEAT_TITLE_TEXT_ID, ANTI_CHEAT_DESP_TEXT_ID, new ButtonCallback(MonoAntiCheatManager.ShutDownTheGame));
                // The rename does not affect the existence check above, which uses the tag.
                dialog.name = "AntiCheatDialog";
                Vector3 position = dialog.transform.position;
                position.z = -2;
                dialog.transform.position = position;
            }
        }
        else
        {
            // Auto login
            MonoNetworkManagerV2.GetInstance().SetAutoLoginFlag(true);
            // Connects with auto-login, then removes the touch prompt.
            MonoNetworkManagerV2.GetInstance().Connect();

            if (GameObject.FindWithTag("TouchToContinue") != null)
            {
                (GameObject.FindWithTag("TouchToContinue").GetComponent(typeof(MonoTouchToContinue)) as MonoTouchToContinue).Destroy();
            }
        }//end - if (MonoAntiCheatManager.IsCheating)
    }

    private void ShowServerButton()
    {
        Transform button = GameObject.Find("ServerButton").transform;
        button.localScale = Vector3.one;
        string result = LocalizationGeneralLogicData.GetText(ServerGeneralLogic.FetchServerIdIfNecessary());
        // Labels longer than seven characters are cut to seven plus "...", so "Server12345"
        // becomes "Server1..."; RefreshButton and ShowLoginButton apply the same rule.
        if (result.Length > 7)
            result = result.Substring(0, 7) + "...";
        // Once this field is set, Update and HandleTouch start handling the button.
        this._serverButton = new GeneralLongFunctionButton(button, new ButtonCallback(this.ServerCallBack));
        CommonMenuUIData.SetTextWithFont(button.Find("ButtonText"), result, CommonMenuUIData.ColorWhite, true);
    }// end - ShowServerButton()

    public virtual void ServerCallBack() {
        // Looked up by the name set below, so repeated taps open only one dialog.
        if (GameObject.Find("ChangeServerDialog") == null) {
            // Init receives fixed text ids, the current server id and QuitApplication as its
            // callback.
            GameObject dialog = (UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralDoubleButtonDialog") as GameObject) as GameObject);
            (dialog.GetComponent(typeof(MonoGeneralDoubleButtonDialog)) as MonoGeneralDoubleButtonDialog).
            Init(
                10370,
                10371,
                ServerGeneralLogic.FetchServerIdIfNecessary(),
                10372,
                10373,
                10040,
                new ButtonCallback(GeneralLogicManagerV2.QuitApplication)
            );
            dialog.name = "ChangeServerDialog";
            Vector3 position = dialog.transform.position;
            position.z = -2;
            dialog.transform.position = position;
        }
    }

    /// <summary>
    /// Rewrites both labels from current server and account data without changing their visibility.
    /// Find by name works even for hidden buttons, because Awake only scaled them to zero.
    /// </summary>
    public virtual void RefreshButton()
    {
        Transform serverButton = GameObject.Find("ServerButton").transform;
        string serverText = LocalizationGeneralLogicData.GetText(ServerGeneralLogic.FetchServerIdIfNecessary());
        if (serverText.Length > 7)
            serverText = serverText.Substring(0, 7) + "...";
        CommonMenuUIData.SetTextWithFont(serverButton.Find("ButtonText"), serverText, CommonMenuUIData.ColorWhite, true);

        Transform loginButton = GameObject.Find("LoginButton").transform;
        string loginText = "";
        if (AccountGeneralLogic.HasUserName())
        {
            loginText = AccountGeneralLogic.GetUserName();
            if (loginText.Length > 7)
                loginText = loginText.Substring(0, 7) + "...";
        }
        else loginText = LocalizationGeneralLogicData.GetText(STR_USER);
        CommonMenuUIData.SetTextWithFont(loginButton.Find("ButtonText"), loginText, CommonMenuUIData.ColorWhite, true);
    }

    public virtual void ShowLoginButton()
    {
        // Scale one makes the button visible at the position set in Awake.
        Transform button = GameObject.Find("LoginButton").transform;
        button.localScale = Vector3.one;
        string text = "";
        if (AccountGeneralLogic.HasUserName())
        {
            text = AccountGeneralLogic.GetUserName();
            if (text.Length > 7)
                text = text.Substring(0, 7) + "...";
        }
        else text = LocalizationGeneralLogicData.GetText(STR_USER);
        this._loginButton = new GeneralLongFunctionButton(button, new ButtonCallback(this.LoginCallBack));
        CommonMenuUIData.SetTextWithFont(button.Find("ButtonText"), text, CommonMenuUIData.ColorWhite, true);
    }

	public virtual void LoginCallBack()
	{
        TheBaseAccountManager.GetInstance().Logout();
    }

    public virtual void OnDestroy()
    {

    }
}
