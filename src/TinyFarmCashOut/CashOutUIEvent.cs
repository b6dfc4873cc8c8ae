/*
 * Event names for opening cash-out panels; each value is the class name, an underscore and the
 * constant's name.
 */
namespace TinyFarmCashOut
{
    public class CashOutUIEvent
    {
        public const string OpenDailyRequsetPanel = "CashOutUIEvent_OpenDailyRequsetPanel";
        public const string OpenInviteFriendPanel = "CashOutUIEvent_OpenInviteFriendPanel";
        public const string OpenFertilizerPanel = "CashOutUIEvent_OpenFertilizerPanel";
        
        public const string OpenCalendarPanel = "CashOutUIEvent_OpenCalendarPanel";
    }
}
