// Stand-in for the Unity engine, which can't be had here: Mathf, Random, Debug, Time, Screen,
// QualitySettings, Application and Input.
namespace UnityEngine
{
    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        public const float Deg2Rad = 0.01745329f;
        public const float Infinity = float.PositiveInfinity;

        public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);

        public static float Abs(float f) => System.Math.Abs(f);

        public static int Max(int a, int b) => System.Math.Max(a, b);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Time
    {
        // 1 フレームは 1/60 秒に固定.
        public static float deltaTime => 1f / 60f;
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
    }

    /// <summary>
    /// Mouse button 0 as the host sets it for each frame: held is true in the down frame too.
    /// </summary>
    public static class Input
    {
        private static bool held;
        private static bool wasHeld;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;

        public static bool GetMouseButton(int button) => button == 0 && held;

        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;

        internal static void SetFrame(bool mouseHeld, Vector3 position)
        {
            wasHeld = held;
            held = mouseHeld;
            mousePosition = position;
        }
    }
}
