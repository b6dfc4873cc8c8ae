/*
 * Small state machine that orders the startup steps before login. Only None to GameStarted and
 * GameStarted to RemoteGameOptionsResponse are accepted; any other request, including a repeat, is
 * ignored. Entering GameStarted requests remote game options and schedules one retry. Entering
 * RemoteGameOptionsResponse starts account login. The two transitions here never reach
 * AccountLoginAuth.
 */
using UnityEngine;

public enum PreLoginState
{
    None,
    GameStarted,
    RemoteGameOptionsResponse,
    AccountLoginAuth,
}

public class PreLoginManager
{
    /// <summary>
    /// Starts as None, the enum's default value.
    /// </summary>
    private PreLoginState _state;
    [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher contextDispathcer { get; set; }

    public PreLoginState state
    {
        get
        {
            return _state;
        }
        private set
        {
            _state = value;
        }
    }

    public void SetStateAndGoToNext(PreLoginState requestState)
    {
        Debug.Log(string.Format("[PreLogin] SetStateAndGoToNext: {0} -> {1}", _state, requestState));
        switch (_state)
        {
            case PreLoginState.None:
                switch (requestState)
                {
                    case PreLoginState.GameStarted:
                        _state = requestState;
                        Debug.Log(string.Format("[PreLogin] GoToState: {0}", _state));
                        contextDispathcer.Dispatch(FarmEventType.SystemRemoteGameOptionsReq);
                        // One retry, run after a delay of 3 through AsyncTaskUtils. It resends the
                        // request only if no options response has moved the state on.
                        AsyncTaskUtils.Invoke(() =>
                        {
                            if (_state == PreLoginState.GameStarted)
                            {
                                contextDispathcer.Dispatch(FarmEventType.SystemRemoteGameOptionsReq);
                            }
                        }, 3);
                        break;
                    default:
                        break;
                }
                break;
            case PreLoginState.GameStarted:
                switch (requestState)
                {
                    case PreLoginState.RemoteGameOptionsResponse:
                        _state = requestState;
                        Debug.Log(string.Format("[PreLogin] GoToState: {0}", _state));
                        // Login starts only after the remote game options have arrived.
                        contextDispathcer.Dispatch(FarmEventType.AccountStartLoginReq);
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }
}
