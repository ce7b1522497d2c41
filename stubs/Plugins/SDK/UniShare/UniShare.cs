// Stand-in for the UniShare social-share SDK's result types: what a share or sign-in answers.
public static class UniShare
{
    public enum ReturnType
    {
        RETURNTYPE_DEFAULT,
        RETURNTYPE_SUCCESS,
        RETURNTYPE_NEED_OAUTH,
        RETURNTYPE_OAUTH_FAILED,
        RETURNTYPE_OAUTH_TIMEOUT,
        RETURNTYPE_OTHER_ERROR
    }

    public class ResponseResult
    {
        public ReturnType returnType;

        public ResponseResult(ReturnType returnType)
        {
            this.returnType = returnType;
        }
    }
}
