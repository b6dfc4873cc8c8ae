//系统消息
public class CsSystemClientReport : BasedProtoMsg
{
    /// <summary>
    /// A client report is a key plus five free-form string values; ScSystemClientReport mirrors all
    /// six fields.
    /// </summary>
    public string key { get; set; }

    public string value { get; set; }

    public string value2 { get; set; }

    public string value3 { get; set; }

    public string value4 { get; set; }

    public string value5 { get; set; }
}

public class ScSystemClientReport : BasedProtoMsg
{
    public string key { get; set; }

    public string value { get; set; }

    public string value2 { get; set; }

    public string value3 { get; set; }

    public string value4 { get; set; }

    public string value5 { get; set; }
}

//app/game options
public class CsSystemOptionValue : BasedProtoMsg
{
    public string appVersion { get; set; }

    public string optionId { get; set; }
}

public class ScSystemOptionValue : BasedProtoMsg
{
    /// <summary>
    /// The reply echoes appVersion and optionId, so the value can be tied to its request.
    /// </summary>
    public string appVersion { get; set; }

    public string optionId { get; set; }

    public string value { get; set; }
}

public class CsSystemGetGpvGameOptions : BasedProtoMsg
{
    public string gameId { get; set; }

    public string runtimePlatform { get; set; }

    public string versionName { get; set; }
}

public class ScSystemGetGpvGameOptions : BasedProtoMsg
{
    /// <summary>
    /// Array, not List, of options for the requested game, platform and version.
    /// </summary>
    public PsGpvGameOption[] items { get; set; }
}

public class PsGpvGameOption : BasedProtoMsg
{
    public string optionId { get; set; }

    public string value1 { get; set; }

    public string value2 { get; set; }
}

public class CsSystemKeepAlive : BasedProtoMsg
{
    /// <summary>
    /// Millisecond times travel as strings; the reply echoes clientTimeMillis alongside serverTime,
    /// whose format is not fixed here.
    /// </summary>
    public string clientTimeMillis { get; set; }

    public string pingTimeMillis { get; set; }
}

public class ScSystemKeepAlive : BasedProtoMsg
{
    public string clientTimeMillis { get; set; }

    public string serverTime { get; set; }
}

/// <summary>
/// 系统业务错误通知
/// </summary>
public class ScSystemError : BasedProtoMsg
{
    /// <summary>
    /// The error code is a string, unlike the int resultCode fields of the other replies.
    /// </summary>
    public string code { get; set; }

    public string message { get; set; }

    public string rawMessage { get; set; }
}

/// <summary>
/// These Gfunc types do not derive from BasedProtoMsg, so they keep object's default ToString.
/// </summary>
public class CsGetGfuncInfo
{
}

public class ScGetGfuncInfo
{
    public PsGfuncInfo gfuncInfo { get; set; }
}

public class PsGfuncInfo
{
    public int stealingState { get; set; }
}
