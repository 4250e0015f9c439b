public class EncryptServiceImpl
{
    public static readonly EncryptServiceImpl sharedInstance = new EncryptServiceImpl();

    /// <summary>The game server's address; this text until the gate's answer sets it.</summary>
    public string UrlGameServer = "http://127.0.0.1:80";
}
