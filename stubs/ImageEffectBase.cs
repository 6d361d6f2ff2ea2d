// Stand-in for the standard image-effect base: a behaviour whose material is made on first read
// and kept, for the effects that derive from it.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    Material effectMaterial;

    public Material material => effectMaterial ??= new Material(GetType().Name);
}
