// Stand-in for UniShare's WeChat (Weixin) platform.
public class Weixin : OpenPlatformBase
{
    public static Weixin instance
    {
        get { return GetInstance<Weixin>("Weixin"); }
    }

    /// <summary>
    /// Only scene is used; real sharing sends the link.
    /// </summary>
    public void Share(string title, string description, string url, string userName, WXScene scene)
    {
        AnswerNotShared("link to " + scene);
    }

    public void ShareWithImage(string imagePath, WXScene scene)
    {
        AnswerNotShared("image to " + scene);
    }
}
