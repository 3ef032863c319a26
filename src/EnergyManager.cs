using System;
using UnityEngine;

// Energy comes back one point every EnergyInterval seconds of real time, up to MaxEnergy.
public static class EnergyManager
{
    public const int MaxEnergy = 10;
    public const float EnergyInterval = 240f;
    const string KEY_ENERGY = "Energy";
    const string KEY_TIME = "EnergyTime";

    public static event Action<float> onEnergyUpdate;

    static DateTime LastTime
    {
        get { return new DateTime(long.Parse(PlayerPrefs.GetString(KEY_TIME, DateTime.Now.Ticks.ToString()))); }
    }

    static int Energy
    {
        get
        {
            int energy = PlayerPrefs.GetInt(KEY_ENERGY, MaxEnergy);
            int gained = energy < MaxEnergy ? (int)((DateTime.Now - LastTime).TotalSeconds / EnergyInterval) : 0;
            if (gained > 0)
                SetEnergy(energy = Math.Min(MaxEnergy, energy + gained), LastTime.AddSeconds(gained * EnergyInterval));
            return energy;
        }
    }

    static void SetEnergy(int energy, DateTime time)
    {
        PlayerPrefs.SetInt(KEY_ENERGY, energy);
        PlayerPrefs.SetString(KEY_TIME, time.Ticks.ToString());
        if (onEnergyUpdate != null)
            onEnergyUpdate(energy);
    }

    public static float EnergyValue { get { return Energy; } }

    public static float EnergyPercentage { get { return (float)Energy / MaxEnergy; } }

    public static float TimeTillNextEnergy
    {
        get { return Energy >= MaxEnergy ? 0f : EnergyInterval - (float)(DateTime.Now - LastTime).TotalSeconds; }
    }

    public static bool HasEnoughEnergyToPlay() { return Energy >= 1; }

    public static void UseEnergy()
    {
        int energy = Energy;
        if (energy >= 1)
            SetEnergy(energy - 1, energy == MaxEnergy ? DateTime.Now : LastTime);
    }

    public static void FillEnergy() { SetEnergy(MaxEnergy, DateTime.Now); }
}
