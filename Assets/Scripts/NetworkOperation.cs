/*
 * Converts between raw protocol bytes and packet objects, in both directions. For incoming data,
 * UnpackPacket reads the length and command number from the message head through ProtocolHead. It
 * creates the packet class tied to that command number and lets a GeneralPackage wrapper fill it
 * from the bytes. For outgoing data, SendPacket and SerializePacket wrap a packet in
 * GeneralPackage and pack it into a scratch buffer. The first writes the used bytes straight to a
 * NetworkStream; the second returns them as a trimmed array that SendBytes can write later. All
 * members are static and keep no state between calls, and the two LogBitDump helpers only print
 * bytes for debugging.
 */
using System;
using System.Net.Sockets;

[Serializable]
public class NetworkOperation
{
	/// <summary>
	/// Expects inMsg to start with the protocol head that ProtocolHead parses. Returns the filled
	/// packet, or null after logging an error when the command number is unknown or deserialization
	/// fails, so callers must check for null.
	/// </summary>
	public static BaseNormalPacket UnpackPacket(byte[] inMsg)
	{		
		// The length read here is later handed to GeneralPackage.Deserialize as the size of the
		// message, so it bounds how much of inMsg is parsed.
		int specType = ProtocolHead.ReadLength(inMsg); // 读出协议长度部分
		int type = ProtocolHead.ReadCmd(inMsg); // 读出命令号部分

		// Logged for every incoming message before dispatch, including ones that later fail to
		// unpack.
		SuperDebug.Log(1, "UnPack Cmd Type: " + type);
	
		// Left null only until a branch matches; the final else returns before the null could be
		// used.
		BaseNormalPacket packet = null;

        //生成对应协议对象
        if (type == CommandType.CommandCode5)
        {
            // The chain compares in order and the first equal constant wins, so if two CommandType
            // members held the same value the later branch would never be reached. The branch
            // order does not follow the numeric codes, so a new code can go anywhere before the
            // final else.
            packet = new KeepLivePacket();
        }
        else if (type == CommandType.CommandCode1)
        {
            // Each branch only constructs an empty packet object; its fields are filled later,
            // when GeneralPackage deserializes inMsg into it.
            packet = new PlayerLoginPacket();
        }
        else if (type == CommandType.CommandCode6)
        {
            packet = new GetConnSvrInfoReadPacket();
        }
        else if (type == CommandType.CommandCode4)
        {
            packet = new RegisterReadPacket();
        }
        else if (type == CommandType.CommandCode73)
        {
            packet = new IAPReceiptReadPacket();
        }
        else if (type == CommandType.CommandCode17)
        {
            packet = new SPReadPacket();
        }
        else if (type == CommandType.CommandCode20)
        {
            packet = new GetDailyBonusPacket();
        }
        else if (type == CommandType.CommandCode26)
        {
            packet = new ExchangeKeyReadPacket();
        }
        else if (type == CommandType.CommandCode29)
        {
            packet = new SyncTimePacket();
        }
        else if (type == CommandType.CommandCode31)
        {
            packet = new GetDSvrListReadPacket();
        }
        else if (type == CommandType.CommandCode40)
        {
            packet = new QueryFriendListReadPacket();
        }
        else if (type == CommandType.CommandCode36)
        {
            packet = new QueryNotificationListReadPacket();
        }
        else if (type == CommandType.CommandCode34)
        {
            packet = new AddFriendReadPacket();
        }
        else if (type == CommandType.CommandCode38)
        {
            packet = new AnswerNotificationReadPacket();
        }
        else if (type == CommandType.CommandCode46)
        {
            packet = new DeleteFriendReadPacket();
        }
        else if (type == CommandType.CommandCode44)
        {
            packet = new ModifyNicknameReadPacket();
        }
        else if (type == CommandType.CommandCode42)
        {
            packet = new GetPlayerMetaReadPacket();
        }
        else if (type == CommandType.CommandCode52)
        {
            packet = new InviteReadPacket();
        }
        else if (type == CommandType.CommandCode57)
        {
            packet = new QueryPlayerDataReadPacket();
        }
        else if (type == CommandType.CommandCode58)
        {
            packet = new GMTalkPacket();
        }
        else if (type == CommandType.CommandCode59)
        {
            packet = new SyncPackDataPacket();
        }
        else if (type == CommandType.CommandCode61)
        {
            packet = new EquipmentPowerUpPacket();
        }
        else if (type == CommandType.CommandCode62)
        {
            packet = new EquipmentEvoUpPacket();
        }
        else if (type == CommandType.CommandCode63)
        {
            packet = new UseEggMachinePacket();
        }
        else if (type == CommandType.CommandCode140)
        {
            packet = new SyncLevelDataPacket();
        }
        else if (type == CommandType.CommandCode65)
        {
            packet = new LevelBeginPacket();
        }
        else if (type == CommandType.CommandCode66)
        {
            packet = new LevelFinishPacket();
        }
        else if (type == CommandType.CommandCode69)
        {
            packet = new SyncEquipedItemPacket();
        }
        else if (type == CommandType.CommandCode68)
        {
            packet = new SendMailReadPacket();
        }
        else if (type == CommandType.CommandCode70)
        {
            packet = new GetAssistantMetaReadPacket();
        }
        else if (type == CommandType.CommandCode71)
        {
            packet = new VerifyPlayerRelivePacket();
        }
        else if (type == CommandType.CommandCode76)
        {
            packet = new GetStoreProductIDListReadPacket();
        }
        else if (type == CommandType.CommandCode74)
        {
            packet = new ExpandPackPacket();
        }
        else if (type == CommandType.CommandCode75)
        {
            packet = new RechargeStaminaPacket();
        }
        else if (type == CommandType.CommandCode77)
        {
            packet = new OfflineFriendPointsPacket();
        }
        else if (type == CommandType.CommandCode78)
        {
            packet = new BrocastTextReadPacket();
        }
        else if (type == CommandType.CommandCode79)
        {
            packet = new NotifyStopServerReadPacket();
        }
        else if (type == CommandType.CommandCode81)
        {
            packet = new JoinChatRoomReadPacket();
        }
        else if (type == CommandType.CommandCode82)
        {
            packet = new SyncChatRoomStatePacket();
        }
        else if (type == CommandType.CommandCode84)
        {
            packet = new ChatMessageReadPacket();
        }
        else if (type == CommandType.CommandCode86)
        {
            packet = new AddAdPointsReadPacket();
        }
        else if (type == CommandType.CommandCode90)
        {
            packet = new QueryEggMachineTxtReadPacket();
        }
        else if (type == CommandType.CommandCode91)
        {
            packet = new SyncAchievementPacket();
        }
        else if (type == CommandType.CommandCode28)
        {
            packet = new BlackListReadPacket();
        }
        else if (type == CommandType.CommandCode95)
        {
            packet = new AppCheckSumErrorPacket();
        }
        else if (type == CommandType.CommandCode98)
        {
            packet = new RegistryCloseReadPacket();
        }
        else if (type == CommandType.CommandCode100)
        {
            packet = new SyncStageBonusReadPacket();
        }
        else if (type == CommandType.CommandCode101)
        {
            packet = new SyncUsedInviteCodeReadPacket();
        }
        else if (type == CommandType.CommandCode102)
        {
            packet = new SyncHandbookPacket();
        }
        else if (type == CommandType.CommandCode105)
        {
            packet = new SyncPhoneNumReadPacket();
        }
        else if (type == CommandType.CommandCode107)
        {
            packet = new CreateCommunityReadPacket();
        }
        else if (type == CommandType.CommandCode109)
        {
            packet = new JoinCommunityReadPacket();
        }
        else if (type == CommandType.CommandCode111)
        {
            packet = new SearchCommunityReadPacket();
        }
        else if (type == CommandType.CommandCode112)
        {
            packet = new SyncCommunityIDPacket();
        }
        else if (type == CommandType.CommandCode114)
        {
            packet = new QuitCommunityReadPacket();
        }
        else if (type == CommandType.CommandCode116)
        {
            packet = new FireCommunityReadPacket();
        }
        else if (type == CommandType.CommandCode118)
        {
            packet = new DismissCommunityReadPacket();
        }
        else if (type == CommandType.CommandCode120)
        {
            packet = new SetElderReadPacket();
        }
        else if (type == CommandType.CommandCode122)
        {
            packet = new SetLeaderReadPacket();
        }
        else if (type == CommandType.CommandCode126)
        {
            packet = new CommunitySuggestReadPacket();
        }
        else if (type == CommandType.CommandCode124)
        {
            packet = new SetupCommunityReadPacket();
        }
        else if (type == CommandType.CommandCode136)
        {
            packet = new GetCommunityAwardReadPacket();
        }
        else if (type == CommandType.CommandCode138)
        {
            packet = new GetCommunityRankListReadPacket();
        }
        else if (type == CommandType.CommandCode129)
        {
            packet = new JoinCommunityChatRoomReadPacket();
        }
        else if (type == CommandType.CommandCode131)
        {
            packet = new CommunityChatMessageReadPacket();
        }
        else if (type == CommandType.CommandCode132)
        {
            packet = new SyncCommunityChatRoomStatePacket();
        }
        else if (type == CommandType.CommandCode134)
        {
            packet = new ReactCommunityJoinReadPacket();
        }
        else if (type == CommandType.CommandCode139)
        {
            packet = new ReLoginPacket();
        }
        else if (type == CommandType.CommandCode147)
        {
            packet = new GetBadgeListReadPacket();
        }
        else if (type == CommandType.CommandCode143)
        {
            packet = new UpgradeBadgeReadPacket();
        }
        else if (type == CommandType.CommandCode145)
        {
            packet = new ResetBadgeReadPacket();
        }
        else if (type == CommandType.CommandCode141)
        {
            packet = new SyncEquipedItemExPacket();
        }
        else if (type == CommandType.CommandCode149)
        {
            packet = new SetWeakGuideFlagPacket();
        }
        else if (type == CommandType.CommandCode150)
        {
            packet = new SyncTaskPacket();
        }
        else if (type == CommandType.CommandCode154)
        {
            packet = new SyncRewardTaskInfoPacket();
        }
        else if (type == CommandType.CommandCode166)
        {
            packet = new BindRealNamePacket();
        }
        else if (type == CommandType.map)
        {
            // Compared against CommandType.map rather than a numbered constant; the match works
            // the same way as in the other branches.
            packet = new PowerUpEventReadPacket();
        }
        else if (type == CommandType.CommandCode156)
        {
            packet = new SyncCommunityHistoryChatReadPacket();
        }
        else if (type == CommandType.CommandCode169)
        {
            packet = new CommitPvPResultReadPacket();
        }
        else if (type == CommandType.CommandCode170)
        {
            // CommandCode170 and CommandCode171 each get their own packet class here, so each is
            // deserialized with its own layout.
            packet = new GetPvPLogWritePacket();
        }
        else if (type == CommandType.CommandCode171)
        {
            packet = new GetPvPLogReadPacket();
        }
        else if (type == CommandType.CommandCode157)
        {
            packet = new SyncVIPReadPacket();
        }
        else if (type == CommandType.CommandCode160)
        {
            packet = new UseEggMachineChainPacket();
        }
        else if (type == CommandType.CommandCode173)
        {
            packet = new ResetInfiniteLevelReadPacket();
        }
        else if (type == CommandType.CommandCode175)
        {
            packet = new GetInfiniteLevelRankAwardReadPacket();
        }
        else if (type == CommandType.CommandCode161)
        {
            packet = new GetStaminaToSavePacket();
        }
        else if (type == CommandType.CommandCode162)
        {
            packet = new SyncMiniGameResultPacket();
        }
        else if (type == CommandType.max)
        {
            // Compared against CommandType.max rather than a numbered constant; the match works
            // like every other branch.
            packet = new MapMiniGameChanceReadPacket();
        }
        else if (type == CommandType.CommandCode164)
        {
            packet = new SyncEasterEggPacket();
        }
        else if (type == CommandType.CommandCode177)
        {
            packet = new GetCommunityLevelReadPacket();
        }
        else if (type == CommandType.CommandCode179)
        {
            packet = new GetCommunityLevelFinishRankListReadPacket();
        }
        else if (type == CommandType.CommandCode181)
        {
            packet = new SetCommunityLevelHardReadPacket();
        }
        else if (type == CommandType.CommandCode165)
        {
            packet = new SyncAdditionalFriendReadPacket();
        }
        else if (type == CommandType.CommandCode167)
        {
            packet = new InsideWorldChangeLineReadPacket();
        }
        else if (type == CommandType.CommandCode182)
        {
            packet = new SyncWorldBossReadPacket();
        }
        else if (type == CommandType.CommandCode184)
        {
            packet = new SyncWorldBossRankReadPacket();
        }
        else if (type == CommandType.CommandCode185)
        {
            packet = new SyncWorldBossExchangePacket();
        }
        else if (type == CommandType.CommandCode186)
        {
            packet = new SyncCustomEggMachinePacket();
        }
        else if (type == CommandType.CommandCode187)
        {
            packet = new SyncInsideWorldPacket();
        }
        else if (type == CommandType.CommandCode189)
        {
            packet = new SyncInsideWorldExchangePacket();
        }
        else if (type == CommandType.CommandCode190)
        {
            packet = new SyncLevelFightCountInfoReadPacket();
        }
        else if (type == CommandType.CommandCode192)
        {
            packet = new SyncInsideWorldRankReadPacket();
        }
        else if (type == CommandType.CommandCode205)
        {
            packet = new GetEmblemListReadPacket();
        }
        else if (type == CommandType.CommandCode208)
        {
            packet = new SetEquipedEmblemReadPacket();
        }
        else
        {
            //错误
            SuperDebug.LogError(1, "Error UnPack PackType: " + type);
            // An unknown command returns before any GeneralPackage is built, so nothing after the
            // head of inMsg is read.
            return null;
        }

        // The wrapper handles the packing, while the packet created above receives the parsed data
        // and is the object finally returned.
        GeneralPackage generalPackage = new GeneralPackage(packet); //构建package
        // Only a negative result counts as failure; zero or a positive value is accepted. For
        // example, a result of -1 logs the packet type and length, then returns null.
        if (0 > generalPackage.Deserialize(inMsg, specType)) //UnPack数据
        {
            // The packet type and the length from the head are logged together so a failing
            // message can be matched to its declared size.
            SuperDebug.LogError(1, "Error UnPack " + "PackType: " + packet.ENU_PACKET_TYPE + " uLen: " + specType);
            return null;
        }
		
		// The same instance created in the chain above, now holding the deserialized fields.
		return packet;
	}

