/// <summary>
/// The result codes of a sign-in reply; Success is ScAccountSignInAccessToken.ResultSuccess.
/// </summary>
public enum SocialSignInResultCode
{
    Success = ScAccountSignInAccessToken.ResultSuccess
}
