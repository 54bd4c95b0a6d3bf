/*
 * Exposes a UIManager2 reference on a GameObject to other components.
 */
using UnityEngine;

public class UIManager2Wrapper : MonoBehaviour
{
    public UIManager2 pManager;
}
