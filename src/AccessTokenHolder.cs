/// <summary>
/// Static slot for the access token that both HTTP services put into request URLs.
/// </summary>
public class AccessTokenHolder
{
    public static string accessToken { get; set; }
}
