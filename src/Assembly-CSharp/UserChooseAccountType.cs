/// <summary>
/// Kinds of account action a player can choose.
/// </summary>
public enum UserChooseAccountType
{
    LogIn, SignIn, ChangeAccount, ResetAccount
}
