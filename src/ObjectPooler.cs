/*
 * Builds a fixed ring of inactive instances per tag in Start, then hands them out in turn.
 * SpawnFromPool activates and places the front object and puts it straight back at the rear. Only
 * "Ground" objects get OnObjectSpawn called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public static ObjectPooler Instance;
    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }

    private void Awake() {
        // Each Awake overwrites Instance, so with several poolers the last one wins.
        Instance = this;
    }

    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;
    void Start()
    {
      poolDictionary = new Dictionary<string, Queue<GameObject>>();

      foreach (Pool pool in pools)
      {
          Queue <GameObject> objectPool = new Queue<GameObject>();

          for (int i =0; i<pool.size; i++)
          {
              GameObject obj = Instantiate(pool.prefab);
              obj.SetActive(false);
              objectPool.Enqueue(obj);
          }
          // Dictionary.Add throws on a repeated tag, so every pool tag must be unique.
          poolDictionary.Add(pool.tag,objectPool);
      }
    }

    public GameObject SpawnFromPool (string tag, Vector3 position, Quaternion rotation)
    {
        if (!poolDictionary.ContainsKey(tag))
        {
            Debug.LogWarning("Pool with tag" + tag + " doesn't exist");
            return null;
        }
        // An empty pool makes Dequeue throw. With size 3, the fourth spawn moves the first object
        // again even if it is still in view.
        GameObject objectToSpawn = poolDictionary[tag].Dequeue();


            objectToSpawn.SetActive(true);
            objectToSpawn.transform.position = position;
            objectToSpawn.transform.rotation = rotation;

            IPooledObjects pooledObj = objectToSpawn.GetComponent<IPooledObjects>();
            if (tag == "Ground")
            {
                if (pooledObj != null)
                {
                    pooledObj.OnObjectSpawn();


                }
                else
                {
                    print("pooledObjects Null");
                }
            }
            poolDictionary[tag].Enqueue(objectToSpawn);

        return objectToSpawn;
    }
}
