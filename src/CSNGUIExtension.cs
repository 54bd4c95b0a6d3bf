using UnityEngine;

public static class CSNGUIExtension
{
 
    public static void Enable(this Component a_Component, bool a_IsActive)
    {
        // The method calls itself with the same arguments, so it recurses until the stack
        // overflows.
        a_Component.Enable(a_IsActive);
    }
}
