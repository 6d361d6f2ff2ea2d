// Stand-in for the effect pool library's pool: it registers itself under poolName, hands out an
// inactive earlier copy of a prefab or a new clone, and takes copies back after a delay.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        readonly Dictionary<GameObject, List<Transform>> copies = new Dictionary<GameObject, List<Transform>>();

        public string poolName;

        void Awake() => PoolManager.Pools[poolName] = this;

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            if (!copies.TryGetValue(prefab, out List<Transform> list))
                copies[prefab] = list = new List<Transform>();
            Transform copy = list.Find(t => !t.gameObject.activeSelf);
            if (copy == null)
            {
                copy = Instantiate(prefab, pos, rot).transform;
                list.Add(copy);
            }
            copy.position = pos;
            copy.rotation = rot;
            copy.gameObject.SetActive(true);
            return copy;
        }

        public void Despawn(Transform instance, float seconds) => StartCoroutine(DespawnLater(instance, seconds));

        IEnumerator DespawnLater(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            instance.gameObject.SetActive(false);
        }
    }
}
