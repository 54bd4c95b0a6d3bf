using System;

/// <summary>
/// Names a control of a screen, the NGUI component it carries and the method that fills it.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class UIControlAttribute : Attribute
{
	public string ControlName { get; private set; }
	public Type ControlType { get; private set; }
	public string HandlerName { get; private set; }

	public UIControlAttribute(string a_ControlName, Type a_ControlType, string a_HandlerName)
	{
		ControlName = a_ControlName;
		ControlType = a_ControlType;
		HandlerName = a_HandlerName;
	}
}
