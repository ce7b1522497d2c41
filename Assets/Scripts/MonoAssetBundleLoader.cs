/*
 * Downloads a version bundle that lists asset bundles, then loads each listed bundle in turn and
 * hands the finished set to AssetBundleData. Init stores the progress and completion callbacks and
 * starts _Init, which fetches Version.unity3d under BundlePath and parses it with
 * InitWithVersionFile. OnLoadVersionFileComplete starts LoadBundle for the first entry, and each
 * successful OnSingleBundleLoaded starts the next one until _counter reaches the list length.
 * Because each completion starts the next load, bundles load one after another, and the shared
 * www, _counter, _downloadList and _progressing fields describe whichever step is current.
 * Progress text comes from _, which picks a language by server index.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using ICallable = Boo.Lang.ICallable;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class MonoAssetBundleLoader : MonoBehaviour
{
    /// <summary>
    /// Created lazily by GetInstance and kept for the lifetime of the scene object.
    /// </summary>
    [NonSerialized]
    private static MonoAssetBundleLoader _instance = null;

    /// <summary>
    /// Loaded bundles keyed by bundle name. An entry is overwritten if the same name loads again,
    /// and nothing in this class removes entries.
    /// </summary>
    private Dictionary<string, AssetBundle> _assetBundleDict = null;

    /// <summary>
    /// Version-file entries keyed by bundle name. The first entry for a name is kept, and the
    /// dictionary is not cleared between Init calls.
    /// </summary>
    private Dictionary<string, BundleInfo> _assetBundleInfoDict = null;

    /// <summary>
    /// When true, BundlePath throws instead of building a URL.
    /// </summary>
    [NonSerialized]
    private static bool forLocal = false;

    /// <summary>
    /// Holds the most recent request; _Init and LoadBundle both reassign it.
    /// </summary>
    private WWW www;

    /// <summary>
    /// Bundles in version-file order; _counter indexes the next one to load.
    /// </summary>
    private List<BundleInfo> _downloadList = null;

    private ICallable _onProgress = null;

    private ICallable _onComplete = null;

    /// <summary>
    /// Counts successfully loaded bundles, which is also the index of the next bundle in
    /// _downloadList.
    /// </summary>
    private int _counter = 0;

    private bool _progressing = false;

    [NonSerialized]
    private static bool en_lang = true;

    /// <summary>
    /// The check_file_* and load_file_* texts are the "Check" and "Load" progress prefixes for each
    /// server index; _ chooses between them.
    /// </summary>
    [NonSerialized]
    private static string check_file_en = ((string) "checking version file");

    [NonSerialized]
    private static string check_file_cn = ((string) "检查文件更新");

    [NonSerialized]
    private static string check_file_kr = ((string) "checking version file");

    [NonSerialized]
    private static string check_file_br = ((string) "checking version file");

    [NonSerialized]
    private static string check_file_tw = ((string) "檢查文件更新");

    [NonSerialized]
    private static string load_file_en = ((string) "Loading file");

    [NonSerialized]
    private static string load_file_cn = ((string) "加载文件");

    [NonSerialized]
    private static string load_file_kr = ((string) "Loading file");

    [NonSerialized]
    private static string load_file_br = ((string) "Loading file");

    [NonSerialized]
    private static string load_file_tw = ((string) "加載文件");

    /// <summary>
    /// Both dictionaries must exist before InitWithVersionFile and OnSingleBundleLoaded write to
    /// them.
    /// </summary>
    public virtual void Awake()
    {
        this._assetBundleDict = new Dictionary<string, AssetBundle>();
        this._assetBundleInfoDict = new Dictionary<string, BundleInfo>();
        this._progressing = false;
        return;
    }

    /// <summary>
    /// On first use this creates a new active GameObject, and AddComponent runs Awake immediately,
    /// so the returned instance already has its dictionaries.
    /// </summary>
    public static MonoAssetBundleLoader GetInstance()
    {
        if (_instance == null)
        {
            GameObject loaderObject = new GameObject("AssetBundleLoader");
            loaderObject.AddComponent(typeof(MonoAssetBundleLoader));
            _instance = (MonoAssetBundleLoader) loaderObject.GetComponent(typeof(MonoAssetBundleLoader));
        }
        return _instance;
    }

    public virtual bool IsProgressing()
    {
        return this._progressing;
    }

    /// <summary>
    /// Both callbacks are called without null checks, so they must be non-null. Any bundles already
    /// held by AssetBundleData are unloaded first.
    /// </summary>
    public virtual void Init(ICallable onProgress, ICallable onComplete)
    {
        this._onProgress = onProgress;
        this._onComplete = onComplete;
        this._progressing = true;
        if (AssetBundleData.IsReady())
        {
            AssetBundleData.UnloadAll();
        }
        base.StartCoroutine(this._Init(OnLoadVersionFileComplete));
        return;
    }

    private IEnumerator _Init(Action<List<BundleInfo>> onLoadVersionFileComplete)
    {
        // The address is BundlePath() plus "/Version.unity3d". BundlePath can throw before any
        // request starts.
        this.www = new WWW(RuntimeServices.op_Addition(MonoAssetBundleLoader.BundlePath(), "/Version.unity3d"));
        if (RuntimeServices.EqualityOperator(this.www, null))
        {
            SuperDebug.Log(3, RuntimeServices.op_Addition(RuntimeServices.op_Addition("Failed to new www for asset bundle: ", MonoAssetBundleLoader.BundlePath()), "/Version.unity3d"));
            object obj1 = this._onComplete.Call(new object[] { false });
            yield break;
        }
        while (!this.www.isDone)
        {
            object obj = this._onProgress.Call(new object[] { RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this._("Check"), (object) " : "), (object) (this.www.progress * 100f)), (object) "%") });
            yield return null;
        }
        // On failure, onComplete receives false and _progressing stays true.
        if (this.www.error != null || this.www.assetBundle == null)
        {
            SuperDebug.Log(3, RuntimeServices.op_Addition(RuntimeServices.op_Addition("Failed to load bundle: ", MonoAssetBundleLoader.BundlePath()), "/Version.unity3d"));
            SuperDebug.Log(3, this.www.error);
            object obj2 = this._onComplete.Call(new object[] { false });
        }
        else
        {
            this._progressing = false;
            // InitWithVersionFile reads the text before the next line unloads the version bundle
            // with Unload(true), which also destroys its loaded assets such as this TextAsset.
            TextAsset versionAsset = this.www.assetBundle.mainAsset as TextAsset;
            this._downloadList = this.InitWithVersionFile(versionAsset);
            this.www.assetBundle.Unload(true);
            onLoadVersionFileComplete(this._downloadList);
            yield return null;
        }
    }

    /// <summary>
    /// Only lines before the first empty line are parsed, so trailing or blank-separated lines are
    /// ignored. For example, "ui\t3\nmap\t5\n" splits into "ui\t3", "map\t5" and "", which gives
    /// two entries. Each line is split on tabs: field 0 is the name and field 1 is parsed as the
    /// integer version, so a line without a tab fails when field 1 is read.
    /// </summary>
    private List<BundleInfo> InitWithVersionFile(TextAsset versionFile)
    {
        string[] strArrays = versionFile.text.Split(new char[] { GlobalVars.NewlineToken[0] });
        int num = 0;
        while (num < (int) ((System.Array) strArrays).Length)
        {
            if (strArrays[num].Length >= 1)
            {
                num += 1;
            }
            else
            {
                break;
            }
        }
        int num1 = num;
        List<BundleInfo> bundleInfos = new List<BundleInfo>();
        string[] strArrays1 = null;
        int num2 = 0;
        while (num2 < num1)
        {
            strArrays1 = strArrays[num2].Split(new char[] { GlobalVars.TabToken[0] });
            BundleInfo bundleInfo = new BundleInfo(strArrays1[0], UnityBuiltins.parseInt(strArrays1[1]));
            // With duplicate names, the dictionary keeps the first entry, but the returned list
            // still contains every line.
            if (!this._assetBundleInfoDict.ContainsKey(bundleInfo.BundleName()))
            {
                this._assetBundleInfoDict.Add(bundleInfo.BundleName(), bundleInfo);
            }
            bundleInfos.Add(bundleInfo);
            num2 += 1;
        }
        return bundleInfos;
    }

    /// <summary>
    /// A null or empty list starts nothing, and onComplete is then never called.
    /// </summary>
    private void OnLoadVersionFileComplete(List<BundleInfo> list)
    {
        if (!RuntimeServices.EqualityOperator(list, null) && list.Count != 0)
        {
            this._counter = 0;
            this._progressing = true;
            MonoAssetBundleLoader monoAssetBundleLoader1 = this;
            Coroutine coroutine = monoAssetBundleLoader1.StartCoroutine(monoAssetBundleLoader1.LoadBundle(list[this._counter], OnSingleBundleLoaded, OnSingleBundleProgress));
        }
        return;
    }

    private IEnumerator LoadBundle(BundleInfo bundleInfo, Action<string, AssetBundle> onLoaded, Action<float> onProgress)
    {
        // This yields for a single frame only; it does not loop until the cache is ready.
        if (!Caching.ready)
        {
            yield return null;
        }
        // The integer version from the version file is passed with the path, so a cached copy is
        // reused only when its stored version matches.
        this.www = WWW.LoadFromCacheOrDownload(bundleInfo.GetFilePath(), bundleInfo.Version());
        while (!this.www.isDone)
        {
            SuperDebug.Log(3, RuntimeServices.op_Addition("Downloading: ", bundleInfo.GetFilePath()));
            if (onProgress != null)
            {
                onProgress(this.www.progress);
            }
            yield return null;
        }
        SuperDebug.Log(3, RuntimeServices.op_Addition("Done: ", bundleInfo.GetFilePath()));
        if (this.www.error != null)
        {
            SuperDebug.Log(3, RuntimeServices.op_Addition("Failed to load bundle: ", bundleInfo.GetFilePath()));
            SuperDebug.Log(3, this.www.error);
            // A null bundle makes OnSingleBundleLoaded report failure and stops the chain.
            onLoaded(bundleInfo.BundleName(), null);
            yield break;
        }
        // Outside debug builds the downloaded bundle is used as is. In debug builds its main asset
        // is a TextAsset whose bytes hold an inner bundle with every byte XORed with
        // GlobalVars.XorKeyByte.
        if (!GlobalVars.IsDebugBuild)
        {
            onLoaded(bundleInfo.BundleName(), this.www.assetBundle);
        }
        else
        {
            TextAsset bundleAsset = this.www.assetBundle.mainAsset as TextAsset;
            byte[] bundleBytes = bundleAsset.bytes;
            // The CRC is computed over the bytes before the XOR loop changes them in place, so it
            // reflects the downloaded form.
            uint bundleCrc = CRC32.Compute(bundleBytes, (int) ((System.Array) bundleBytes).Length);
            SuperDebug.Log(3, RuntimeServices.op_Addition("enc asset bundle crc:", (object) bundleCrc));
            AntiCheatLogicData.SetProcessFlags(bundleCrc);
            int byteIndex = 0;
            while (byteIndex < (int) ((System.Array) bundleBytes).Length)
            {
                bundleBytes[byteIndex] = (byte) (GlobalVars.XorKeyByte ^ bundleBytes[byteIndex]);
                byteIndex++;
            }
            AssetBundleCreateRequest createRequest = AssetBundle.CreateFromMemory(bundleBytes);
            // After yielding the request, the loop waits further frames until isDone is set.
            yield return createRequest;
            while (!createRequest.isDone)
            {
                yield return null;
            }
            // The outer bundle is unloaded only after the inner bundle has been created from
            // memory.
            this.www.assetBundle.Unload(true);
            onLoaded(bundleInfo.BundleName(), createRequest.assetBundle);
        }
    }

    /// <summary>
    /// On a null bundle, onComplete receives false and _counter does not advance, so nothing
    /// further loads. For example, with three bundles, the third success brings _counter to 3,
    /// which sends the "Load : 100%" text, stores the dictionary in AssetBundleData and calls
    /// onComplete with true.
    /// </summary>
    private void OnSingleBundleLoaded(string name, AssetBundle assetBundle)
    {
        MonoAssetBundleLoader local = this;
        if (!(assetBundle != null))
        {
            object obj = this._onComplete.Call(new object[] { false });
        }
        else
        {
            this._counter++;
            this._assetBundleDict[name] = assetBundle;
            // Otherwise the next bundle starts, with this same method as its completion callback.
            if (this._counter == this._downloadList.Count)
            {
                this._onProgress.Call(new object[] { RuntimeServices.op_Addition(local._("Load"), (object) " : 100%") });
                this._progressing = false;
                AssetBundleData.SetBundles(this._assetBundleDict);
                object value = this._onComplete.Call(new object[] { true });
            }
            else
            {
                MonoAssetBundleLoader monoAssetBundleLoader1 = this;
                Coroutine coroutine = monoAssetBundleLoader1.StartCoroutine(monoAssetBundleLoader1.LoadBundle(this._downloadList[this._counter], OnSingleBundleLoaded, OnSingleBundleProgress));
            }
        }
    }

    /// <summary>
    /// Progress covers the current bundle only, not the whole list. It is scaled and truncated, so
    /// 0.456 is reported as 45.
    /// </summary>
    private void OnSingleBundleProgress(float progress)
    {
        MonoAssetBundleLoader local = this;
        this._progressing = true;
        int num = (int) (progress * 100f);
        object obj = this._onProgress.Call(new object[] { RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(local._("Load"), (object) " : "), (object) num), (object) "%") });
    }

    /// <summary>
    /// This is true for any name stored by a previous successful load, including loads from earlier
    /// Init runs.
    /// </summary>
    public virtual bool IsLoaded(string name)
    {
        return this._assetBundleDict.ContainsKey(name);
    }

    public static string BundlePath()
    {
        if (MonoAssetBundleLoader.forLocal)
        {
            throw new Exception("can not use local for Android/Iphone");
        }
        string serverHost = NetworkConstants.ServerHost;
        string str = RuntimeServices.op_Addition(RuntimeServices.op_Addition((object) GlobalVars.VersionMajor, "_"), (object) GlobalVars.VersionMinor);
        string buildBranch = MonoAssetBundleLoader.GetBuildBranch();
        string str1 = "android";
        return RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://", (object) serverHost), (object) "/asset_bundle/"), (object) str), (object) "/"), (object) buildBranch), (object) "/"), (object) str1);
    }

    /// <summary>
    /// Compares GlobalVars.DefaultTimeoutSeconds against a chain of GlobalVars constants and
    /// returns the branch folder name for the first match. Several constants share one name. If
    /// nothing matches, this throws, so it never returns the initial empty string.
    /// </summary>
    public static string GetBuildBranch()
    {
        string empty = String.Empty;
        int platformType = GlobalVars.DefaultTimeoutSeconds;
        if (platformType == GlobalVars.SequenceStep04)
        {
            empty = "bilibili";
        }
        else if (platformType == GlobalVars.SequenceStep01 || platformType == GlobalVars.SequenceStep03 || platformType == GlobalVars.SequenceStep05 || platformType == GlobalVars.SpecialEventCode201)
        {
            empty = "original";
        }
        else if (platformType == GlobalVars.SpecialEventCode44 || platformType == GlobalVars.SpecialEventCode42)
        {
            empty = "jporiginal";
        }
        else if (platformType == GlobalVars.SequenceStep07)
        {
            empty = "buka";
        }
        else if (platformType == GlobalVars.SequenceStep06)
        {
            empty = "2144";
        }
        else if (platformType == GlobalVars.SequenceStep08)
        {
            empty = "qihoo";
        }
        else if (platformType == GlobalVars.SequenceStep10)
        {
            empty = "xiaomi";
        }
        else if (platformType == GlobalVars.SequenceStep09)
        {
            empty = "uc";
        }
        else if (platformType == GlobalVars.SequenceStep11)
        {
            empty = "wandou";
        }
        else if (platformType == GlobalVars.SequenceStep12)
        {
            empty = "dangle";
        }
        else if (platformType == GlobalVars.SequenceStep02)
        {
            empty = "91";
        }
        else if (platformType == GlobalVars.SequenceStep18 || platformType == GlobalVars.SequenceStep31)
        {
            empty = "beta";
        }
        else if (platformType == GlobalVars.SequenceStep15 || platformType == GlobalVars.SequenceStep16 || platformType == GlobalVars.SequenceStep17 || platformType == GlobalVars.SequenceStep30)
        {
            empty = "ourpalm";
        }
        else if (platformType == GlobalVars.SequenceStep19)
        {
            empty = "tencent";
        }
        else if (platformType == GlobalVars.SequenceStep20 || platformType == GlobalVars.SequenceStep21)
        {
            empty = "taiwan";
        }
        else if (platformType == GlobalVars.SequenceStep22)
        {
            empty = "37wan";
        }
        else if (platformType == GlobalVars.SequenceStep23)
        {
            empty = "oppo";
        }
        else if (platformType == GlobalVars.SequenceStep24)
        {
            empty = "vivo";
        }
        else if (platformType == GlobalVars.SequenceStep25)
        {
            empty = "pps";
        }
        else if (platformType == GlobalVars.SequenceStep26)
        {
            empty = "yyh";
        }
        else if (platformType == GlobalVars.SequenceStep27)
        {
            empty = "youku";
        }
        else if (platformType == GlobalVars.SequenceStep28)
        {
            empty = "duowan";
        }
        else if (platformType == GlobalVars.SequenceStep29)
        {
            empty = "lenovo";
        }
        else if (platformType == GlobalVars.SpecialEventCode40 || platformType == GlobalVars.SpecialEventCode41)
        {
            empty = "gameone";
        }
        else if (platformType == GlobalVars.SequenceStep13 || platformType == GlobalVars.SequenceStep14)
        {
            empty = "fangcun";
        }
        else if (platformType == GlobalVars.SpecialEventCode43)
        {
            empty = "sina";
        }
        else
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        return empty;
    }

    /// <summary>
    /// Maps the keys "Check" and "Load" to text for the current GlobalVars.DefaultServerIndex. An
    /// unmatched index throws, which ends the coroutine or callback that called it.
    /// </summary>
    private string _(string x)
    {
        if (GlobalVars.DefaultServerIndex == GlobalVars.ChannelIndexDefault)
        {
            if (x == "Check")
            {
                return MonoAssetBundleLoader.check_file_en;
            }
            if (x == "Load")
            {
                return MonoAssetBundleLoader.load_file_en;
            }
        }
        else if (GlobalVars.DefaultServerIndex == GlobalVars.ChannelIndex1)
        {
            if (x == "Check")
            {
                return MonoAssetBundleLoader.check_file_cn;
            }
            if (x == "Load")
            {
                return MonoAssetBundleLoader.load_file_cn;
            }
        }
        else if (GlobalVars.DefaultServerIndex == GlobalVars.ChannelIndex2)
        {
            if (x == "Check")
            {
                return MonoAssetBundleLoader.check_file_kr;
            }
            if (x == "Load")
            {
                return MonoAssetBundleLoader.load_file_kr;
            }
        }
        else if (GlobalVars.DefaultServerIndex == GlobalVars.ChannelIndex3)
        {
            if (x == "Check")
            {
                return MonoAssetBundleLoader.check_file_br;
            }
            if (x == "Load")
            {
                return MonoAssetBundleLoader.load_file_br;
            }
        }
        else if (GlobalVars.DefaultServerIndex == GlobalVars.ChannelIndex4)
        {
            if (x == "Check")
            {
                return MonoAssetBundleLoader.check_file_tw;
            }
            if (x == "Load")
            {
                return MonoAssetBundleLoader.load_file_tw;
            }
        }
        else
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        // This is reached only when the index matched but the key was neither "Check" nor "Load".
        return (string) null;
    }
}
