/*
 * Checks that WriteStream writes integers most significant byte first and a string as a two-byte
 * length followed by its bytes, that ReadStream reads the integers back, and that a write past the
 * given length throws and leaves the position unchanged.
 */
using System;
using Xunit;

public class WriteStreamTests
{
    [Fact]
    public void IntegersGoOutInNetworkOrderAndReadStreamReadsThemBack()
    {
        byte[] buffer = new byte[32];
        WriteStream w = new WriteStream(buffer, (uint)buffer.Length);
        w.Write((short)0x0102);
        w.Write(0x03040506);
        w.Write(0x0708090A0B0C0D0EL);
        VAR_DATA_STRING text = new VAR_DATA_STRING();
        text.SetData(new byte[] { 0x41, 0x42 }, 2);
        w.Write(text);
        // 0x0102 gives 1,2, the int gives 3 to 6, the long gives 7 to 14, and the string adds 0,2
        // then 0x41,0x42, which makes 18 bytes.
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 0, 2, 0x41, 0x42 }, buffer[..18]);
        Assert.Equal(18u, w.GetPosition());

        ReadStream r = new ReadStream(buffer, w.GetPosition());
        Assert.Equal((short)0x0102, r.Read((short)0));
        Assert.Equal(0x03040506, r.Read(0));
        Assert.Equal(0x0708090A0B0C0D0EL, r.Read(0L));
    }

    [Fact]
    public void AWriteThatPassesTheGivenLengthIsRefusedAndLeavesThePosition()
    {
        // The limit is the length given, not the array's: 6 of the 16 bytes.
        WriteStream w = new WriteStream(new byte[16], 6);
        w.Write(1);
        // Only 2 of the 6 bytes are left, so a four-byte write throws.
        Assert.Throws<Exception>(() => w.Write(2));
        Assert.Equal(4u, w.GetPosition());
        w.Write((short)3);
        // The position is now 6, so even a single byte is refused.
        Assert.Throws<Exception>(() => w.Write((byte)4));
        Assert.Throws<Exception>(() => w.Write(new byte[1]));
        Assert.Equal(6u, w.GetPosition());
    }
}
