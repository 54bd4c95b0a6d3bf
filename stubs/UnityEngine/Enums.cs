// Stand-in for the Unity engine: enums the game uses by value, with Unity's numbers.
namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum KeyCode
	{
		None = 0, Tab = 9, Return = 13, Escape = 27, Plus = 43, Minus = 45, Delete = 127,
		KeypadMinus = 269, KeypadPlus = 270, Insert = 277, Home = 278, End = 279, F1 = 282, ScrollLock = 302,
		Mouse0 = 323, Mouse1, Mouse2
	}
}
