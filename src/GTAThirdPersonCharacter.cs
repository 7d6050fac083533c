/*
 * Holds a stamina value that starts at 100 and that other code reads and sets.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class GTAThirdPersonCharacter : MonoBehaviour
    {
        public float staminaParam = 100;
    }
}
