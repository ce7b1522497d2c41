/*
 * Records point grants as receipts, each tagged with a new GUID, persists them as strings under
 * "AdPointReceiptCache", and uploads every cached receipt in packets. AddPoints appends and saves
 * a receipt, then uploads the whole cache. Receipts stay until RemoveReceiptsByUuid deletes them,
 * so each upload resends every receipt not yet removed. Each list operation first reloads the list
 * from storage through GetAdPointReceipts. A separate static pending-point count is only stored
 * and returned.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using MiniJSON;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class AdPointReceipt {

    public int type;
    public string uuid;
    public int point;

    public AdPointReceipt ( int _type, string _uuid, int _point ) {
        type = _type;
        uuid = _uuid;
        point = _point;
    }

    /// <summary>
    /// The format is "uuid:type:point", which differs from the constructor's argument order.
    /// Example: type 3, uuid "u", point 50 gives "u:3:50".
    /// </summary>
    public override string ToString () {
        return System.String.Empty + uuid + ":" + type + ":" + point;
    }

    public static AdPointReceipt Parse ( string adPointReceiptString ) {
        // A Guid string holds hyphens but no colons, so a stored receipt splits into exactly three
        // fields: uuid, type, point.
        string[] receiptArray = adPointReceiptString.Split ( ":"[0] );

        // Fewer than three fields yields null, and fields past the third are ignored.
        AdPointReceipt item = null;
        if ( receiptArray.Length >= 3 )
            item = new AdPointReceipt ( UnityBuiltins.parseInt ( receiptArray[1] ), receiptArray[0], UnityBuiltins.parseInt ( receiptArray[2] ) );

        return item;
    }

    public static AdPointReceipt Create ( int _type, int _point ) {
        // Each call draws a new GUID, so two grants with equal type and point remain separate
        // receipts.
        return new AdPointReceipt ( _type, GenerateUuid (), _point );
    }

    public static string GenerateUuid () {
        return Guid.NewGuid ().ToString ();
    }

}

[System.Serializable]
public class AdPointsGeneralLogicV2 {

    /// <summary>
    /// Only SetPendingPoints changes this; the receipt code never touches it.
    /// </summary>
    [NonSerialized ()]
    static int adPointsCount;
    /// <summary>
    /// Replaced on each reload; null when the stored array is missing or empty.
    /// </summary>
    [NonSerialized ()]
    static List<AdPointReceipt> adPointReceiptList;

    /// <summary>
    /// GrantRandomPoints passes the literal 3, which equals PointTypeThree.
    /// </summary>
    [NonSerialized ()]
    public static int PointTypeOne = 1;
    [NonSerialized ()]
    public static int PointTypeTwo = 2;
    [NonSerialized ()]
    public static int PointTypeThree = 3;
    [NonSerialized ()]
    public static int PointTypeFour = 4;

    /// <summary>
    /// The receipt is saved to the local cache before uploading. It stays cached until
    /// RemoveReceiptsByUuid is called, when the server's answer counts it. Always returns
    /// true.
    /// </summary>
    public static bool AddPoints ( int _type, int _point ) {
        AdPointReceipt receipt = AdPointReceipt.Create ( _type, _point );

        AddAdPointReceipt ( receipt );
        UploadLocalPointRecordsToServer ();

        return true;
    }

    /// <summary>
    /// Deletes every cached receipt carrying this uuid and saves the result.
    /// </summary>
    public static void RemoveReceiptsByUuid ( string uuid ) {
        RemoveLocalPointRecordWithUUID ( uuid );
    }

    public static void SendPendingReceipts () {
        UploadLocalPointRecordsToServer ();
    }

    static void AddAdPointReceipt ( AdPointReceipt receipt ) {
        // Reloading first makes the append build on stored data rather than a stale list.
        GetAdPointReceipts ();

        if ( adPointReceiptList == null )
            adPointReceiptList = new List<AdPointReceipt> ();

        adPointReceiptList.Add ( receipt );
        SaveAdPointReceipts ();
        GameDataStore.GetInstance ().Save ();
    }

    static void RemoveLocalPointRecordWithUUID ( string uuid ) {
        GetAdPointReceipts ();

        if ( adPointReceiptList != null )
            for ( int i = 0 ; i < adPointReceiptList.Count ; i++ )
                if ( adPointReceiptList[i].uuid == uuid ) {
                    adPointReceiptList.RemoveAt ( i );
                    // Stepping back re-checks the element that RemoveAt shifted into index i.
                    i--;
                }

        // Saving runs even when nothing matched. An emptied list deletes the key.
        SaveAdPointReceipts ();
        GameDataStore.GetInstance ().Save ();
    }

    /// <summary>
    /// Receipts are added in list order, and each packet is sent once IsValid returns true; a new
    /// packet starts afterwards. Any partly filled packet is sent at the end. Send results are
    /// ignored and no receipt is removed here.
    /// </summary>
    static void UploadLocalPointRecordsToServer () {
        GetAdPointReceipts ();

        {
            if ( adPointReceiptList != null ) {
                AddAdPointsWritePacket writePacket = null;

                for ( int i = 0 ; i < adPointReceiptList.Count ; i++ ) {
                    if ( writePacket == null )
                        writePacket = new AddAdPointsWritePacket ();

                    // Type is narrowed to byte and point to short, so larger values wrap. Example:
                    // point 70000 is sent as 4464.
                    writePacket.AddItemWithTypeAndUUIDAndPoint ( (byte) adPointReceiptList[i].type, adPointReceiptList[i].uuid, (short) adPointReceiptList[i].point );
                    if ( writePacket.IsValid () ) {
                        bool success = MonoNetworkManagerV2.GetInstance ().SendPack ( writePacket );
                        writePacket = null;
                    }
                }

                if ( writePacket != null ) {
                    bool success = MonoNetworkManagerV2.GetInstance ().SendPack ( writePacket );
                    writePacket = null;
                }
            }
        }
    }

    /// <summary>
    /// A null or empty list deletes the key instead of storing an empty array.
    /// </summary>
    static void SaveAdPointReceipts () {
        if ( adPointReceiptList != null && adPointReceiptList.Count > 0 ) {
            string[] adPointReceiptArray = new string[adPointReceiptList.Count];

            for ( int i = 0 ; i < adPointReceiptList.Count ; i++ )
                adPointReceiptArray[i] = adPointReceiptList[i].ToString ();

            PlayerPrefsX.SetStringArray ( "AdPointReceiptCache", adPointReceiptArray );
        } else
            GameDataStore.GetInstance ().DeleteKey ( "AdPointReceiptCache" );
    }

    /// <summary>
    /// Overwrites the static list on every call, so unsaved changes to it are lost.
    /// </summary>
    static void GetAdPointReceipts () {
        if ( GameDataStore.GetInstance ().HasKey ( "AdPointReceiptCache" ) == true )
            {
                string[] adPointReceiptArray = PlayerPrefsX.GetStringArray ( "AdPointReceiptCache" );

                if ( adPointReceiptArray.Length > 0 ) {
                    adPointReceiptList = new List<AdPointReceipt> ( adPointReceiptArray.Length );
                    for ( int i = 0 ; i < adPointReceiptArray.Length ; i++ )
                        adPointReceiptList.Add ( AdPointReceipt.Parse ( adPointReceiptArray[i] ) );
                } else
                    adPointReceiptList = null;
            } else
            adPointReceiptList = null;
    }

    public static void GrantRandomPoints () {
        // Range(int, int) excludes its upper bound, so the grant is 10 to 99 points of type 3.
        bool result = AddPoints ( 3, UnityEngine.Random.Range ( 10, 100 ) );
    }

    public static int GetPendingPoints () {
        return adPointsCount;
    }

    public static void SetPendingPoints ( int _adPointsCount ) {
        adPointsCount = _adPointsCount;
    }

}
