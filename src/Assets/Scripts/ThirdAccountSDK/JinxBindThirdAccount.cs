using UnityEngine;

/// <summary>The receiver of the sign-in SDK's answers to a bind, sent as messages to this object of the scene.</summary>
public class JinxBindThirdAccount : JinxBindThirdController
{
    void BindAccountSuccess(PlatformName appConstant_PlatformName)
    {
        AccountBind_SucceedForAlneNor(GameGate.ThidID, appConstant_PlatformName);
    }

    void BindAccountFail(string ErrMsg)
    {
        AccountBind_Fail(ErrMsg);
    }
}
