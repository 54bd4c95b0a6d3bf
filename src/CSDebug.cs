/*
 * Keeps one persistent logging object alive across scene loads and offers static helpers that
 * write to the Unity console only in debug mode. Each Log call first checks IsDebugMode, then
 * appends the name of the calling class found by walking the stack, and then picks the console
 * channel from the log type, optionally wrapping the text in a color tag. The formatting helpers
 * wrap text in Unity rich-text tags and can be nested, as in Bold(Colored(msg, Colors.red)).
 */
using System.Text;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class CSDebug : TSingleton<CSDebug>
{
	protected override void Awake() 
	{
		// When another CSDebug already exists, the object running this Awake destroys itself, so
		// only the instance kept by DontDestroyOnLoad survives.
		if(FindObjectsOfType(typeof(CSDebug)).Length > 1)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
		}
	}

	public static string _Class
	{
		get
		{
			StackTrace _trace = new StackTrace();
			// Frame 0 is this getter and frame 1 is Log, so frame 2 is the code that called Log.
			// Min clamps the index on a shallower stack, and it is negative only when there are no
			// frames at all.
			int _Index = Mathf.Min(_trace.FrameCount - 1, 2);

			if(_Index < 0)
			{
				return "{NoClass}";
			}

			return _trace.GetFrame(_Index).GetMethod().DeclaringType.Name;
		}
	}

	public static int _Index
	{
		get
		{
			StackTrace _trace = new StackTrace();
			int _Index = Mathf.Min(_trace.FrameCount - 1, 2);

			return _Index;
		}
	}

	public static void Log(string a_Message, LOG_TYPE a_Type)
	{
		if(IsDebugMode() == false)
		{
			return;
		}

		StringBuilder _Builder = new StringBuilder();

		_Builder.Append(a_Message);
		_Builder.Append(" : [ Script : ");
		_Builder.Append(_Class);
        _Builder.Append(" ]");

		// A LOG_TYPE value outside these three cases matches nothing, and no message is written.
		switch(a_Type)
		{
		case LOG_TYPE.NORMAL : Debug.Log(_Builder); break;
		case LOG_TYPE.WARNING : Debug.LogWarning(_Builder); break;
		case LOG_TYPE.ERROR : Debug.LogError(_Builder); break;
		}
	}

	public static void Log(string a_Message, LOG_TYPE a_Type, Colors a_Color)
	{
		if(IsDebugMode() == false)
		{
			return;
		}

		StringBuilder _Builder = new StringBuilder();

		_Builder.Append(a_Message);
		_Builder.Append(" : [ Script : ");
		_Builder.Append(_Class);
        _Builder.Append(" ]");
		
		switch(a_Type)
		{
		// The color tag wraps the whole line, including the script suffix.
		case LOG_TYPE.NORMAL : Debug.Log(Colored(_Builder.ToString(), a_Color)); break;
		case LOG_TYPE.WARNING : Debug.LogWarning(Colored(_Builder.ToString(), a_Color)); break;
		case LOG_TYPE.ERROR : Debug.LogError(Colored(_Builder.ToString(), a_Color)); break;
		}
	}

	public static bool IsDebugMode()
	{
		// The editor always counts as debug mode. In a build, debug mode depends on the server
		// type read from the global config.
		if( CSConfigManager.IsEditor() == true)
		{
			return true;
		}

		ServerType Serv = GlobalConfig.Instance.GetServerType();
		if ( Serv == ServerType.SGH2_SMART )
			return true;

		return false;
	}

	public static void NullLog<T>(T a_t) where T : UnityEngine.Object
	{
		NullLog<T>(a_t, typeof(T).ToString() + " Is Null");
	}

	public static void NullLog<T>(T a_t, string a_Message) where T : UnityEngine.Object
	{
		if(IsDebugMode() == true)
		{
			if(a_t == null)
			{
				Log(typeof(T).ToString() + " : " + a_Message, LOG_TYPE.ERROR, Colors.red);
			}	
		}
	}

	public static string Colored(string a_Message, Colors a_Color)
	{
		// The enum name itself becomes the tag value, so Colors.red yields <color=red>.
		return string.Format("<color={0}>{1}</color>", a_Color.ToString(), a_Message);
	}

	public static string Colored(string a_Message, string a_ColorCode)
	{
		// The code is inserted as given, so a rich-text value such as a name or #ff0000 must be
		// passed.
		return string.Format("<color={0}>{1}</color>", a_ColorCode, a_Message);
	}

	public static string Sized(string a_Message, int a_Size)
	{
		return string.Format("<size={0}>{1}</size>", a_Size, a_Message);
	}

	public static string Bold(string a_Message)
	{
		return string.Format("<b>{0}</b>", a_Message);
	}

	public static string Italics(string a_Message)
	{
		return string.Format("<i>{0}</i>", a_Message);
	}
}
