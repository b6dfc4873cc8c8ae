using UnityEngine;

/// <summary>
/// Empty placeholder types. Nothing in these files uses them.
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
