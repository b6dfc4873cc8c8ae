/*
 * Shows the warehouse panel. Opening it hides the item list and asks for the bag; when the list
 * comes back, each item with a positive count fills the next child slot under ItemList. Hidden
 * children are reused, and ItemPrefab is instantiated only when the slots run out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TinyFarm.WareHouse
{
    public class WarehouseInfoPanelView : TinyFarmInfoPanelBaseView
    {
        public const string GetBagEvent = "WarehouseInfoPanelView_GetBagEvent";
        public Transform ItemList;
        public GameObject ItemPrefab;

        public void ShowPanel()
        {
            // Does nothing while playerManager has not been injected.
            if (playerManager == null) return;
            Show(false);
            // The list stays hidden until FreshWareHouseItemList runs, so old slots are not shown
            // while the request is pending.
            ItemList.gameObject.SetActive(false);
            dispatcher.Dispatch(GetBagEvent);
        }

        public void FreshWareHouseItemList(List<WareHouseItem> allItem)
        {
            HideAllPrefab();

            int trueIndex = 0;
            for (int i = 0; i < allItem.Count; ++i)
            {
                if (allItem[i].count > 0)
                {
                    // Example: counts 3, 0, 5 with one existing child put 3 in child 0, skip the
                    // zero, then instantiate child 1 for 5; SetParent appends the new object last,
                    // so GetChild(trueIndex) finds it.
                    if (trueIndex > ItemList.childCount - 1)
                    {
                        Instantiate(ItemPrefab).transform.SetParent(ItemList.transform);
                    }

                    ItemList.GetChild(trueIndex).Find("Count").GetComponent<Text>().text = allItem[i].count.ToString();
                    ItemList.GetChild(trueIndex).GetComponent<Image>().sprite =
                        Resources.Load<Sprite>(allItem[i].spritePath);
                    ItemList.GetChild(trueIndex).GetComponent<Image>().SetNativeSize();
                    ItemList.GetChild(trueIndex).gameObject.SetActive(true);
                    trueIndex += 1;
                }
            }

            // Slots after the last filled one stay hidden from HideAllPrefab and are kept for
            // later refreshes.
            ItemList.gameObject.SetActive(true);
        }

        private void HideAllPrefab()
        {
            for (int i = 0; i < ItemList.childCount; ++i)
            {
                ItemList.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
