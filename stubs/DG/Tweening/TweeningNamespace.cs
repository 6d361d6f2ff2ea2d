// Stand-in for the tweening library: its namespace only, which BallAi names in a using directive.
namespace DG.Tweening
{
    internal static class TweeningNamespace
    {
    }
}
