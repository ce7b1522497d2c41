/*
 * Declares the shared message codes and the small containers used to move payloads through byte
 * buffers. CommandType holds one static numeric code per message, read by code that builds or
 * dispatches packets. DATA_STRING and VAR_DATA_STRING both carry a byte array plus a used length,
 * and report their wire size as a two-byte length prefix plus the used bytes. GeneralPackage wraps
 * one BaseNormalPacket and runs that payload against a WriteStream or a ReadStream over a caller's
 * buffer. It reports failure as -1 rather than throwing.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Message codes shared with the server, and each value must match what the server expects. Numbers
/// are not contiguous: 2, 9 to 16, 127, 196 to 203 and 207 have no entry here.
/// </summary>
[Serializable]
public class CommandType
{
    /// <summary>
    /// Each code is static and not readonly, so one value is shared by every reader and any code
    /// can reassign it at runtime. The codes 4105 and 4112 to 4114 are declared ahead of the small
    /// numbers.
    /// </summary>
    [NonSerialized]
    public static short CommandCode4105 = 4105;

    [NonSerialized]
    public static short CommandCode4112 = 4112;

    [NonSerialized]
    public static short CommandCode4113 = 4113;

    [NonSerialized]
    public static short CommandCode4114 = 4114;

    /// <summary>
    /// From here the codes run upward from 1, with the gaps listed in the class summary.
    /// </summary>
    [NonSerialized]
    public static short CommandCode1 = 1;

    [NonSerialized]
    public static short CommandCode3 = 3;

    [NonSerialized]
    public static short CommandCode4 = 4;

    [NonSerialized]
    public static short CommandCode5 = 5;

    [NonSerialized]
    public static short CommandCode6 = 6;

    [NonSerialized]
    public static short CommandCode7 = 7;

    [NonSerialized]
    public static short CommandCode8 = 8;

    [NonSerialized]
    public static short CommandCode17 = 17;

    [NonSerialized]
    public static short CommandCode18 = 18;

    [NonSerialized]
    public static short CommandCode19 = 19;

    [NonSerialized]
    public static short CommandCode20 = 20;

    [NonSerialized]
    public static short CommandCode21 = 21;

    [NonSerialized]
    public static short CommandCode22 = 22;

    [NonSerialized]
    public static short CommandCode23 = 23;

    [NonSerialized]
    public static short CommandCode24 = 24;

    [NonSerialized]
    public static short CommandCode25 = 25;

    [NonSerialized]
    public static short CommandCode26 = 26;

    [NonSerialized]
    public static short CommandCode27 = 27;

    [NonSerialized]
    public static short CommandCode28 = 28;

    [NonSerialized]
    public static short CommandCode29 = 29;

    [NonSerialized]
    public static short CommandCode30 = 30;

    [NonSerialized]
    public static short CommandCode31 = 31;

    [NonSerialized]
    public static short CommandCode32 = 32;

    [NonSerialized]
    public static short CommandCode33 = 33;

    [NonSerialized]
    public static short CommandCode34 = 34;

    [NonSerialized]
    public static short CommandCode35 = 35;

    [NonSerialized]
    public static short CommandCode36 = 36;

    [NonSerialized]
    public static short CommandCode37 = 37;

    [NonSerialized]
    public static short CommandCode38 = 38;

    [NonSerialized]
    public static short CommandCode39 = 39;

    [NonSerialized]
    public static short CommandCode40 = 40;

    [NonSerialized]
    public static short CommandCode41 = 41;

    [NonSerialized]
    public static short CommandCode42 = 42;

    [NonSerialized]
    public static short CommandCode43 = 43;

    [NonSerialized]
    public static short CommandCode44 = 44;

    [NonSerialized]
    public static short CommandCode45 = 45;

    [NonSerialized]
    public static short CommandCode46 = 46;

    [NonSerialized]
    public static short CommandCode47 = 47;

    [NonSerialized]
    public static short CommandCode48 = 48;

    [NonSerialized]
    public static short CommandCode49 = 49;

    [NonSerialized]
    public static short CommandCode50 = 50;

    [NonSerialized]
    public static short CommandCode51 = 51;

    [NonSerialized]
    public static short CommandCode52 = 52;

    [NonSerialized]
    public static short CommandCode53 = 53;

    [NonSerialized]
    public static short CommandCode54 = 54;

    [NonSerialized]
    public static short CommandCode55 = 55;

    [NonSerialized]
    public static short CommandCode56 = 56;

    [NonSerialized]
    public static short CommandCode57 = 57;

    [NonSerialized]
    public static short CommandCode58 = 58;

    [NonSerialized]
    public static short CommandCode59 = 59;

    [NonSerialized]
    public static short CommandCode60 = 60;

    [NonSerialized]
    public static short CommandCode61 = 61;

    [NonSerialized]
    public static short CommandCode62 = 62;

    [NonSerialized]
    public static short CommandCode63 = 63;

    [NonSerialized]
    public static short CommandCode64 = 64;

    [NonSerialized]
    public static short CommandCode65 = 65;

    [NonSerialized]
    public static short CommandCode66 = 66;

    [NonSerialized]
    public static short CommandCode67 = 67;

    [NonSerialized]
    public static short CommandCode68 = 68;

    [NonSerialized]
    public static short CommandCode69 = 69;

    [NonSerialized]
    public static short CommandCode70 = 70;

    [NonSerialized]
    public static short CommandCode71 = 71;

    [NonSerialized]
    public static short CommandCode72 = 72;

    [NonSerialized]
    public static short CommandCode73 = 73;

    [NonSerialized]
    public static short CommandCode74 = 74;

    [NonSerialized]
    public static short CommandCode75 = 75;

    [NonSerialized]
    public static short CommandCode76 = 76;

    [NonSerialized]
    public static short CommandCode77 = 77;

    [NonSerialized]
    public static short CommandCode78 = 78;

    [NonSerialized]
    public static short CommandCode79 = 79;

    [NonSerialized]
    public static short CommandCode80 = 80;

    [NonSerialized]
    public static short CommandCode81 = 81;

    [NonSerialized]
    public static short CommandCode82 = 82;

    [NonSerialized]
    public static short CommandCode83 = 83;

    [NonSerialized]
    public static short CommandCode84 = 84;

    [NonSerialized]
    public static short CommandCode85 = 85;

    [NonSerialized]
    public static short CommandCode86 = 86;

    [NonSerialized]
    public static short CommandCode87 = 87;

    [NonSerialized]
    public static short CommandCode88 = 88;

    [NonSerialized]
    public static short CommandCode89 = 89;

    [NonSerialized]
    public static short CommandCode90 = 90;

    [NonSerialized]
    public static short CommandCode91 = 91;

    [NonSerialized]
    public static short CommandCode92 = 92;

    [NonSerialized]
    public static short CommandCode93 = 93;

    [NonSerialized]
    public static short CommandCode94 = 94;

    [NonSerialized]
    public static short CommandCode95 = 95;

    [NonSerialized]
    public static short CommandCode96 = 96;

    [NonSerialized]
    public static short CommandCode97 = 97;

    [NonSerialized]
    public static short CommandCode98 = 98;

    [NonSerialized]
    public static short CommandCode99 = 99;

    [NonSerialized]
    public static short CommandCode100 = 100;

    [NonSerialized]
    public static short CommandCode101 = 101;

    [NonSerialized]
    public static short CommandCode102 = 102;

    [NonSerialized]
    public static short CommandCode103 = 103;

    [NonSerialized]
    public static short CommandCode104 = 104;

    [NonSerialized]
    public static short CommandCode105 = 105;

    [NonSerialized]
    public static short CommandCode106 = 106;

    [NonSerialized]
    public static short CommandCode107 = 107;

    [NonSerialized]
    public static short CommandCode108 = 108;

    [NonSerialized]
    public static short CommandCode109 = 109;

    [NonSerialized]
    public static short CommandCode110 = 110;

    [NonSerialized]
    public static short CommandCode111 = 111;

    [NonSerialized]
    public static short CommandCode112 = 112;

    [NonSerialized]
    public static short CommandCode113 = 113;

    [NonSerialized]
    public static short CommandCode114 = 114;

    [NonSerialized]
    public static short CommandCode115 = 115;

    [NonSerialized]
    public static short CommandCode116 = 116;

    [NonSerialized]
    public static short CommandCode117 = 117;

    [NonSerialized]
    public static short CommandCode118 = 118;

    [NonSerialized]
    public static short CommandCode119 = 119;

    [NonSerialized]
    public static short CommandCode120 = 120;

    [NonSerialized]
    public static short CommandCode121 = 121;

    [NonSerialized]
    public static short CommandCode122 = 122;

    [NonSerialized]
    public static short CommandCode123 = 123;

    [NonSerialized]
    public static short CommandCode124 = 124;

    [NonSerialized]
    public static short CommandCode125 = 125;

    [NonSerialized]
    public static short CommandCode126 = 126;

    [NonSerialized]
    public static short CommandCode128 = 128;

    [NonSerialized]
    public static short CommandCode129 = 129;

    [NonSerialized]
    public static short CommandCode130 = 130;

    [NonSerialized]
    public static short CommandCode131 = 131;

    [NonSerialized]
    public static short CommandCode132 = 132;

    [NonSerialized]
    public static short CommandCode133 = 133;

    [NonSerialized]
    public static short CommandCode134 = 134;

    [NonSerialized]
    public static short CommandCode135 = 135;

    [NonSerialized]
    public static short CommandCode136 = 136;

    [NonSerialized]
    public static short CommandCode137 = 137;

    [NonSerialized]
    public static short CommandCode138 = 138;

    [NonSerialized]
    public static short CommandCode139 = 139;

    [NonSerialized]
    public static short CommandCode140 = 140;

    [NonSerialized]
    public static short CommandCode141 = 141;

    [NonSerialized]
    public static short CommandCode142 = 142;

    [NonSerialized]
    public static short CommandCode143 = 143;

    [NonSerialized]
    public static short CommandCode144 = 144;

    [NonSerialized]
    public static short CommandCode145 = 145;

    [NonSerialized]
    public static short CommandCode146 = 146;

    [NonSerialized]
    public static short CommandCode147 = 147;

    [NonSerialized]
    public static short CommandCode148 = 148;

    [NonSerialized]
    public static short CommandCode149 = 149;

    [NonSerialized]
    public static short CommandCode150 = 150;

    [NonSerialized]
    public static short CommandCode151 = 151;

    [NonSerialized]
    public static short CommandCode152 = 152;

    [NonSerialized]
    public static short CommandCode153 = 153;

    [NonSerialized]
    public static short CommandCode154 = 154;

    [NonSerialized]
    public static short CommandCode155 = 155;

    [NonSerialized]
    public static short CommandCode156 = 156;

    [NonSerialized]
    public static short CommandCode157 = 157;

    [NonSerialized]
    public static short CommandCode158 = 158;

    [NonSerialized]
    public static short CommandCode159 = 159;

    [NonSerialized]
    public static short CommandCode160 = 160;

    /// <summary>
    /// This code and 168 to 181 are typed int rather than short. Comparing them with a short still
    /// works through promotion, but passing them where a short is required needs an explicit cast.
    /// </summary>
    [NonSerialized]
    public static int CommandCode161 = 161;

    [NonSerialized]
    public static short CommandCode162 = 162;

    [NonSerialized]
    public static short CommandCode163 = 163;

    [NonSerialized]
    public static short CommandCode164 = 164;

    [NonSerialized]
    public static short CommandCode165 = 165;

    [NonSerialized]
    public static short CommandCode166 = 166;

    [NonSerialized]
    public static short CommandCode167 = 167;

    [NonSerialized]
    public static int CommandCode168 = 168;

    [NonSerialized]
    public static int CommandCode169 = 169;

    [NonSerialized]
    public static int CommandCode170 = 170;

    [NonSerialized]
    public static int CommandCode171 = 171;

    [NonSerialized]
    public static int CommandCode172 = 172;

    [NonSerialized]
    public static int CommandCode173 = 173;

    [NonSerialized]
    public static int CommandCode174 = 174;

    [NonSerialized]
    public static int CommandCode175 = 175;

    [NonSerialized]
    public static int CommandCode176 = 176;

    [NonSerialized]
    public static int CommandCode177 = 177;

    [NonSerialized]
    public static int CommandCode178 = 178;

    [NonSerialized]
    public static int CommandCode179 = 179;

    [NonSerialized]
    public static int CommandCode180 = 180;

    [NonSerialized]
    public static int CommandCode181 = 181;

    /// <summary>
    /// From 182 the codes are typed short again.
    /// </summary>
    [NonSerialized]
    public static short CommandCode182 = 182;

    [NonSerialized]
    public static short CommandCode183 = 183;

    [NonSerialized]
    public static short CommandCode184 = 184;

    [NonSerialized]
    public static short CommandCode185 = 185;

    [NonSerialized]
    public static short CommandCode186 = 186;

    [NonSerialized]
    public static short CommandCode187 = 187;

    [NonSerialized]
    public static short CommandCode188 = 188;

    [NonSerialized]
    public static short CommandCode189 = 189;

    [NonSerialized]
    public static short CommandCode190 = 190;

    [NonSerialized]
    public static short CommandCode191 = 191;

    [NonSerialized]
    public static short CommandCode192 = 192;

    [NonSerialized]
    public static short CommandCode193 = 193;

    /// <summary>
    /// After 193 the numbering resumes at 204, while 194 and 195 are declared below under the names
    /// map and max.
    /// </summary>
    [NonSerialized]
    public static short CommandCode204 = 204;

    [NonSerialized]
    public static short CommandCode205 = 205;

    [NonSerialized]
    public static short CommandCode206 = 206;

    [NonSerialized]
    public static short CommandCode208 = 208;

    /// <summary>
    /// Power-up event notice.
    /// </summary>
    [NonSerialized]
    public static short map = 194;

    /// <summary>
    /// Map mini-game chance notice.
    /// </summary>
    [NonSerialized]
    public static short max = 195;
}

/// <summary>
/// Fixed-capacity byte string: the array is allocated once at construction and reused, and m_uLen
/// records how many leading bytes are in use.
/// </summary>
[Serializable]
public class DATA_STRING
{
    /// <summary>
    /// Number of valid bytes at the front of m_pData, set only by the constructor and SetData.
    /// </summary>
    public short m_uLen;

    public byte[] m_pData;

    /// <summary>
    /// Capacity that SetData checks against. The check matches the real array only while SIZE
    /// equals m_pData.Length, as the constructor leaves it.
    /// </summary>
    public int SIZE;

    public DATA_STRING(int size)
    {
        m_uLen = 0;
        SIZE = size;
        // SIZE is assigned first because the allocation reads it. For example, new DATA_STRING(32)
        // gives a 32-byte zeroed array with length 0.
        m_pData = new byte[SIZE];
    }

    /// <summary>
    /// Copies rather than keeps the caller's array, so later changes to data do not affect this
    /// object. A length over SIZE throws before anything is copied, and a length of 0 just resets
    /// the used length.
    /// </summary>
    public virtual void SetData(byte[] data, short length)
    {
        if (length > SIZE)
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        // Array.Copy throws if data holds fewer than length bytes or if length is negative, and in
        // those cases m_uLen keeps its old value.
        Array.Copy(data, 0, m_pData, 0, length);
        m_uLen = length;
    }

    public virtual int GetSerializedSize()
    {
        // The short prefix is 2 bytes from Marshal.SizeOf, so after SetData with length 10 this
        // returns 12, and before any SetData it returns 2.
        return Marshal.SizeOf(typeof(short)) + m_uLen;
    }

    public virtual int GetLength()
    {
        return m_uLen;
    }

    /// <summary>
    /// Returns the whole SIZE-byte array, not just the used part. After a shorter SetData, bytes
    /// from an earlier longer call remain past m_uLen, so readers must stop at GetLength().
    /// </summary>
    public virtual byte[] GetData()
    {
        return m_pData;
    }
}

/// <summary>
/// Variable byte string that holds a reference to the caller's array instead of a buffer of its
/// own, so it has no capacity limit.
/// </summary>
[Serializable]
public class VAR_DATA_STRING
{
    public short m_uLen;

    public byte[] m_pData;

    public VAR_DATA_STRING()
    {
        m_uLen = 0;
        m_pData = null;
    }

    public virtual void SetData(byte[] data, short length)
    {
        // Stores the reference without copying, so later writes to the caller's array show through
        // GetData. The length is not checked against data.Length.
        m_pData = data;
        m_uLen = length;
    }

    public virtual int GetSerializedSize()
    {
        // Same 2-byte prefix rule as DATA_STRING: a length of 5 gives 7, and an unset instance
        // gives 2.
        return Marshal.SizeOf(typeof(short)) + m_uLen;
    }

    /// <summary>
    /// Returns null until SetData has been called, since the constructor leaves m_pData null.
    /// </summary>
    public virtual byte[] GetData()
    {
        return m_pData;
    }

    public virtual short GetLength()
    {
        return m_uLen;
    }
}

/// <summary>
/// Adapter that runs one BaseNormalPacket over a byte buffer in either direction and turns every
/// failure into a -1 return.
/// </summary>
[Serializable]
public class GeneralPackage
{
    /// <summary>
    /// Set once by the constructor and used by both Serialize and Deserialize, so the same payload
    /// object is written from or filled in.
    /// </summary>
    private BaseNormalPacket _mpoUserLoad;

    public GeneralPackage(BaseNormalPacket payload)
    {
        _mpoUserLoad = payload;
    }

    /// <summary>
    /// Returns the number of bytes written, or -1 if the buffer is null, length is not positive,
    /// the payload is null, or anything inside throws.
    /// </summary>
    public virtual int Serialize(byte[] buffer, int length)
    {
        try
        {
            if (null == buffer || length <= 0 || null == _mpoUserLoad)
            {
                return -1;
            }

            // The earlier length > 0 check means the cast to uint cannot turn a negative value
            // into a huge capacity.
            WriteStream stream = new WriteStream(buffer, (uint)length);
            _mpoUserLoad.__n9652595f37edd08c51dfa265(stream);
            // Runs only after the payload call, because the written size passed as the last
            // argument is known only once the stream position has advanced. It receives the same
            // buffer, its capacity and that size.
            ProtocolHead.WriteLength(stream.GetBuffer(), length, (int)stream.GetPosition());
            // The final stream position is the packet size returned to the caller; for example, a
            // payload that advances the stream to 40 makes this return 40.
            return (int)stream.GetPosition();
        }
        catch (Exception)
        {
            // Every exception is swallowed here, so a caller sees only -1 and cannot tell an
            // overflowing buffer from any other failure.
            return -1;
        }
    }

    /// <summary>
    /// Applies the same guard checks as Serialize, then runs the payload against a ReadStream over
    /// the buffer.
    /// </summary>
    public virtual int Deserialize(byte[] buffer, int length)
    {
        try
        {
            if (null == buffer || length <= 0 || null == _mpoUserLoad)
            {
                return -1;
            }

            // The stream is bounded by the length argument, which may be smaller than
            // buffer.Length.
            ReadStream stream = new ReadStream(buffer, (uint)length);
            _mpoUserLoad.__n9652595f37edd08c51dfa265(stream);
            // Success is reported as 1, not as a byte count, so the number of bytes consumed is
            // not passed back to the caller.
            return 1;
        }
        catch (Exception)
        {
            // As in Serialize, any exception becomes -1, and the payload may be left partly
            // filled.
            return -1;
        }
    }
}
