/*
 * Attaches NGUI input events on any GameObject to a named method of a target MonoBehaviour, and
 * removes them again by event type. AddEvent goes through EventSettings, which makes sure the
 * object has a UIEventTrigger and a BoxCollider. EventSettings then builds an EventDelegate that
 * carries the object and a caller-chosen long ID, and EventSelector appends it to the trigger list
 * for that event type. DelEvent goes through the two-argument EventDeletor, which empties that
 * whole list. The component persists across scene loads as one shared instance.
 */
using UnityEngine;

public class CSInputHandler : TSingleton<CSInputHandler>
{
	/// <summary>
	/// Keeps the first instance alive across scene loads and destroys the GameObject of any later
	/// one. The current instance is itself counted, so a count above 1 means a duplicate exists.
	/// Destroy only takes effect at the end of the frame, so two copies that wake in the same frame
	/// both see 2 and both remove themselves.
	/// </summary>
	protected override void Awake()
	{
        //싱글톤
        if (FindObjectsOfType<CSInputHandler>().Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
	}

    /// <summary>
    /// 입력 이벤트 추가.
    /// </summary>
    public void AddEvent(long a_ID, GameObject a_GO, string a_FuncName, CSEnum.INPUT.EVENT_TYPE a_Type, object a_Target)
    {
        // Arguments pass through unchanged. a_Target must be a MonoBehaviour that has a method
        // named a_FuncName, because EventSettings casts it and binds by that name.
        EventSettings(a_ID, a_GO, a_FuncName, a_Type, a_Target);
    }

    /// <summary>
    /// 입력 이벤트 제거.
    /// </summary>
    public void DelEvent(GameObject a_GO, CSEnum.INPUT.EVENT_TYPE a_Type)
    {
        // Only a_GO itself is searched here, while EventSettings also accepts a trigger found on a
        // child. A trigger that sits on a child is therefore not reached, and a null a_GO throws.
        UIEventTrigger compTrigger = a_GO.GetComponent<UIEventTrigger>();
        if(compTrigger != null)
        {
            // Removes every delegate registered for a_Type on this trigger, including ones not
            // added through AddEvent. Without a trigger nothing happens.
            EventDeletor(a_Type, compTrigger);
        }
    }

    /// <summary>
    /// Does nothing when a_GO is null. The collider is added because NGUI delivers events by
    /// raycasting against colliders, so an object without one never fires its trigger.
    /// </summary>
    private void EventSettings(long a_ID, GameObject a_GO, string a_FuncName, CSEnum.INPUT.EVENT_TYPE a_Type, object a_Target)
    {
        GameObject go = a_GO;
        if(go != null)
        {
            //UIEventTrigger.
            UIEventTrigger compTrigger = go.GetComponentInChildren<UIEventTrigger>();
            if(compTrigger == null)
                compTrigger = a_GO.AddComponent<UIEventTrigger>();
            
            //BoxCollider.
            BoxCollider compBox = go.GetComponent<BoxCollider>();
            // An existing BoxCollider is left untouched. A newly added one is fitted to the
            // widget's bounds by UpdateWidgetCollider.
            if (compBox == null)
            {
                go.AddComponent<BoxCollider>();
                UIWidget uiWidget = go.GetComponent<UIWidget>();
                NGUITools.UpdateWidgetCollider(go);
            }

            // With an empty method name the object still gets its trigger and collider, but no
            // delegate is registered.
            if (compTrigger != null && string.IsNullOrEmpty(a_FuncName) == false)
            {
                // The cast throws InvalidCastException when a_Target is not a MonoBehaviour.
                EventDelegate del = new EventDelegate((MonoBehaviour)a_Target, a_FuncName);
                if (del != null)
                {
                    // Slot 0 gets the GameObject and slot 1 the long ID. The named method must
                    // therefore take two parameters in that order.
                    del.parameters[0] = OnCreateParameter(go, typeof(GameObject));
                    del.parameters[1] = new EventDelegate.Parameter();
                    del.parameters[1].value = a_ID;

                    EventSelector(a_Type, compTrigger, del);
                }
            }
        }
    }

    private EventDelegate.Parameter OnCreateParameter(Object a_Value, System.Type a_Type)
    {
        return new EventDelegate.Parameter() { obj = a_Value, expectedType = a_Type };
    }

    /// <summary>
    /// Appends the delegate to the trigger list that matches the event type; DRAG_ENDED maps to
    /// onDragEnd. A type with no case is ignored, so its delegate is dropped without notice.
    /// </summary>
    private void EventSelector(CSEnum.INPUT.EVENT_TYPE a_Type, UIEventTrigger a_Trigger, EventDelegate a_Delegate)
    {
        switch(a_Type)
        {
            case CSEnum.INPUT.EVENT_TYPE.HOVER_OVER:
                EventDelegate.Add(a_Trigger.onHoverOver, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.HOVER_OUT:
                EventDelegate.Add(a_Trigger.onHoverOut, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.PRESS:
                EventDelegate.Add(a_Trigger.onPress, a_Delegate);
                break; 
            case CSEnum.INPUT.EVENT_TYPE.RELEASE:
                EventDelegate.Add(a_Trigger.onRelease, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.SELECT:
                EventDelegate.Add(a_Trigger.onSelect, a_Delegate);
                break; 
            case CSEnum.INPUT.EVENT_TYPE.DESELECT:
                EventDelegate.Add(a_Trigger.onDeselect, a_Delegate);
                break; 
            case CSEnum.INPUT.EVENT_TYPE.CLICK:
                EventDelegate.Add(a_Trigger.onClick, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.DOUBLE_CLICK:
                EventDelegate.Add(a_Trigger.onDoubleClick, a_Delegate);
                break; 
            case CSEnum.INPUT.EVENT_TYPE.DRAG_START:
                EventDelegate.Add(a_Trigger.onDragStart, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.DRAG_ENDED:
                EventDelegate.Add(a_Trigger.onDragEnd, a_Delegate);
                break; 
            case CSEnum.INPUT.EVENT_TYPE.DRAG_OVER:
                EventDelegate.Add(a_Trigger.onDragOver, a_Delegate);
                break; 
            case CSEnum.INPUT.EVENT_TYPE.DRAG_OUT:
                EventDelegate.Add(a_Trigger.onDragOut, a_Delegate);
                break; 
            case CSEnum.INPUT.EVENT_TYPE.DRAG:
                EventDelegate.Add(a_Trigger.onDrag, a_Delegate);
                break;
        }
    }

    /// <summary>
    /// Removes only the given delegate from the list for a_Type and leaves the others in place.
    /// </summary>
    private void EventDeletor(CSEnum.INPUT.EVENT_TYPE a_Type, UIEventTrigger a_Trigger, EventDelegate a_Delegate)
    {
        switch(a_Type)
        {
            case CSEnum.INPUT.EVENT_TYPE.HOVER_OVER:
                EventDelegate.Remove(a_Trigger.onHoverOver, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.HOVER_OUT:
                EventDelegate.Remove(a_Trigger.onHoverOut, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.PRESS:
                EventDelegate.Remove(a_Trigger.onPress, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.RELEASE:
                EventDelegate.Remove(a_Trigger.onRelease, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.SELECT:
                EventDelegate.Remove(a_Trigger.onSelect, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.DESELECT:
                EventDelegate.Remove(a_Trigger.onDeselect, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.CLICK:
                EventDelegate.Remove(a_Trigger.onClick, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.DOUBLE_CLICK:
                EventDelegate.Remove(a_Trigger.onDoubleClick, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.DRAG_START:
                EventDelegate.Remove(a_Trigger.onDragStart, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.DRAG_ENDED:
                EventDelegate.Remove(a_Trigger.onDragEnd, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.DRAG_OVER:
                EventDelegate.Remove(a_Trigger.onDragOver, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.DRAG_OUT:
                EventDelegate.Remove(a_Trigger.onDragOut, a_Delegate);
                break;
            case CSEnum.INPUT.EVENT_TYPE.DRAG:
                EventDelegate.Remove(a_Trigger.onDrag, a_Delegate);
                break;
        }
    }

    /// <summary>
    /// Clears the list for a_Type, dropping all of its delegates. A type with no case leaves the
    /// trigger unchanged.
    /// </summary>
    private void EventDeletor(CSEnum.INPUT.EVENT_TYPE a_Type, UIEventTrigger a_Trigger)
    {
        switch(a_Type)
        {
            case CSEnum.INPUT.EVENT_TYPE.HOVER_OVER:
                a_Trigger.onHoverOver.Clear();
                break;
            case CSEnum.INPUT.EVENT_TYPE.HOVER_OUT:
                a_Trigger.onHoverOut.Clear();
                break;
            case CSEnum.INPUT.EVENT_TYPE.PRESS:
                a_Trigger.onPress.Clear();
                break;
            case CSEnum.INPUT.EVENT_TYPE.RELEASE:
                a_Trigger.onRelease.Clear();
                break;
            case CSEnum.INPUT.EVENT_TYPE.SELECT:
                a_Trigger.onSelect.Clear();
                break;
            case CSEnum.INPUT.EVENT_TYPE.DESELECT:
                a_Trigger.onDeselect.Clear();
                break;
            case CSEnum.INPUT.EVENT_TYPE.CLICK:
                a_Trigger.onClick.Clear();
                break;
            case CSEnum.INPUT.EVENT_TYPE.DOUBLE_CLICK:
                a_Trigger.onDoubleClick.Clear();
                break;
            case CSEnum.INPUT.EVENT_TYPE.DRAG_START:
                a_Trigger.onDragStart.Clear();
                break;
            case CSEnum.INPUT.EVENT_TYPE.DRAG_ENDED:
                a_Trigger.onDragEnd.Clear();
                break;
            case CSEnum.INPUT.EVENT_TYPE.DRAG_OVER:
                a_Trigger.onDragOver.Clear();
                break;
            case CSEnum.INPUT.EVENT_TYPE.DRAG_OUT:
                a_Trigger.onDragOut.Clear();
                break;
            case CSEnum.INPUT.EVENT_TYPE.DRAG:
                a_Trigger.onDrag.Clear();
                break;
        }
    }
}
