using UnityEngine;

public static class CSNGUIExtension
{
 
    public static void Enable(this Component a_Component, bool a_IsActive)
    {
        // Sets the active state of the game object the component is attached to.
        a_Component.gameObject.SetActive(a_IsActive);
    }
}
