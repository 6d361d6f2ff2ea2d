using UnityEngine;

/// <summary>
/// On a rival's shadow and crown: follows the rival. MatStatus is true while this object is seen,
/// so effects play only then.
/// </summary>
public class followTo : MonoBehaviour
{
    public Transform target;
    public bool MatStatus;

    void LateUpdate()
    {
        transform.position = target.position;
        Renderer shown = GetComponent<Renderer>();
        MatStatus = shown != null && shown.isVisible;
    }
}