    // POST数据
    public static bool SendBytes(NetworkStream stream, byte[] outMsg)
	{
		// Returns false without writing when the stream is null; otherwise writes all of outMsg in
		// one call and returns true. Errors raised by NetworkStream.Write, such as on a closed
		// stream, are not caught and reach the caller.
		if(null == stream) return false;
		
		// The whole array is written, so outMsg should be exactly the bytes to send, such as the
		// trimmed array from SerializePacket.
		stream.Write(outMsg, 0, outMsg.Length);
		return true;
	}
		
	public static bool SendPacket(NetworkStream stream, BaseNormalPacket packet) 
	{
        // Checked before the buffer is allocated, so a null stream costs no allocation or packing.
        if (null == stream) return false;
		
		// A fresh buffer on each call means separate sends never share memory; it is one byte
		// larger than the limit passed to Serialize below.
		byte[] buff = new byte[NetworkConstants.PACKAGE_MAX_LENGTH + 1];
		int sLen = 0;
		
		GeneralPackage gPack = new GeneralPackage(packet); //构建package
        // Serialize returns how many bytes it wrote into buff, at most the limit passed in.
        sLen = gPack.Serialize(buff, NetworkConstants.PACKAGE_MAX_LENGTH); //Pack数据

        // Zero is treated as a failure too, so an empty result is never written to the stream.
        if (sLen <= 0) // Pack失败
        {
			// Logged with Log rather than LogError, unlike the unpack failures above.
			SuperDebug.Log(1, "Error Pack " + "PackType: " + packet.ENU_PACKET_TYPE);
            return false;
        }
			
		// Only the first sLen bytes go out; with sLen of 20, 20 bytes are written and the rest of
		// buff is ignored.
		stream.Write(buff, 0, sLen);
		
		return true;
	}
	
