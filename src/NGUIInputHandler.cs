/*
 * Registers handlers on NGUI controls, choosing the path by the exact runtime types of the control
 * and of the handler. OnTouch first checks whether the handler is a method name or an
 * EventDelegate.Callback. It then checks whether the control is a UIButton, which gets the handler
 * on onClick, or a UIInput, which gets it on onChange. Any other combination is logged as an error
 * and nothing is registered. The same persistent single-instance Awake as CSInputHandler keeps one
 * copy across scenes.
 */
using UnityEngine;

public class NGUIInputHandler : TSingleton<NGUIInputHandler>
{
	protected override void Awake()
	{
		//싱글톤.
		if (FindObjectsOfType<NGUIInputHandler>().Length > 1)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
		}
	}

    public void OnTouch(object obj, object funcName)
    {
        // A null funcName throws on GetType. Any delegate type other than EventDelegate.Callback
        // is rejected, even if its signature is compatible.
        if(funcName.GetType() == typeof(string))
        {
            FunctionToString(obj, (string)funcName);
        }
        else if(funcName.GetType() == typeof(EventDelegate.Callback))
        {
            FunctionToCallback(obj, (EventDelegate.Callback)funcName);
        }
        else
        {
            Debug.LogError("Match failure of the GetType() and typeof()");
        }
    }

    private void FunctionToString(object obj, string funcName)
    {
        // The types must match exactly, so a class derived from UIButton or UIInput falls through
        // to the error branch.
        if(obj.GetType() == typeof(UIButton))
        {
            OnTouchButton(obj, funcName);
        }
        else if(obj.GetType() == typeof(UIInput))
        {
            OnTouchInput(obj, funcName);
        }
        else
        {
            Debug.LogError("Match failure of the GetType() and typeof()");
        }
    }

    private void FunctionToCallback(object obj, EventDelegate.Callback funcName)
    {
        if(obj.GetType() == typeof(UIButton))
        {
            OnTouchButton(obj, funcName);
        }
        else if(obj.GetType() == typeof(UIInput))
        {
            OnTouchInput(obj, funcName);
        }
        else
        {
            Debug.LogError("Match failure of the GetType() and typeof()");
        }
    }

    private void OnTouchButton(object obj, EventDelegate.Callback funcName)
    {
        EventDelegate.Add(((UIButton)obj).onClick, funcName);
    }

    private void OnTouchButton(object obj, string funcName)
    {
        // The delegate targets the button component itself, so funcName is looked up on UIButton.
        // Its two parameters get the button's GameObject and the button.
        EventDelegate del = new EventDelegate((UIButton)obj, funcName);

        del.parameters[0] = MakeParameter(((UIButton)obj).gameObject, typeof(GameObject));
        del.parameters[1] = MakeParameter(((UIButton)obj), typeof(UIButton));

        EventDelegate.Add(((UIButton)obj).onClick, del);
    }

    private void OnTouchInput(object obj, EventDelegate.Callback funcName)
    {
        EventDelegate.Add(((UIInput)obj).onChange, funcName);
    }

    private void OnTouchInput(object obj, string funcName)
    {
        // As with buttons, the method is looked up on the UIInput component and receives its
        // GameObject and the input.
        EventDelegate del = new EventDelegate((UIInput)obj, funcName);

        del.parameters[0] = MakeParameter(((UIInput)obj).gameObject, typeof(GameObject));
        del.parameters[1] = MakeParameter(((UIInput)obj), typeof(UIInput));

        EventDelegate.Add(((UIInput)obj).onChange, del);
    }

    private EventDelegate.Parameter MakeParameter(object obj, System.Type type)
    {
        return new EventDelegate.Parameter() { obj = (Object)obj, expectedType = type };
    }
}
