using UnityEngine;

/// <summary>
/// On the camera: once activateCM is set it follows the player ball at offset. playerNcamRD is the
/// side the camera looks from, 0 to 3, which the stick and the ball's facing are remapped for.
/// </summary>
public class FollowP : MonoBehaviour
{
    public static FollowP instance;

    public int playerNcamRD;
    public float AiNMDir, RdDir;
    public Vector3 offset;
    public bool activateCM;

    void Awake()
    {
        instance = this;
    }

    void LateUpdate()
    {
        if (activateCM)
        {
            transform.position = ballControl.insta.transform.position + offset;
        }
    }
}
