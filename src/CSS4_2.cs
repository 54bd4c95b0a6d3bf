/*
 * Empty MonoBehaviour: its Start and Update do nothing.
 */
using UnityEngine;

public class CSS4_2 : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
