namespace Zaltarex.SampleClassLibrary
{
    public static class Methods
    {
        static readonly System.Random random = new System.Random();

        public static int getRandomNumber(int max) { return random.Next(max); }

        public static int getRandomNumber(int min, int max) { return random.Next(min, max); }
    }
}
