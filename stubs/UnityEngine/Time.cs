// Stand-in for the engine's frame time (see shared/engine.md); Host sets it each frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1 / 60f;
    }
}
