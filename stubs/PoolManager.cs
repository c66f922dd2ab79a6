// Stand-in for the PoolManager object pool: reuses deactivated instances instead of making new ones.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>Pool of instances kept under this object, reused per prefab.</summary>
    public class SpawnPool : MonoBehaviour
    {
        [System.NonSerialized]
        private readonly Dictionary<Transform, GameObject> _prefabOf = new Dictionary<Transform, GameObject>();
        [System.NonSerialized]
        private readonly List<Transform> _despawned = new List<Transform>();

        /// <summary>
        /// Returns an active instance of prefab under the pool: a despawned one made from it, else
        /// a new copy.
        /// </summary>
        public Transform Spawn(GameObject prefab)
        {
            Transform instance = _despawned.Find(d => _prefabOf.TryGetValue(d, out GameObject made) && made == prefab);
            if (instance != null)
            {
                _despawned.Remove(instance);
                instance.SetParent(transform);
            }
            else
            {
                instance = Object.Instantiate(prefab, transform).transform;
                _prefabOf[instance] = prefab;
            }
            instance.gameObject.SetActive(true);
            return instance;
        }

        /// <summary>Deactivates instance and keeps it for reuse; a despawned one is left alone.</summary>
        public void Despawn(Transform instance)
        {
            if (_despawned.Contains(instance))
                return;
            instance.gameObject.SetActive(false);
            _despawned.Add(instance);
        }
    }
}
