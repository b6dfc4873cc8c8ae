/*
 * Listens for hall events on the dispatcher and opens the matching panel of its injected view. It
 * then moves its own transform to the end of its siblings so it renders above them. The
 * invite-friend handler does nothing, so that event opens no panel.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace TinyFarmCashOut
{
    public class CashOutUIMainMediator : EventMediator
    {
        [Inject]
        public CashOutUIMainView view { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(FarmEventType.HallOpenDailyRequsetPanel, OpenDailyRequsetPanel);
            dispatcher.AddListener(FarmEventType.HallOpenCalendarPanel, OpenCalendarPanel);
            dispatcher.AddListener(FarmEventType.HallOpenFertilizerPanel, OpenFertilizerPanel);
            dispatcher.AddListener(FarmEventType.HallOpenInviteFriendPanel, OpenInviteFriendPanel);
            dispatcher.AddListener(FarmEventType.HallOpenOrderFormRecordPanel,OpenOrderFormRecordPanel);
        }

        private void OpenDailyRequsetPanel()
        {
            view.DailyQuestPanel.OpenPanel();

            // SetAsLastSibling moves the mediator's own object, not the panel, to the end of its
            // parent's children.
            transform.SetAsLastSibling();
        }


        private void OpenCalendarPanel()
        {
            view.CalenderPanel.OpenPanel();
            transform.SetAsLastSibling();
        }

        private void OpenFertilizerPanel()
        {
            view.FertilizetPanel.OpenPanel();
            transform.SetAsLastSibling();
        }

        private void OpenInviteFriendPanel()
        {
            
        }
        
        
        private void OpenOrderFormRecordPanel()
        {
            view.OrderFormRecordPanel.ShowPanel();
            transform.SetAsLastSibling();
        }
    }
}