	/// <summary>
	/// Packs a packet the same way as SendPacket but returns the bytes instead of writing them, so
	/// they can be queued or sent later with SendBytes. Returns null when packing fails or produces
	/// zero bytes.
	/// </summary>
	public static byte[] SerializePacket(BaseNormalPacket package) 
	{
		byte[] buff = new byte[NetworkConstants.PACKAGE_MAX_LENGTH + 1];
		int sLen = 0;
		
		GeneralPackage gPack = new GeneralPackage(package); //构建package
        sLen = gPack.Serialize(buff, NetworkConstants.PACKAGE_MAX_LENGTH); //Pack数据
        if (sLen <= 0) // Pack失败
        {
			SuperDebug.Log(1, "Error Pack " + "PackType: " + package.ENU_PACKET_TYPE);
            return null;
        }
		
		// Copying into an exact-length array matters because SendBytes writes the whole array;
		// returning buff itself would send its unused trailing bytes. With sLen of 20, the result
		// has 20 bytes.
		byte[] packageStream = new byte[sLen];
		Array.Copy(buff, 0, packageStream, 0, sLen);
		return packageStream;
	}
	
	/// <summary>
	/// Dumps every byte of buffer.
	/// </summary>
	public static void LogBytes(byte[] buffer)
	{
		LogBitDump(buffer, buffer.Length);
	}
	
	/// <summary>
	/// Logs one line per byte for the first length bytes; length must not exceed buffer.Length or
	/// the indexing throws IndexOutOfRangeException.
	/// </summary>
	public static void LogBitDump(byte[] buffer, int length)
	{
		for(int i = 0; i < length; ++i)
		{
			// A new zeroed array for each byte, so bits from the previous byte never carry over
			// and only set bits need writing.
			int[] nums = new int[8];
			for(int j = 0; j < 8; ++j)
			{
				// j counts from the least significant bit, so for byte value 5, nums[0] and
				// nums[2] become 1.
				if((buffer[i] & (1 << j)) != 0) 
				{
					nums[j] = 1;
				}
			}
			// Printed from nums[7] down to nums[0], giving the most significant bit first; byte
			// value 5 at index 3 logs "3:00000101".
			SuperDebug.Log(1, i + ":" + nums[7] + nums[6] + nums[5] + nums[4] + nums[3] + nums[2] + nums[1] + nums[0]);
		}
		// A separator marks the end of the dump and is printed even when length is 0.
		SuperDebug.Log(1, "*********************");
	}
}
