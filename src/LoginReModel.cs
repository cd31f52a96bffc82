/// <summary>
/// The game server's answer to galaxy/login: the online account and its starting currencies.
/// </summary>
public class LoginReModel
{
    public string username;
    public string displayname;
    public int money;
    public int win;
    public int lose;
    public int lelvel;
    public int crystal;
    public int coin;
}
