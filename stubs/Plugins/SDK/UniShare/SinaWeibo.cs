// Stand-in for UniShare's Sina Weibo platform.
public class SinaWeibo : OpenPlatformBase
{
    public static SinaWeibo instance
    {
        get { return GetInstance<SinaWeibo>("SinaWeibo"); }
    }

    /// <summary>
    /// Ignores text; the real platform posts it.
    /// </summary>
    public void Share(string text)
    {
        AnswerNotShared("text");
    }

    public void ShareWithImage(string text, string imagePath)
    {
        AnswerNotShared("image " + imagePath);
    }
}
