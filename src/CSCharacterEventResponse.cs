/*
 * Holds the static handlers that CSCharacterObjectInfo subscribes to its mouse delegates, plus the
 * event args that carry which mouse button was involved. Mouse-up is the one handler that routes
 * anything: it is ignored during auto battle or while the object manager has event handling
 * disabled, and otherwise goes by button to a left or right dispatcher.
 */
using UnityEngine;
using System;



public class SPClickEventArgs : EventArgs
{
    private int _mouseButton;
    public SPClickEventArgs(int mouseButton)
    {
        _mouseButton = mouseButton;
    }

    public int MouseButton { get { return _mouseButton; } }
}


public static class CSCharacterEventResponse
{


    public static int GetCurrentMouseButtonNumber()
    {
        // Right is checked before middle, and 0 is returned both for the left button and when
        // nothing is held.
        if (Input.GetMouseButton(1))
            return 1;
        else if (Input.GetMouseButton(2))
            return 2;

        return 0;
    }



    public static void SPMouseDown(CSCharacterObjectInfo info, SPClickEventArgs e)
    {
        if (!CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable)
            return;


        if (CSBattleObjectMgr.Instance.IsAutoBattle())
        {
            return;
        }
    }

    public static void SPMouseUp(CSCharacterObjectInfo info, SPClickEventArgs e)
    {
        if (CSBattleObjectMgr.Instance.IsAutoBattle())
        {
            return;
        }

        if (!CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log($"SPMouseUp IsEventHandlerEnable failed {CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable}");
            }
            return;
        }

        // A null argument is treated as a left click.
        if (e == null)
        {
            DisPatchSpriteLeftEvent(info, new SPClickEventArgs(0));
            return;
        }

        // Button 2 and any other value fall through with no dispatch.
        if (e.MouseButton == 0)
        {
            DisPatchSpriteLeftEvent(info, e);
        }
        else if (e.MouseButton == 1)
        {
            DisPatchSpriteRightEvent(info, e);
        }
    }

    static void DisPatchSpriteLeftEvent(CSCharacterObjectInfo info, SPClickEventArgs e)
    {
    }

    static void DisPatchSpriteRightEvent(CSCharacterObjectInfo info, SPClickEventArgs e)
    {
    }

    public static void SPMouseEnter(CSCharacterObjectInfo info, SPClickEventArgs e)
    {

    }

    public static void SPMouseExit(CSCharacterObjectInfo info, SPClickEventArgs e)
    {

    }

    public static void SPMouseOver(CSCharacterObjectInfo info, SPClickEventArgs e)
    {

    }

    public static void SPMouseDrag(CSCharacterObjectInfo info, SPClickEventArgs e)
    {

    }
}
