// Stand-in for the waypoint library's path: the type only, which AiPetrol declares a field of.
namespace SWS
{
    public class PathManager : UnityEngine.MonoBehaviour
    {
    }
}
