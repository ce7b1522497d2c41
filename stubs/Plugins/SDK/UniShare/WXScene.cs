// Stand-in for UniShare's WXScene: where a WeChat share goes (a chat or the moments timeline).
public enum WXScene
{
    WXSceneSession,
    WXSceneTimeline
}
