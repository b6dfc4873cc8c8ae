/*
 * Gives info-panel mediators an injected ad service and a button-sound request sent as an event.
 */
using Zalrevik;
using strange.extensions.mediation.impl;
using UnityEngine;

public class TinyFarmInfoPanelBaseMediator : EventMediator
{
    [Inject]
    public AdsServiceLike adsService { get; set; }

    public virtual void PlayBtnSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
    }
}
