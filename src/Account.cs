/// <summary>
/// Signed-in user's access token and user id, set by AccountManager.
/// </summary>
public class Account
{
    public string accessToken { get; set; }
    public int userId { get; set; }
}
