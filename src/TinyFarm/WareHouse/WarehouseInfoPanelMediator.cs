/*
 * Links the warehouse panel to the bag request round trip: the view's local GetBagEvent becomes
 * the app-wide WareHouseGetBagRequest, and the WareHouseGetBagSuccess that WareHouseMessageHandler
 * dispatches later fills the view's item list.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;

namespace TinyFarm.WareHouse
{
    public class WarehouseInfoPanelMediator : EventMediator
    {
        [Inject] public WarehouseInfoPanelView view { get; set; }

        public override void OnRegister()
        {
            view.Init();
            // GetBagEvent arrives on the view's own dispatcher, while the success event arrives on
            // the context dispatcher, so the two listeners use different dispatchers.
            view.dispatcher.AddListener(WarehouseInfoPanelView.GetBagEvent, GetBagRequest);
            dispatcher.AddListener(FarmEventType.WareHouseGetBagSuccess, WareHouseGetBagSuccess);
        }

        private void GetBagRequest()
        {
            dispatcher.Dispatch(FarmEventType.WareHouseGetBagRequest);
        }

        private void WareHouseGetBagSuccess(IEvent data)
        {
            // The payload must be a List<WareHouseItem>, which is what WareHouseMessageHandler
            // dispatches.
            view.FreshWareHouseItemList((List<WareHouseItem>)data.data);
        }

        private List<WareHouseItem> GetAllItem()
        {
            List<WareHouseItem> items = new List<WareHouseItem>();
            int length = Random.Range(1, 10);
            for (int i = 0; i < length; ++i)
            {
                WareHouseItem item = new WareHouseItem();
                item.id = 1;
                item.count = Random.Range(0, 50);
                items.Add(item);
            }

            return items;
        }
    }
}
