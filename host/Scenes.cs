using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The build list and the builder of each scene.
public static partial class Scenes
{
    const int Missions = 4 * LevelDataLoader.MissionsPerEpisode;

    static List<string> Names = new[] { "LoadingScene", "Menu" }
        .Concat(Enumerable.Range(1, Missions).Select(i => "LevelScene" + i)).ToList();

    public static void Use()
    {
        Host.Scenes = Names;
        Host.SceneBuilder = Build;
    }

    static void Build(string name)
    {
        if (name == "LoadingScene") Kit.Add<SwitchScreenScript>("SwitchScreen");
        else if (name == "Menu") Menu();
        else if (name.StartsWith("LevelScene") && (int.TryParse(name.Substring(10), out int n) || name == "LevelScene")) Level(n > 0 ? n : Constants.Selected_Level);
        else if (name.StartsWith("Shooter") && int.TryParse(name.Substring(7), out int m)) BuildShooter(LevelDataLoader.Instance.getLevelData((m + 3) / 4, m - 1), m);
        else Debug.LogError("No scene " + name);
    }

    // The level's music (HudScript) and the named sounds Constants.getAudioFromContainer looks up.
    static void Sounds()
    {
        var box = Kit.Make("AudioSource", null, null, typeof(AudioSource));
        foreach (var s in new[] { "SniperReload", "AutoReload" }) Kit.Make(s, box.transform, null, typeof(AudioSource));
    }

    // Mission numbers the menu lists for episode e.
    static IEnumerable<int> MissionsOf(int e)
    {
        return Enumerable.Range((e - 1) * LevelDataLoader.MissionsPerEpisode + 1, LevelDataLoader.MissionsPerEpisode);
    }

    static T[] Each<T>(int n, System.Func<int, T> make)
    {
        return Enumerable.Range(0, n).Select(make).ToArray();
    }
}
