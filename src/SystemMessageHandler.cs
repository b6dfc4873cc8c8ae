/*
 * Maps server system messages to client actions. Keep-alive replies are only logged, and errors
 * become SystemNotice events on the command's dispatcher. Options replies update GameDefManager's
 * remote properties, and function info forwards the steal state through the context dispatcher.
 * Execute retains the command so its message listeners persist.
 */
using System.Collections.Generic;
using UnityEngine;

using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

using Zalrevik;

public class SystemMessageHandler : EventCommand
{


    [Inject]
    public GameDefManager gameDefManager { get; set; }

    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

	/// <summary>
	/// Injected under the context-dispatcher key, separate from the command's own dispatcher used
	/// in system_error.
	/// </summary>
	[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher contextDispathcer { get; set; }


    public override void Execute()
    {
        Retain();
        this.messageDispatcher.AddListener(FarmMessageType.system_keepAlive, system_keepAlive);
        this.messageDispatcher.AddListener(FarmMessageType.system_getGpvGameOptions, system_getGpvGameOptions);
        this.messageDispatcher.AddListener(FarmMessageType.system_error, system_error);
        this.messageDispatcher.AddListener(FarmMessageType.system_getGfuncInfo, setGfuncInfo);
        Debug.Log("[Account] MetadataMessageHandler Initialized.");

    }

    private void system_keepAlive(IEvent e)
    {
        Debug.LogFormat("[Message] system_keepAlive {0}", e.data);
    }

    private void system_error(IEvent e)
    {
        Debug.LogFormat("[Message] system_error {0}", e.data);
        ScSystemError msg = (ScSystemError)e.data;
		dispatcher.Dispatch(FarmEventType.SystemNotice, msg.message);
    }

    private void system_getGpvGameOptions(IEvent e)
    {
        Debug.LogFormat("[Message] system_getGpvGameOptions {0}", e.data);
        ScSystemGetGpvGameOptions msg = (ScSystemGetGpvGameOptions)e.data;
        // Each item becomes an entry keyed by optionId with value1 as its value; the item's other
        // fields are dropped.
        IDictionary<string, string> optionsDict = msg.items.ToMap(input => input.optionId, input => input.value1);
        this.gameDefManager.UpdateRemoteProperties(optionsDict);
    }

    void setGfuncInfo(IEvent data)
    {
        ScGetGfuncInfo param = (ScGetGfuncInfo)data.data;
        // Only stealingState is read from the function info, and it is dispatched as an int with
        // PlayerSetStealState.
        int stealState = param.gfuncInfo.stealingState;
        contextDispathcer.Dispatch(FarmEventType.PlayerSetStealState, stealState);
    }
}
