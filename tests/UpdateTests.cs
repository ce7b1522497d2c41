using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class UpdateTests : IDisposable
{
    readonly HttpListener _http = new HttpListener();
    readonly string _served = Path.Combine(Path.GetTempPath(), "bundles-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        GlobalVars.IsOfflineMode = false;
        NetworkConstants.update_server_domain = "localhost";
        ServerGeneralLogicData.LoadServerData();
        _http.Close();
        StartSupport.Leave();
    }

    // A bundle server on this machine: the files of a folder, by their path.
    string Serve()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        _http.Prefixes.Add("http://127.0.0.1:" + port + "/");
        _http.Start();
        new Thread(() =>
        {
            while (_http.IsListening)
            {
                HttpListenerContext c;
                try { c = _http.GetContext(); } catch (Exception) { return; }
                string file = Path.Combine(_served, c.Request.Url.AbsolutePath.TrimStart('/'));
                byte[] bytes = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
                c.Response.StatusCode = File.Exists(file) ? 200 : 404;
                c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                c.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return "127.0.0.1:" + port;
    }

    [Fact]
    public void AnOfflineStartReadsTheBundleVersionsAndTheUpdatingPageDownloadsTheNewBundle()
    {
        // One bundle, "Menus": zipped as the server keeps it, named by the checksum of its bytes.
        byte[] bundle = System.Text.Encoding.UTF8.GetBytes("the Menus bundle");
        ICSharpCode.SharpZipLib.Checksum.Crc32 crc32 = new ICSharpCode.SharpZipLib.Checksum.Crc32();
        crc32.Update(bundle);
        string crc = crc32.Value.ToString("X").PadLeft(8, '0');
        string folder = Path.Combine(_served, "asset_bundle", GlobalVars.VersionMajor + "_" + GlobalVars.VersionMinor, MonoAssetBundleLoader.GetBuildBranch(), "android");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "ResAssetBundleVersion.unity3d"), "Menus\t" + crc + "\t" + bundle.Length + "\n");
        using (ZipArchive zip = new ZipArchive(File.Create(Path.Combine(folder, "Menus_" + crc)), ZipArchiveMode.Create))
        using (Stream entry = zip.CreateEntry("Menus").Open())
            entry.Write(bundle, 0, bundle.Length);
        string host = Serve();

        GameHarness.Reset();
        File.Delete(MonoAssetBundleLoaderV2.LocalVersionPath());
        GlobalVars.IsOfflineMode = true;
        NetworkConstants.update_server_domain = host;
        StartSupport.Boot(0);
        // The version list comes over HTTP before the index is entered.
        Assert.True(GameHarness.FramesUntil(() => StartSupport.Index() != null, 300));
        // The version list says Menus is new here: the index leads on to the updating page.
        Assert.Equal(SceneGeneralLogicDataV2.UpdatingAssetsSceneName, MonoTheIndex.GetNextScene());
        Assert.False(MonoAssetBundleLoaderV2.GetInstance().IsDownloadCompleted());

        // The server list's download address is this machine's server; the index, once logged in,
        // loads the page it was given.
        for (int i = 0; i < ServerGeneralLogicData.DownloadUrls.Length; i++) ServerGeneralLogicData.DownloadUrls[i] = host;
        Application.LoadLevel(MonoTheIndex.GetNextScene());
        Assert.True(GameHarness.FramesUntil(() => Application.loadedLevelName == SceneGeneralLogicDataV2.MainMenuSceneName, 300));
        Assert.True(MonoAssetBundleLoaderV2.GetInstance().IsDownloadCompleted());
        Assert.Equal(bundle, File.ReadAllBytes(Path.Combine(MonoAssetBundleLoaderV2.LocalAssetBundlePath(), "Menus.unity3d")));
        Assert.Contains("Menus\t" + crc, File.ReadAllText(MonoAssetBundleLoaderV2.LocalVersionPath()));
    }
}
