using UnityEngine;

/// <summary>
/// A piece of the endless slope. The skier passing its SpawnNextGround trigger brings the next
/// piece in from the pool right after this one; each time the pool hands a piece out, its trees
/// are laid out afresh.
/// </summary>
public class GroundSpawner : MonoBehaviour, IPooledObjects
{
    public float length = 100;
    public float width = 40;
    public int trees = 5;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            ObjectPooler.Instance.SpawnFromPool("Ground", transform.position + new Vector3(0, 0, length), Quaternion.identity);
        }
    }

    public void OnObjectSpawn()
    {
        for (int i = 0; i < trees; i++)
        {
            Vector3 place = transform.position + new Vector3(Random.Range(-width, width), 0, Random.Range(0f, length));
            ObjectPooler.Instance.SpawnFromPool("Tree", place, Quaternion.identity);
        }
    }
}
