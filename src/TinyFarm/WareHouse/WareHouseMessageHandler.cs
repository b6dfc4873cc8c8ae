/*
 * Converts the server's bag list into WareHouseItem objects, filling each from the game
 * definitions and the farmland sprite lookup, and dispatches the result as WareHouseGetBagSuccess
 * on the context dispatcher.
 */
using System.Collections;
using System.Collections.Generic;
using Zalrevik;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace TinyFarm.WareHouse
{
    public class WareHouseMessageHandler : EventCommand
    {
        [Inject] public IMessageDispatcher messageDispatcher { get; set; }
        [Inject] public GameDefManager gameDefManager { get; set; }
        [Inject] public FarmlandManager farmlandManager { get; set; }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher contextDispathcer { get; set; }

        public override void Execute()
        {
            Retain();
            messageDispatcher.AddListener(FarmMessageType.wareHouse_getBag, wareHouse_getBag);
        }

        private void wareHouse_getBag(IEvent data)
        {
            // A null items list is treated as empty, so listeners still get a success event, with
            // no items.
            IList<WareHouseItem> items = CollectionUtils.Collect<PsBackpackItem, WareHouseItem>(((ScBackpackGetItemList) data.data).items ?? new List<PsBackpackItem>(), source =>
            {
                WareHouseItem item = new WareHouseItem();
                // A backpack entry with propDefId 12 and number 3 gives an item with id 12, count
                // 3, the prop definition for 12 and the plant sprite path for 12.
                item.id = source.propDefId;
                item.count = source.number;
                item.propDef = gameDefManager.GetPropDefById(item.id);
                item.spritePath = farmlandManager.GetPlantSprite(item.id);

                return item;
            });

            // WarehouseInfoPanelMediator casts this payload to List<WareHouseItem>, so the
            // collection must be that type.
            contextDispathcer.Dispatch(FarmEventType.WareHouseGetBagSuccess, items);
        }
    }
}
