using System;
using Boo.Lang.Runtime;

[Serializable]
public class AccountGeneralLogicData
{
	public AccountGeneralLogicData()
	{
	}

	public static string ChangePasswordUrl()
	{
		// Joins the scheme, the host and a path whose mod query value selects the password-change
		// page; the other forum URLs differ only in that value.
		return RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://", ServerGeneralLogic.kts()), "/bbs/member.php?mod=changepasswd&mobile=2");
	}

	public static string ResetPasswordUrl()
	{
		return "https://secure.bilibili.com/resetpwd";
	}

	public static string ForgotPasswordUrl()
	{
		return RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://", ServerGeneralLogic.kts()), "/bbs/member.php?mod=lostpasswd&mobile=2");
	}

	public static string RegisterUrl()
	{
		return "http://m.acg.tv/reg";
	}

	public static string ForumRegisterUrl()
	{
		return RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://", ServerGeneralLogic.kts()), "/bbs/member.php?mod=register&mobile=2");
	}
}
