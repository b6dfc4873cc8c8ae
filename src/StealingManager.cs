/*
 * Holds the steal feature's two timers, both polled repeatedly against Time.time. OnTick drives
 * the keep-alive heartbeat, and CheckAddTicketTime drives the add-ticket countdown.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class StealingManager
{
    public bool haveNewStealRecord = false;//是否有新的被偷记录
    private float _keepAlivePeriod = 60;
    /// <summary>
    /// The first heartbeat may go out once game time reaches 10 seconds, and later ones every 60
    /// seconds.
    /// </summary>
    private float _lastKeepAliveReadyTime = 10; // 上一次允许心跳包的时间
    private float RemianAddTicketWaitTime;//剩余增加入口等待时间
    private float waitTimeLimit;
    [Inject]
    public StealMessageSender messageSender { get; set;}
    [Inject]
	public AccountManager accountManager { get; set;}
	[Inject(ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher contextDispatcher { get; set;}
    private bool sendMessageToggle;
    public void OnTick()
    {
        CheckKeepAlive();
    }

	private void CheckKeepAlive()
	{
		if (Time.time >= _lastKeepAliveReadyTime)
		{
			// The next slot is scheduled even when the account is not authenticated, so such a
			// tick skips a whole period.
			_lastKeepAliveReadyTime = Time.time + _keepAlivePeriod;
			if (accountManager.isAccountAuth)
			{
                messageSender.StealCheckHeartBeat();
			}
		}
    }


    //设置剩余增加入口等待时间（秒计时）==================
    public void SetRemainAddTime(float remain)
    {
        // Example: called with 90 when Time.time is 100, this sets the limit to 190. A check at
        // 150 dispatches 40 remaining seconds. The first check at or after 190 dispatches
        // completion once and turns the toggle off.
        sendMessageToggle = true;
        RemianAddTicketWaitTime = remain;
        waitTimeLimit = Time.time + RemianAddTicketWaitTime;
    }

    public void CheckAddTicketTime()
    {
            CheckCanAddTicket();
    }

    private void CheckCanAddTicket()
    {
        if (sendMessageToggle) {
            if (Time.time >= waitTimeLimit) {
                sendMessageToggle = false;
                contextDispatcher.Dispatch(FarmEventType.StealAddTicketTimeFreshComplete);
            } else {
                contextDispatcher.Dispatch(FarmEventType.StealAddTicketTimeUpdate, waitTimeLimit - Time.time);
            }
        }
    }
}
