/*
 * Sends periodic system messages while the account is authenticated: a keep-alive and a remote
 * game options request, each throttled by its own Time.time deadline. onTick must be called
 * regularly, and nothing is sent before isAccountAuth is true.
 */
using UnityEngine;

public class SystemManager
{
    [Inject]
    public AccountManager accountManager { get; set; }

    [Inject]
    public TinyFarm.System.SystemMessageSender messageSender { get; set; }

    [Inject]
    public AppProperties appProperties{ get; set; }



    private float _keepAlivePeriod = 60f;
    /// <summary>
    /// The first keep-alive waits until 10 seconds of game time, and later ones follow every 60 s;
    /// e.g. a send at 75 s schedules the next at 135 s.
    /// </summary>
    private float _lastKeepAliveReadyTime = 10f;

    private float _gpvGameOptionsPeriod = 60f;
    /// <summary>
    /// Zero makes the first authenticated tick request options immediately.
    /// </summary>
    private float _gpvGameOptionsReadyTime = 0f;



    public void onTick()
    {
        if(!accountManager.isAccountAuth)
        {
            return;
        }
       this.CheckKeepAlive();
       this.CheckGpvGameOptions();
    }

    private void CheckGpvGameOptions()
    {
        if(Time.time >= _gpvGameOptionsReadyTime)
        {
            // The deadline moves forward before sending, so a tick every frame still sends only
            // once per period.
            _gpvGameOptionsReadyTime = Time.time + _gpvGameOptionsPeriod;
            this.RequestGpvOptions();
        }
    }

    public void RequestGfuncInfo()
    {
        messageSender.SendMessage(new CsGetGfuncInfo());
    }

    public void RequestGpvOptions()
    {
        CsSystemGetGpvGameOptions message = new CsSystemGetGpvGameOptions();
        message.gameId = this.appProperties.gpvOptionGameId;
        message.runtimePlatform = this.appProperties.runtimePlatform;
        message.versionName = this.appProperties.versionName;
        messageSender.SendMessage(message);
    }

    public void CheckKeepAlive()
    {
        if(Time.time >= _lastKeepAliveReadyTime)
        {
            _lastKeepAliveReadyTime = Time.time + _keepAlivePeriod;
            messageSender.CsSystemKeepAlive(Zalrevik.DateUtils.CurrentTimeMillis().ToString(), "100");
        }
    }

    public void ResetPeriod()
    {
        // Zeroed deadlines make the next authenticated onTick send both messages at once.
        _lastKeepAliveReadyTime = 0;
        _gpvGameOptionsReadyTime = 0;
    }

    
}
