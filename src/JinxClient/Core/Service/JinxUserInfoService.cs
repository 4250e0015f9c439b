public interface JinxUserInfoService
{
    /// <summary>The user has signed up.</summary>
    bool GetUserIsLogIn();

    /// <summary>The stored JinxUser JSON.</summary>
    string GetJinxUserInfo();

    bool GetNickNameIsChange();

    void SetNickNameIsChange(bool isChange);
}
