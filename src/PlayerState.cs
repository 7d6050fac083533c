using UnityEngine;

/// <summary>
/// Marks the player's character.
/// </summary>
public class PlayerState : MonoBehaviour
{
}
