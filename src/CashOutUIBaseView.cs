/*
 * Base panel view whose Init wires QuitBtn to Hide and whose OnHide override dispatches the
 * button-sound event before the base panel's hide logic runs; OpenPanel only calls Show.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;
using Task;

public class CashOutUIBaseView : Panel
{
    public Button QuitBtn;

    protected float localY;

    [Inject]
    public TaskModel taskModel { get; set; }

    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    public virtual void Init()
    {
        QuitBtn.onClick.AddListener(Hide);
    }

    public override void OnHide()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        base.OnHide();
    }

    public virtual void OpenPanel()
    {
        Show();
    }

    
}
