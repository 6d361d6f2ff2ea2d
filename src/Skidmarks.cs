using UnityEngine;

/// <summary>
/// The player's skid marks; ballControl widens them as the ball grows.
/// </summary>
public class Skidmarks : MonoBehaviour
{
    public static Skidmarks instab;

    public float MARK_WIDTH;

    void Awake()
    {
        instab = this;
    }
}
