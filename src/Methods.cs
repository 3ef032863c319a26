using UnityEngine;

public static class Methods
{
    public static bool isSoundEnabled
    {
        get { return PreferenceManager.getSoundStatus(); }
        set { PreferenceManager.setSoundStatus(value); }
    }

    public static bool isMusicEnabled
    {
        get { return PreferenceManager.getMusicStatus(); }
        set { PreferenceManager.setMusicStatus(value); }
    }

    public static void pauseGame() { Time.timeScale = 0f; }

    public static void resumeGame() { Time.timeScale = 1f; }

    public static bool isPaused() { return Time.timeScale == 0f; }

    public static void playSound(AudioSource sound)
    {
        if (sound != null && isSoundEnabled)
            sound.Play();
    }

    public static void stopSound(AudioSource sound)
    {
        if (sound != null)
            sound.Stop();
    }

    public static void playPoolSound(GameObject soundObject)
    {
        if (soundObject != null)
            playSound(soundObject.GetComponent<AudioSource>());
    }

    public static void playMusic(AudioSource music)
    {
        if (music != null && isMusicEnabled)
            music.Play();
    }

    public static void stopMusic(AudioSource music)
    {
        if (music != null)
            music.Stop();
    }

    public static void UpdateText(TextMesh textMesh, string text) { textMesh.text = text; }

    public static int getRandomNumber(int min, int max) { return Random.Range(min, max); }

    public static int calculateSum(int[] values)
    {
        int sum = 0;
        foreach (int value in values)
            sum += value;
        return sum;
    }

    // Where value lies between min (0) and max (1).
    public static float getPercentage(float min, float max, float value)
    {
        return max == min ? 0f : (value - min) / (max - min);
    }

    public static LevelData loadAndGetLevelData(int episode, int level)
    {
        return LevelDataLoader.Instance.getLevelData(episode, level);
    }
}
