using System;

/// <summary>
/// A channel that logs in with the game's own account and pays through the channel's pay SDK.
/// </summary>
[Serializable]
public class TheBiliAccountManagerV2 : TheOriginalAccountManager
{
    public TheBiliAccountManagerV2()
        : base(OriginalAccountRegion.CHINA)
    {
    }

    public override void Login()
    {
        base.Login();
        MonoBiliPayManager.GetInstance().InitSDK();
    }

    public override void ReportLevelUp(string productId, string productName, float price)
    {
        MonoBiliPayManager.GetInstance().LoginAndPay(productId, ((int)price).ToString());
    }
}
