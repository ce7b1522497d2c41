/*
 * Holds one asset bundle's name, CRC string and file size, plus an existence flag that starts
 * false and is only ever set to true by MarkExists; BuildRemoteUrl joins these into a download
 * address.
 */
using System;

using Boo.Lang.Runtime;

[Serializable]
public sealed class BundleInfoV2
{
    private string _name;

    private string _crc;

    private int _filesize;

    private bool _exist;

    public BundleInfoV2(string name, string crc, int filesize)
    {
        this._name = name;
        this._crc = crc;
        this._filesize = filesize;
        this._exist = false;
    }

    public string BuildRemoteUrl()
    {
        // The result is the remote path, "/", the name, "_" and the CRC joined in that order, so
        // name "ui" with CRC "ab12" gives "<remote path>/ui_ab12".
        return RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(MonoAssetBundleLoaderV2.RemoteAssetBundlePath(), (object) "/"), (object) this._name), (object) "_"), (object) this._crc);
    }

    public string GetName()
    {
        return this._name;
    }

    public string GetCrc()
    {
        return this._crc;
    }

    public int GetFileSize()
    {
        return this._filesize;
    }

    public void MarkExists()
    {
        this._exist = true;
        return;
    }

    public bool IsExisting()
    {
        return this._exist;
    }
}
