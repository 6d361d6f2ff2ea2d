// Stand-in for the engine's log and URL opener (see shared/engine.md): the log goes to standard
// error, and a URL is written to standard output in place of a browser.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => System.Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => System.Console.WriteLine("open URL " + url);
    }
}
