/*
 * Checks that SafeInt and SafeFloat throw on a read once their stored field was written past the
 * setter, but only while their static check switch is on. Each test turns the switch off again
 * before it ends. Equality goes by value, while == and != throw.
 */
using System;
using System.Reflection;
using Xunit;

// The tamper checks of SafeInt and SafeFloat share one static switch each, so their cases stay in
// one class and run one after another.
public class SafeValueTests
{
    /// <summary>
    /// Writes the private instance field val by reflection, so the stored value changes without the
    /// setter; the object passed must be of the field's type, an int for SafeInt and a float for
    /// SafeFloat.
    /// </summary>
    static void Tamper(object safe, object raw)
    {
        safe.GetType().GetField("val", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(safe, raw);
    }

    [Fact]
    public void SafeIntRefusesAChangeMadeBesideTheSetterOnlyWhileCheckingIsOn()
    {
        var gold = new SafeInt(10);
        Tamper(gold, 99);
        SafeInt.SetCheck(false);
        Assert.Equal(99, gold.value);
        SafeInt.SetCheck(true);
        try
        {
            var e = Assert.Throws<Exception>(() => gold.value);
            Assert.Equal(MoleExceptions.CHEATING_DATA_EXCEPTION, e.Message);
            Assert.Equal(99, gold.valueWithoutCheck);
            // Writing through the setter makes the value consistent again, so this read passes
            // with checking still on.
            gold.value = 5;
            Assert.Equal(5, gold.value);
        }
        finally
        {
            SafeInt.SetCheck(false);
        }
    }

    [Fact]
    public void SafeFloatRefusesAChangeMadeBesideTheSetterOnlyWhileCheckingIsOn()
    {
        var speed = new SafeFloat(1.5f);
        SafeFloat.SetCheck(true);
        try
        {
            Assert.Equal(1.5f, speed.value);
            Tamper(speed, 9.5f);
            Assert.Throws<Exception>(() => speed.value);
            Assert.Throws<Exception>(() => speed.GetHashCode());
        }
        finally
        {
            SafeFloat.SetCheck(false);
        }
        Assert.Equal(9.5f, speed.value);
    }

    [Fact]
    public void EqualityGoesByValueAndTheOperatorsAlwaysThrow()
    {
        Assert.True(new SafeInt(7).Equals(new SafeInt(7)));
        Assert.False(new SafeInt(7).Equals(new SafeInt(8)));
        Assert.False(new SafeFloat(2f).Equals(null));
        Assert.True(new SafeFloat(2f).Equals(new SafeFloat(2f, 0)));
        SafeInt a = new SafeInt(1);
        Assert.Throws<Exception>(() => a == null);
        Assert.Throws<Exception>(() => a != new SafeInt(1));
    }
}
