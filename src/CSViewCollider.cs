/*
 * Finds the box collider on child "0.BG" during Init, and shows or hides its own game object on
 * request.
 */
using UnityEngine;

public class CSViewCollider : MonoBehaviour
{
    BoxCollider boxCollider;
    public void Init()
    {
        boxCollider = UtilHelper.Find<BoxCollider>(transform, "0.BG");
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
    }

    public void OpenUI()
    {
        gameObject.SetActive(true);
    }
}
