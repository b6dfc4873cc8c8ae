/*
 * Hosts four sub-panels that are opened lazily through the injected PopupMediator and reparented
 * under this view. Each property opens its panel on first read, caches it in the backing field,
 * and returns the cache afterwards, so later reads neither reopen nor re-show it. Because Unity's
 * == null is also true for destroyed objects, a panel destroyed elsewhere is reopened on its next
 * read.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class CashOutUIMainView : View
{
    private DailyQuestInfoPanelView m_DailyQuestPanel;
    private CalenderInfoPanelView m_CalenderPanel;
    private FertilizerInfoPanelView m_FertilizetPanel;
    private OrderFormRecordPanelView m_OrderFormRecordPanel;

    [Inject]
    public PopupMediator popupMediator { get; set; }

    public DailyQuestInfoPanelView DailyQuestPanel
    {
        get
        {
            if (m_DailyQuestPanel == null)
            {
                OpenPanel<DailyQuestInfoPanelView>(PanelKeys.DailyQuestPanel, out m_DailyQuestPanel);
            }
            return m_DailyQuestPanel;
        }
    }

    public CalenderInfoPanelView CalenderPanel
    {
        get
        {
            if (m_CalenderPanel == null)
            {
                OpenPanel<CalenderInfoPanelView>(PanelKeys.CalenderPanel, out m_CalenderPanel);
            }
            return m_CalenderPanel;
        }
    }

    public FertilizerInfoPanelView FertilizetPanel
    {
        get
        {
            if (m_FertilizetPanel == null)
            {
                OpenPanel<FertilizerInfoPanelView>(PanelKeys.FertilizerPanel, out m_FertilizetPanel);
            }
            return m_FertilizetPanel;
        }
    }

    public OrderFormRecordPanelView OrderFormRecordPanel
    {
        get
        {
            if (m_OrderFormRecordPanel == null)
            {
                OpenPanel<OrderFormRecordPanelView>(PanelKeys.TradeRecordPanel, out m_OrderFormRecordPanel);
            }
            return m_OrderFormRecordPanel;
        }
    }

    public T GetPanel<T>(PanelKeys panelkey, out T panel) where T : Panel
    {
        T result = popupMediator.GetPanel<T>(panelkey);
        panel = result;
        // Unlike OpenPanel, GetPanel does not call Show; SetParent with false keeps the panel's
        // authored local position, rotation and scale under the new parent.
        panel.transform.SetParent(transform, false);
        return result;
    }

    public T OpenPanel<T>(PanelKeys panelkey, out T panel) where T : Panel
    {
        // The cast throws InvalidCastException if the panel registered under the key is not a T.
        T result = (T)popupMediator.OpenPanel(panelkey);
        panel = result;
        panel.transform.SetParent(transform, false);
        panel.Show();
        return result;
    }
}
