using UnityEngine;

/// <summary>
/// Alarm badge (c9_1) that CSAlarmManager puts on a screen's control. It sits on the control's
/// top right corner, so it goes away with the screen. A shown badge hides the badge of a lower
/// alarm type on the same control.
/// </summary>
public class CSC9_1 : MonoBehaviour
{
    public void OnCreateAlarm(string a_PrefabName, string a_ControlName, bool a_State, GameObject a_BackGO, CSAlarmManager.AlarmType a_Type)
    {
        GameObject target = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(a_PrefabName, a_ControlName);
        if (target != null)
        {
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(target.transform);
            transform.parent = target.transform;
            transform.localPosition = new Vector3(bounds.max.x, bounds.max.y, 0f);
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }

        OnUpdateAlarm(a_State, a_BackGO);
    }

    public void OnUpdateAlarm(bool a_State, GameObject a_BackGO)
    {
        gameObject.SetActive(a_State);
        if (a_State && a_BackGO != null)
        {
            a_BackGO.SetActive(false);
        }
    }
}
