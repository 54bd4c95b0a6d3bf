using UnityEngine;
using LanvoTra;
using SGShared.InventoryObject;

/// <summary>
/// Has no members, so attaching it adds no behaviour.
/// </summary>
public class AddExplosion : MonoBehaviour
{
}
