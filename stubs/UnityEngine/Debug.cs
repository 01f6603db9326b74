// Stand-in for UnityEngine.Debug: printed as it comes.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            System.Console.WriteLine("Warning: " + message);
        }
    }
}
