/// <summary>
/// An object handed out by ObjectPooler that sets itself up again each time it is spawned.
/// </summary>
public interface IPooledObjects
{
    void OnObjectSpawn();
}
