// Stand-in for UniShare's Twitter platform.
public class Twitter : OpenPlatformBase
{
    public static Twitter instance
    {
        get { return GetInstance<Twitter>("Twitter"); }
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
