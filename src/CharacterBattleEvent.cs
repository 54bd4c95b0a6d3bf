/*
 * Empty marker component; other components test for its presence on characters.
 */
using UnityEngine;

public class CharacterBattleEvent : MonoBehaviour 
{
}
