namespace Zaltarex.SampleClassLibrary
{
    public static class Methods
    {
        public static int getRandomNumber(int max) { return UnityEngine.Random.Range(0, max); }

        public static int getRandomNumber(int min, int max) { return UnityEngine.Random.Range(min, max); }
    }
}
