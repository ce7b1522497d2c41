// Stand-in for UniShare's Facebook platform.
public class Facebook_Platform : OpenPlatformBase
{
    public static Facebook_Platform instance
    {
        get { return GetInstance<Facebook_Platform>("Facebook"); }
    }

    /// <summary>
    /// Ignores text; the real platform posts it.
    /// </summary>
    public void Share(string text)
    {
        AnswerNotShared("text");
    }

    public void UploadPhoto(string caption, string imagePath)
    {
        AnswerNotShared("photo " + imagePath);
    }
}
