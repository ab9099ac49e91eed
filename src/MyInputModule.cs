/*
 * Extends the standalone input module: while WhileDown is set it sends a select event to the
 * target object before every normal Process, and when OnRelease is set it sends one deselect event
 * and then clears OnRelease.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MyInputModule : StandaloneInputModule
{
    public GameObject m_TargetObject;

    public bool WhileDown;

    public bool OnRelease;

    public override void Process()
    {
        if (this.m_TargetObject != null)
        {
            if (this.WhileDown)
            {
                ExecuteEvents.Execute<ISelectHandler>(this.m_TargetObject, new BaseEventData(this.eventSystem), ExecuteEvents.selectHandler);
            }
            else if (this.OnRelease)
            {
                ExecuteEvents.Execute<IDeselectHandler>(this.m_TargetObject, new BaseEventData(this.eventSystem), ExecuteEvents.deselectHandler);
                this.OnRelease = false;
            }
        }
        base.Process();
    }
}
