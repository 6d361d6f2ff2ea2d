using UnityEngine;

/// <summary>
/// On a blastable object or its child: plays the explosion effect where the target stands and
/// hides the target.
/// </summary>
public class Grenade : MonoBehaviour
{
    public void Explode(GameObject target, GameObject eater, int mass)
    {
        transform.position = target.transform.position;
        GetComponent<ParticleSystem>().Play();
        target.SetActive(false);
    }
}
