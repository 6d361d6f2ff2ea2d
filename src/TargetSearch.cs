using UnityEngine;

/// <summary>
/// On the Search rival: measures its distance to the player, and offers the player as a target
/// while within area.
/// </summary>
public class TargetSearch : MonoBehaviour
{
    public static TargetSearch instance;

    public float area;
    public float dista;
    public GameObject targetPlayer;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        dista = Vector3.Distance(transform.position, ballControl.insta.transform.position);
        targetPlayer = dista < area ? ballControl.insta.gameObject : null;
    }
}
