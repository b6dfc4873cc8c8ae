using UnityEngine;

/// <summary>
/// Empty placeholder types; nothing uses them.
/// </summary>
public class SignInContext
{

}

public class SignInStateHandler
{

    public void Handle(SignInContext context)
    {

    }
}
