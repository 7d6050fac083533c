using UnityEngine;

public class CharLife : MonoBehaviour
{
    public float currentHealth = 100;

    public float CurrentHealth
    {
        get { return currentHealth; }
    }

    /// <summary>
    /// Health never drops below 0; every hit is reported through NPCEventMaster.
    /// </summary>
    public void TakeDamage(float damage, GameObject damager, float force)
    {
        currentHealth = currentHealth > damage ? currentHealth - damage : 0;
        if (NPCEventMaster.Instance != null)
            NPCEventMaster.Instance.NPCDamaged(this, damager);
    }
}
