/*
 * Routes named commands to handler methods. The lazily created singleton fills a name-to-delegate
 * table once, and Call looks up a name and runs the matching handler with a Hashtable of
 * arguments. Handlers read their arguments through the static Get and Pop helpers, and the Pop
 * helpers also remove the key they read. The registered handlers ping the game server, delete a
 * battle effect or disconnect.
 */
using System.Collections;
using UnityEngine;

using DralaTec;
using LanvoTra;

public class GlobalFnHandler
{
    delegate void ReservedFns(Hashtable args);


    private static GlobalFnHandler instance = null;

    public GlobalFnHandler()
    {
    }

    public static GlobalFnHandler Instance
    {
        get
        {
            // Init runs only here, so an instance built with the public constructor has an empty
            // handler table and Call on it does nothing.
            if (instance == null)
            {
                instance = new GlobalFnHandler();
                instance.Init();
            }
				
            return instance;
        }
    }

    static string GetStringPar(string name, Hashtable args)
    {
        if (args.Contains(name) == true)
            return (string)args[name];
        else
            return null;
    }

    /// <summary>
    /// A missing key yields null, but a present value that is not a string makes the cast throw.
    /// </summary>
    static string PopStringPar(string name, Hashtable args)
    {
        if (args.Contains(name) == true)
        {
            string result = (string)args[name];
            args.Remove(name);
            return result;
        }
        else
            return null;
    }
    static long GetIntPar(string name, Hashtable args)
    {
        if (args.Contains(name) == true)
            return (long)args[name];
        else
            return -1;
    }

    static Vector3 PopVector3Par(string name, Hashtable args)
    {
        if (args.Contains(name) == true)
        {
            Vector3 result = (Vector3)args[name];
            args.Remove(name);
            return result;
        }
        else
            return Vector3.zero;
    }

    public static long PopIntPar(string name, Hashtable args)
    {
        if (args.Contains(name) == true)
        {
        	// A boxed int cannot be unboxed straight to long, so the stored type is checked first;
        	// a boxed 5, for example, goes through the int branch and returns 5.
        	if (args[name].GetType() == typeof(int))
        	{
	            int result = (int)args[name];
	            args.Remove(name);
	            return result;
        	}
        	else
        	{
	            long result = (long)args[name];
	            args.Remove(name);
	            return result;
        	}
        }
        else
            return -1;
    }
    /// <summary>
    /// Returns -1 when the key is absent, so callers cannot tell a stored -1 from a missing key.
    /// </summary>
    static float GetFloatPar(string name, Hashtable args)
    {
        if (args.Contains(name) == true)
            return (float)args[name];
        else
            return -1;
    }

    static float PopFloatPar(string name, Hashtable args)
    {
        if (args.Contains(name) == true)
        {
            float result = (float)args[name];
            args.Remove(name);
            return result;
        }
        else
            return -1;
    }
    static bool GetBoolPar(string name, Hashtable args)
    {
        if (args.Contains(name) == true)
            return (bool)args[name];
        else
            return false;
    }

    static bool PopBoolPar(string name, Hashtable args)
    {
        if (args.Contains(name) == true)
        {
            bool result = (bool)args[name];
            args.Remove(name);
            return result;
        }
        else
            return false;
    }


    BattleViewForDesign GetUtils()
    {
        return BattleViewForDesign.Instance;
    }

    public void Call(string FNname, Hashtable args)
    {
        // Names with no registered handler are ignored without an error.
        if (FNHandlers.Contains(FNname) == true)
        {
            ((ReservedFns)FNHandlers[FNname])(args);
        }
    }

    Hashtable FNHandlers = new Hashtable();

    void Init()
    {
        FNHandlers.Add("PingGameServer", new ReservedFns(OnPingGameServer));
        FNHandlers.Add("DeleteEffectInBattle", new ReservedFns(OnDeleteEffectInBattle));
        FNHandlers.Add("SYSLogOutDouble", new ReservedFns(OnSYSLogOutDouble));
    }

    void OnDeleteEffectInBattle(Hashtable args)
    {
        // EffectName is null when the caller did not supply it.
        string EffectName = PopStringPar("EffectName", args);

        BattleViewForDesign.Instance.DeleteEffect(EffectName);
    }

    void OnPingGameServer(Hashtable args)
    {
        byte[] buf = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer outBuffer = new COutputBuffer(buf);

        CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CS_PING, (ushort)outBuffer.Length(), buf);

        float delay = 60f;
        // The handler reschedules itself every 60 seconds through the singleton, so one call
        // starts an endless ping loop and each further call starts another loop beside it. Passing
        // null args works because this handler never reads them.
        LeanTween.delayedCall(delay, () => {
            Instance.Call("PingGameServer", null);
        });
    }

    void OnSYSLogOutDouble(Hashtable args)
    {
        CSGameConnector.Instance.Disconnect();
    }
}
