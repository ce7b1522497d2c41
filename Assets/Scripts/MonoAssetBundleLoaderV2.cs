/*
 * Downloads the asset bundles listed in a remote version manifest, caches them on local storage
 * and loads them from there. LoadVersionInfo fetches the manifest, compares each entry's CRC with
 * the local tab-separated version file, builds the download list and deletes local bundles the
 * manifest no longer names. StartDownloadAssetBundles rewrites the version file with the bundles
 * already present, then fetches one bundle at a time: DownloadAssetBundle, then CacheAssetBundle,
 * then ReadFileIntoAssetBundle, which advances _counter and starts the next.
 * OnAssetBundlesDownloadOver appends the downloaded entries to the version file. LoadVersionInfo
 * must run first, because it creates the dictionary and list the later methods read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ICallable = Boo.Lang.ICallable;
using System;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

[System.Serializable]
public class MonoAssetBundleLoaderV2 : MonoBehaviour {

	[System.NonSerialized]
	static MonoAssetBundleLoaderV2 _instance; 

	/// <summary>
	/// Lazily creates a GameObject carrying this component and keeps it across scene loads, so
	/// later calls return the same component.
	/// </summary>
	public static MonoAssetBundleLoaderV2 GetInstance()
	{
		if(_instance==null)
		{
			GameObject obj = new GameObject("AssetBundleLoader");
			obj.AddComponent(typeof(MonoAssetBundleLoaderV2));
			GameObject.DontDestroyOnLoad(obj);
			_instance = (MonoAssetBundleLoaderV2)(obj.GetComponent(typeof(MonoAssetBundleLoaderV2)));
			
		}
		
		return _instance;
	}
	
	[System.NonSerialized]
	static string VersionFileName= "Version.txt";
	
	#region variables
	
	/// <summary>
	/// Every manifest entry keyed by bundle name, rebuilt on each LoadVersionInfo call;
	/// LoadAssetBundleSync consults it to decide whether a bundle may be read from disk.
	/// </summary>
	private Dictionary<string,BundleInfoV2> _assetBundleInfoV2Dict;
	
	private WWW www;	
	
	private const int WriteFailedTitleId= 10470;
	private const int WriteFailedMessageId= 10749;

	private const int StorageErrorTitleId= 10470;
	private const int StorageErrorMessageId= 10750;
	
	/// <summary>
	/// Entries whose local copy is missing or has a different CRC; set to null once all downloads
	/// finish.
	/// </summary>
	private List<BundleInfoV2> _downloadList;
	
	private ICallable _onProgress;
	private ICallable _onComplete;
	
	/// <summary>
	/// Index into _downloadList of the bundle being processed; ReadFileIntoAssetBundle increments
	/// it after each bundle.
	/// </summary>
	private int _counter= 0;
	
	/// <summary>
	/// True while the manifest loads or downloads run; while it is set, StartDownloadAssetBundles
	/// skips resetting counters and rewriting the version file.
	/// </summary>
	private bool _progressing= false;
	private bool _downloadCompleted= false;
	
	private float _downloadSpeed;
	private float _previousTime;
	private float _previousDownloadedBytes;
	
	/// <summary>
	/// Sum of manifest file sizes of the bundles already finished; the live progress figure adds
	/// the current transfer's downloaded bytes to it.
	/// </summary>
	private int _completedBytes;
	private int _totalDownloadBytes;
	#endregion
	
	#region public interface
	
	public virtual bool IsDownloadCompleted(){ return _downloadCompleted;}
		
	/// <summary>
	/// Needs a non-empty list as well as _progressing, so it turns false once
	/// OnAssetBundlesDownloadOver clears the list.
	/// </summary>
	public virtual bool IsDownloading(){ 
		return (_downloadList!=null && 
			_downloadList.Count>0 &&
			_progressing);
	}
	
	public virtual bool IsDownloadingOrDownloaded(){
		return IsDownloadCompleted() || IsDownloading();
	}
	
	public virtual bool IsProgressing(){ return _progressing;}

	public virtual IEnumerator LoadVersionInfo(ICallable versionLoadedCallback)
	{
		_assetBundleInfoV2Dict= new Dictionary<string, BundleInfoV2>();
		_progressing= true;
		_downloadCompleted= false;
		string versionPath= RemoteAssetBundleInfoPath() + "/" + "ResAssetBundleVersion.unity3d";
		www= new WWW(versionPath);
		
		if(www==null)
		{
			SuperDebug.Log(-1,"Failed to new www for asset bundle: "+versionPath);
			versionLoadedCallback.Call(new object[]{false});
			yield break;
		}
		
		yield return www;
		
		// A missing main asset counts as failure, since that asset is the manifest text parsed
		// below.
		if(www.error!=null || www.assetBundle == null || www.assetBundle.mainAsset == null)
		{
			if(www.assetBundle!=null) www.assetBundle.Unload(true);
			SuperDebug.Log(-1,"Failed to load bundle: "+versionPath);
			SuperDebug.Log(-1,www.error);			
			
			versionLoadedCallback.Call(new object[]{false});
			
		}
		else
		{	
			TextAsset obj= (www.assetBundle.mainAsset as TextAsset);
			
			TextAsset secureVersion= (www.assetBundle.Load("AssetBundleData") as TextAsset);
		
			// The "AssetBundleData" text from the same bundle is passed on before parsing, so the
			// manifest and this data come from one fetch.
			AssetBundleInfoV2.Initialize(secureVersion);	
		
			_downloadList= ParseAssetBundleVersion(obj);
			if(_downloadList.Count==0) _downloadCompleted= true;
			
			// Unload(false) frees the bundle but keeps the TextAssets already read from it.
			www.assetBundle.Unload(false);
			www.Dispose();
			www= null;
			
			_progressing= false;
			versionLoadedCallback.Call(new object[]{true});
		}	
	}
	
	/// <summary>
	/// Reads the local version file as name-TAB-crc lines; lines without exactly two fields are
	/// ignored, and a missing file yields an empty dictionary, so every bundle is then downloaded.
	/// A name repeated in the file makes Add throw.
	/// </summary>
	private Dictionary<string,string> GetLocalVersion(string localPath)
	{
		Dictionary<string,string> localVersionDict= new Dictionary<string, string>();
		
		if(File.Exists(localPath))
		{
			StreamReader reader= new StreamReader(localPath);
			
			string oneLine= reader.ReadLine();
			
			string[] variables= null;
			
			while(oneLine!=null)
			{
				variables= oneLine.Split(GlobalVars.TabToken[0]);
				
				if(variables.Length==2)
				{
					string localName= variables[0];
					// Trim drops trailing whitespace such as a carriage return, which would
					// otherwise make the CRC string comparison fail.
					string localCrc= variables[1].Trim();
					
					localVersionDict.Add(localName,localCrc);
				}
				
				oneLine= reader.ReadLine();
			}
			
			reader.Close();
		}
		
		return localVersionDict;		
	}

		
	private List<BundleInfoV2> ParseAssetBundleVersion(TextAsset versionData)
	{	
		Dictionary<string,string> localVersionDict= GetLocalVersion(LocalVersionPath());
		
		string[] stuffs= versionData.text.Split(GlobalVars.NewlineToken[0]);
		
		// Only lines before the first empty line are parsed; anything after it is ignored.
		int i=0;
		for(;i<stuffs.Length;i++)
		{
			if(stuffs[i].Length<1)
			{
				break;		
			}
		}
		
		int validLineNumber= i;
		
		List<BundleInfoV2> downloadList= new List<BundleInfoV2>();
		_totalDownloadBytes= 0;
		
		string[] variables= null;
		BundleInfoV2 info= null;
		
		for(i=0;i<validLineNumber;i++)
		{
			// Each line is name, CRC and size separated by tabs, e.g. "ui_main\tA1B2C3D4\t20480";
			// fewer than three fields throws an index error and a non-numeric size makes
			// Int32.Parse throw. A repeated name makes the dictionary Add throw.
			variables= stuffs[i].Split(GlobalVars.TabToken[0]);
					
			info= new BundleInfoV2(variables[0],variables[1],System.Int32.Parse(variables[2]));
			
			_assetBundleInfoV2Dict.Add(info.GetName(),info);
			
			// The CRC check is an exact string comparison, so letter case must match the local
			// file.
			if( !localVersionDict.ContainsKey(info.GetName()) || 
				localVersionDict[info.GetName()]!=info.GetCrc() )
			{
				downloadList.Add(info);
				_totalDownloadBytes+= info.GetFileSize();
			}
			else
			{
				// Bundles that are already current are marked existing; StartDownloadAssetBundles
				// writes only these to the fresh version file.
				info.MarkExists();
			}
		}
		
		//maintain the list to make sure no expire file in the persistent data path.
		foreach(string filename in localVersionDict.Keys)
		{
			if(!_assetBundleInfoV2Dict.ContainsKey(filename))
			{
				string expireFilePath= LocalAssetBundlePath() + "/" + filename+".unity3d";
								
				if(File.Exists(expireFilePath))
				{
					File.Delete(expireFilePath);
					SuperDebug.Log(3,"Delete expire file "+expireFilePath);
				}
			}	
		}
		
		return downloadList;
	}
	
	/// <summary>
	/// Callbacks are replaced on every call. The first call resets the counters, rewrites the
	/// version file and keeps the screen awake until the downloads end or the file cannot be
	/// opened.
	/// </summary>
	public virtual void StartDownloadAssetBundles(ICallable onProgress, ICallable onComplete)
	{
		_onProgress= onProgress;
		_onComplete= onComplete;
		
		if(!_progressing)
		{
			_counter= 0;
			_progressing= true;
			
			_completedBytes= 0;
			object stuff= _onProgress.Call(new object[]{0, _totalDownloadBytes, 0});
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			string localVersionPath= LocalVersionPath();
			
			StreamWriter versionFileWriter= (StreamWriter)null;
			
			try
			{
				// Overwrites the version file, so entries still waiting for download are absent
				// from it until OnAssetBundlesDownloadOver appends them.
				versionFileWriter= new StreamWriter(localVersionPath);
			}
			catch(Exception)
			{
				_progressing= false;
				Screen.sleepTimeout = SleepTimeout.SystemSetting;
				
				// The tag check keeps a second error dialog from opening when one is already
				// shown; its button reports failure through OnDownloadExceptionConfirmed.
				if(GameObject.FindWithTag("GeneralSingleButtonDialog")==null)
				{
					GameObject errDiag= (GameObject)Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") as GameObject);
					
					((MonoGeneralSingleButtonDialog)(errDiag.GetComponent(typeof(MonoGeneralSingleButtonDialog)))).Init(StorageErrorTitleId,StorageErrorMessageId,new CompilerGenerated.ButtonCallback(this.OnDownloadExceptionConfirmed));
					errDiag.name = "GeneralSingleButtonDialog";
					
					int elementOrder= -2;
					Vector3 position= errDiag.transform.position;
					position.z= elementOrder;
					errDiag.transform.position= position;
				}
				
				return;
			}
			
			foreach(BundleInfoV2 info in _assetBundleInfoV2Dict.Values)
			{
				if(info.IsExisting())
				{
					versionFileWriter.WriteLine(info.GetName()+GlobalVars.TabToken+info.GetCrc());
				}	
			}
			
			versionFileWriter.Close();
		}
		
		StartDownloadAssetBundleUntilOver();
	}

	private void StartDownloadAssetBundleUntilOver()
	{
		if(_downloadList==null || _downloadList.Count==0)
		{
			OnAssetBundlesDownloadOver();
			return;
		}

		StartCoroutine(DownloadAssetBundle(_downloadList[_counter], new DownloadComplete(CacheAssetBundle)));
	}

	/// <summary>
	/// Treats a local file as cached when the CRC32 of its contents equals the manifest CRC, so a
	/// file left by an interrupted run is reused instead of fetched again.
	/// </summary>
	private bool IsAssetBundleCached(BundleInfoV2 singleDownloadInfo)
	{
		string path= LocalAssetBundlePath()+"/"+singleDownloadInfo.GetName()+".unity3d";
		
		if(!File.Exists(path))
		{
			return false;
		}
		
		FileStream stream= File.OpenRead(path);
		BinaryReader br= new BinaryReader(stream);
		
		int bufferSize= 4096;

		ICSharpCode.SharpZipLib.Checksum.Crc32 crc32= new ICSharpCode.SharpZipLib.Checksum.Crc32();
		
		byte[] readBuffer= br.ReadBytes(bufferSize);			
		while(readBuffer.Length>0)
		{
			crc32.Update(readBuffer);
			readBuffer= br.ReadBytes(bufferSize);	
		}
		
		stream.Close();
		
		// Formats as upper-case hex padded to eight digits, e.g. 0x1A2B3C becomes "001A2B3C", the
		// same form CacheAssetBundle produces.
		string crcStr= crc32.Value.ToString("X").PadLeft(8,'0');
		
		if(crcStr == singleDownloadInfo.GetCrc())
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	private IEnumerator DownloadAssetBundle(BundleInfoV2 singleDownloadInfo, ICallable onComplete)
	{	
		if(IsAssetBundleCached(singleDownloadInfo))
		{
			SuperDebug.Log(3,singleDownloadInfo.GetName()+" already exists. Skip downloading.");
			
			// A cached file skips the network step and goes straight to bookkeeping and the next
			// bundle.
			StartCoroutine(ReadFileIntoAssetBundle(singleDownloadInfo));
			
			yield break;
		}
		
		www= new WWW(singleDownloadInfo.BuildRemoteUrl());
		
		SuperDebug.Log(-1,"Start Downloading AssetBundle from "+singleDownloadInfo.BuildRemoteUrl());
		
		var start= Time.realtimeSinceStartup;

		_previousTime= start;
		_previousDownloadedBytes= 0;
		_downloadSpeed= 0;

		while(!www.isDone)
		{
			// Speed is sampled over windows of at least one second: e.g. 300000 new bytes over 1.2
			// s gives 250000 bytes per second.
			if((Time.realtimeSinceStartup-_previousTime)>=1)
			{								
				_downloadSpeed= (www.bytesDownloaded-_previousDownloadedBytes)/
					(Time.realtimeSinceStartup-_previousTime);
				
				_previousTime= Time.realtimeSinceStartup;
				_previousDownloadedBytes= www.bytesDownloaded;
				object stuff= _onProgress.Call(new object[]{_completedBytes+www.bytesDownloaded, _totalDownloadBytes, _downloadSpeed});
			}
			
			yield return null;
		}
				
		if(www.error!=null)
		{
			SuperDebug.Log(-1,"Failed to load bundle: "+singleDownloadInfo.GetName());
			SuperDebug.Log(-1,www.error);

			// A failed transfer reports false to the caller; nothing here retries it.
			_onComplete.Call(new object[]{false});
		}			
		else
		{
			// If the transfer finished before the first sample, speed is the whole-transfer
			// average; the added 0.01 keeps the divisor above zero.
			if(_previousTime==start)
			{
				_downloadSpeed= www.bytesDownloaded/(Time.realtimeSinceStartup-start+0.01f);
			}
			object stuff= _onProgress.Call(new object[]{_completedBytes+www.bytesDownloaded, _totalDownloadBytes, _downloadSpeed});
			// onComplete is the DownloadComplete wrapper, so this runs CacheAssetBundle with the
			// bundle info and the finished request.
			onComplete.Call(new object[]{singleDownloadInfo,www});
		}
	}

	/// <summary>
	/// Unzips only the first zip entry of the downloaded bytes into the cache file, computing the
	/// CRC32 of the unpacked data as it writes. A read error clears entry and reports false; a
	/// write error shows the write-failed dialog.
	/// </summary>
	private void CacheAssetBundle(BundleInfoV2 singleDownloadInfo, WWW www)
	{
		string path = LocalAssetBundlePath()+"/"+singleDownloadInfo.GetName()+".unity3d";

		
		//create cache path
		string p= path.Substring(0,path.LastIndexOf("/"));
		if(!Directory.Exists(p))
		{
			DirectoryInfo d= Directory.CreateDirectory(p);
		}
				
		MemoryStream mstream= new MemoryStream(www.bytes);
		
		ZipInputStream zipStream= new ZipInputStream(mstream);
		BinaryReader zipReader= new BinaryReader(zipStream);
		
		zipStream.IsStreamOwner= true;
		
		FileStream fstream = File.Create(path);
		BinaryWriter fileWriter= new BinaryWriter(fstream);
		Crc32 crc32= new Crc32();
		
		ZipEntry entry= null;
		
		// Cleared on a write or close failure; it selects between the write-failed dialog and the
		// CRC and load checks.
		bool okayToWrite= true;
		
		GameObject err= (GameObject)null;
		
		try
		{
			entry= zipStream.GetNextEntry();
		}
		catch(Exception ex)
		{
			entry= null;
			SuperDebug.Log(3, "Unzip failed. "+ex.Message);
		}
		
		if(entry!=null)
		{
			byte[] readBuffer= null;
			int bufferSize= 4096;
			
			try
			{
				readBuffer= zipReader.ReadBytes(bufferSize);
			}
			catch(Exception ex)
			{
				readBuffer= null;
				
				entry= null;
				SuperDebug.Log(3, "Unzip failed."+ex.Message);
			}
						
			while(readBuffer!=null && readBuffer.Length>0)
			{
				try
				{
					fileWriter.Write(readBuffer);
				}
				catch(Exception ex)
				{
					okayToWrite= false;
					
					SuperDebug.Log(3, "Write cache failed. "+ex.Message);
					
					break;
				}
				
				crc32.Update(readBuffer);
			
				try
				{
					readBuffer= zipReader.ReadBytes(bufferSize);
				}
				catch(Exception ex)
				{
					readBuffer= null;
					
					entry= null;
					SuperDebug.Log(3, "Unzip failed."+ex.Message);
				}
			}
		}
		
		if(okayToWrite)
		{
			try
			{
				fstream.Close();
			}
			catch(Exception ex)
			{
				okayToWrite= false;
					
				SuperDebug.Log(3, "Write cache failed. "+ex.Message);
			}
		}
		
		zipStream.Close();
		www.Dispose();
		www= null;
		
		if(okayToWrite)
		{
			if(entry==null)
			{
				object stuff= _onComplete.Call(new object[]{false});
				return;
			}
			
			// The CRC is of the unpacked bytes, the same value IsAssetBundleCached computes from
			// the file on disk.
			string downloadCrc= crc32.Value.ToString("X").PadLeft(8,'0');
			if(downloadCrc != singleDownloadInfo.GetCrc())
			{
				SuperDebug.Log(3, "CRC Mismatch. Local:"+downloadCrc+", Remote:"+singleDownloadInfo.GetCrc()+". Retry downloading.");
				_onComplete.Call(new object[]{false});
				return;
			}
			
			SuperDebug.Log(3,"Write cache "+path);
	
			// Loading the file once confirms it is a readable bundle; it is unloaded straight away
			// before moving on to the next bundle.
			AssetBundle aaa= AssetBundle.CreateFromFile(path);
		
			if(aaa==(AssetBundle)null)
			{
				if(GameObject.FindWithTag("GeneralSingleButtonDialog")==null)
				{
					GameObject errDiag= (GameObject)Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") as GameObject);
					
					((MonoGeneralSingleButtonDialog)(errDiag.GetComponent(typeof(MonoGeneralSingleButtonDialog)))).Init(StorageErrorTitleId,StorageErrorMessageId,new CompilerGenerated.ButtonCallback(this.OnDownloadExceptionConfirmed));
					errDiag.name = "GeneralSingleButtonDialog";
					
					int elementOrder= -2;
					Vector3 position= errDiag.transform.position;
					position.z= elementOrder;
					errDiag.transform.position= position;
				}				
				return;
			}
			else
			{
				aaa.Unload(true);
				aaa= null;
				StartCoroutine(ReadFileIntoAssetBundle(singleDownloadInfo));	
			}
		}
		else
		{
			if(GameObject.FindWithTag("GeneralSingleButtonDialog")==null)
			{
				err= (GameObject)Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") as GameObject);
				
				((MonoGeneralSingleButtonDialog)(err.GetComponent(typeof(MonoGeneralSingleButtonDialog)))).Init(WriteFailedTitleId,WriteFailedMessageId,new CompilerGenerated.ButtonCallback(this.OnDownloadExceptionConfirmed));
				err.name = "GeneralSingleButtonDialog";
				
				int elementOrder= -2;
				Vector3 position= err.transform.position;
				position.z= elementOrder;
				err.transform.position= position;
			}
		}
		
	}
	
	/// <summary>
	/// Called by an error dialog's button; it reports the download as failed to the caller.
	/// </summary>
	public virtual void OnDownloadExceptionConfirmed()
	{
		_onComplete.Call(new object[]{false});	
	}

	/// <summary>
	/// Does not load the bundle: it marks the entry existing, adds its manifest size to the
	/// completed bytes, reports progress, then finishes the run or waits one frame before starting
	/// the next download.
	/// </summary>
	private IEnumerator ReadFileIntoAssetBundle(BundleInfoV2 info)
	{
		info.MarkExists();
		_counter++;
		
		_completedBytes+= info.GetFileSize();
	
		object stuff= _onProgress.Call(new object[]{_completedBytes, _totalDownloadBytes, _downloadSpeed});
		
		if(_counter==_downloadList.Count)
		{
			OnAssetBundlesDownloadOver();
			yield break;
		}

		yield return null;

		StartCoroutine(DownloadAssetBundle(_downloadList[_counter], new DownloadComplete(this.CacheAssetBundle)));
	}
	
	/// <summary>
	/// Runs also when the list is empty or null. Appending rather than overwriting leaves the
	/// version file holding the earlier existing entries plus every downloaded one.
	/// </summary>
	private void OnAssetBundlesDownloadOver()
	{
		_progressing= false;
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
		_downloadCompleted= true;
			
		if(_downloadList!=null)
		{
			if(_downloadList.Count>0)
			{
				string localVersionPath= LocalVersionPath();
				
				StreamWriter versionFileWriter= new StreamWriter(localVersionPath,true);
				for(int i=0;i<_downloadList.Count;i++)
				{
					BundleInfoV2 stuff= _downloadList[i];
					versionFileWriter.WriteLine(stuff.GetName()+GlobalVars.TabToken+stuff.GetCrc());
				}
				
				versionFileWriter.Close();
			}
		}
		
		_downloadList= null;
		
		object stuff2= _onComplete.Call(new object[]{true});
	}
	
	#endregion

	/// <summary>
	/// Loads a bundle from the cache, loading its parent chain first through recursion. Returns
	/// null for a manifest entry not marked existing, and throws when the name is not in the
	/// manifest, the file is missing or the load fails. SetBundle stores the result so the next
	/// call returns it without reading the file.
	/// </summary>
	public virtual AssetBundle LoadAssetBundleSync(AssetBundleInfoV2 asbInfo)
	{
		if(asbInfo.IsLoaded())
		{

			return asbInfo.GetBundle();			
		}
		else
		{
			if(asbInfo.GetParent()!=null)
			{
				LoadAssetBundleSync(asbInfo.GetParent());
			}
			
			if(!_assetBundleInfoV2Dict.ContainsKey(asbInfo.GetName()))
			{
				throw new Exception("Asset Bundle not found in version history.");
			}
			
			if(!_assetBundleInfoV2Dict[asbInfo.GetName()].IsExisting())
				return null;
			
			string path= LocalAssetBundlePath()+"/"+asbInfo.GetName()+".unity3d";
			
			if(!File.Exists(path))
			{
				throw new Exception("AssetBundleFileNotFound");
			}
			
			AssetBundle assetBundle= AssetBundle.CreateFromFile(path);
			
			SuperDebug.Log(3,"Loading bundle "+asbInfo.GetName());
		
			if(assetBundle==null)
				throw new Exception ("AssetBundleLoadFailed");
			
			asbInfo.SetBundle(assetBundle);
			
			return assetBundle;
		}
	}

	public static string LocalVersionPath()
	{
		return LocalAssetBundlePath()+"/"+VersionFileName;
	}

	public static string LocalAssetBundlePath()
	{
		return Application.persistentDataPath;
	}

	public static string RemoteAssetBundleInfoPath()
	{
		return GetRemotePathBase(NetworkConstants.update_server_domain);
	}

	public static string RemoteAssetBundlePath()
	{		
		return GetRemotePathBase(ServerGeneralLogic.GetDownloadServer());
	}
	
	private static string GetRemotePathBase(string url){
		string branchPath = GlobalVars.VersionMajor+"_"+GlobalVars.VersionMinor;
		string buildBranchPath = GetBuildBranch();
		string targetPlatform = "android";
		
		return "http://"+url+"/"+"asset_bundle"+"/"+branchPath+"/"+buildBranchPath+"/"+targetPlatform;
	}

	private static string GetBuildBranch()
	{
		return MonoAssetBundleLoader.GetBuildBranch();
	}

	/// <summary>
	/// Wraps an Action so CacheAssetBundle can be passed where an ICallable is expected; args[0]
	/// must be a BundleInfoV2 and args[1] a WWW, or the casts throw.
	/// </summary>
	private sealed class DownloadComplete : ICallable
	{
		private readonly Action<BundleInfoV2,WWW> _handler;

		public DownloadComplete(Action<BundleInfoV2,WWW> handler)
		{
			_handler= handler;
		}

		public object Call(object[] args)
		{
			_handler((BundleInfoV2)args[0],(WWW)args[1]);
			return null;
		}
	}
}
