using UnityEngine;

public static class HealthManager
{
    public const float MaxHealth = 100f;

    public static float HealthValue
    {
        get { return PlayerPrefs.GetFloat("Health", MaxHealth); }
        set { PlayerPrefs.SetFloat("Health", Mathf.Clamp(value, 0f, MaxHealth)); }
    }

    public static float HealthPercentage { get { return HealthValue / MaxHealth; } }

    public static void FillHealth() { HealthValue = MaxHealth; }
}
