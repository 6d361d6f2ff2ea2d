using UnityEngine;

/// <summary>
/// On every eatable object: its mass tier, its metal value, and the car numbers that pick its
/// effect and its respawn place.
/// </summary>
public class objectScript : MonoBehaviour
{
    public int BallMass;
    public float metal;
    public int CarUnqNo;
    public int CarNo;
}
