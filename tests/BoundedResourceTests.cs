/*
 * Checks that a resource of max 120 clamps to 0 and 120 on whole amounts, on fractions of its max
 * and on direct sets.
 */
using Xunit;

public class BoundedResourceTests
{
    [Fact]
    public void GainAndRestoreStopAtMaxAndConsumeStopsAtZero()
    {
        var hp = new BoundedResource(120, true);
        Assert.True(hp.IsFull());
        hp.Consume(90);
        Assert.Equal(30, hp.GetCurrent());
        Assert.Equal(90, hp.GetDeficit());
        // 30 left of max 120 gives 0.25.
        Assert.Equal(0.25f, hp.GetFillRatio());
        hp.Gain(500);
        Assert.True(hp.IsFull());
        hp.Consume(1000);
        Assert.True(hp.IsEmpty());
        Assert.Equal(0, hp.GetCurrent());
    }

    [Fact]
    public void FractionsScaleByMaxAndClamp()
    {
        var hp = new BoundedResource(120, true);
        // A fraction is of the max: 0.25 × 120 = 30, leaving 90.
        hp.ConsumeFraction(0.25f);
        Assert.Equal(90, hp.GetCurrent());
        hp.ConsumeFraction(2f);
        Assert.True(hp.IsEmpty());
        // From empty, 0.5 × 120 restores 60.
        hp.RestoreFraction(0.5f);
        Assert.Equal(60, hp.GetCurrent());
        // 60 + 0.75 × 120 = 150, which clamps to 120.
        hp.RestoreFraction(0.75f);
        Assert.True(hp.IsFull());
        hp.SetCurrent(500);
        Assert.Equal(120, hp.GetCurrent());
    }
}
