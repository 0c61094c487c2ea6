/*
 * Checks the slope as the run goes on. Ground pieces are placed 100 apart as the skier passes
 * SpawnNextGround markers, and each brings its own tree stumps. ObjectPooler hands back its oldest
 * object per tag, and only the Ground tag re-places trees on reuse.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SlopeTests : Play
{
    public SlopeTests() => Do("tap Play");

    static string Trees() => string.Join(" ", Host.Find<Collider>().Where(c => c.tag == "TreeStump").Select(c => c.transform.position));

    [Fact]
    public void PassingSpawnNextGroundBringsTheNextPieceWithTrees()
    {
        // Each SpawnNextGround adds 2, so two passes give 4, leave ground at z 90, 190 and 290,
        // and put five stumps on the newest piece.
        Assert.Contains("Score: 4", Do("pass SpawnNextGround", "pass SpawnNextGround"));
        Assert.Equal(new[] { 90f, 190f, 290f }, Host.Find<GroundSpawner>().Select(g => g.transform.position.z).OrderBy(z => z));
        Assert.Equal(5, Host.Find<Collider>().Count(c => c.tag == "TreeStump" && c.transform.position.z >= 290 && c.transform.position.z <= 390));
        Do("pass TreeHighPoint", "pass SpawnNextGround", "hit TreeStump");
    }

    [Fact]
    public void PoolReusesTheOldestAndHooksGroundOnly()
    {
        var pooler = ObjectPooler.Instance;
        var oldest = pooler.SpawnFromPool("Ground", new Vector3(0, 0, 500), Quaternion.identity);
        pooler.SpawnFromPool("Ground", new Vector3(0, 0, 600), Quaternion.identity);
        pooler.SpawnFromPool("Ground", new Vector3(0, 0, 700), Quaternion.identity);
        var trees = Trees();
        // The fourth Ground spawn returns the first object spawned here, and its trees are placed
        // anew.
        Assert.Same(oldest, pooler.SpawnFromPool("Ground", new Vector3(0, 0, 800), Quaternion.identity));
        Assert.NotEqual(trees, Trees());

        trees = Trees();
        // The same object spawned under another tag keeps its trees where they were.
        pooler.poolDictionary["Other"] = new Queue<GameObject>(new[] { oldest });
        pooler.SpawnFromPool("Other", new Vector3(0, 0, 900), Quaternion.identity);
        Assert.Equal(trees, Trees());

        // An unknown tag gives null and a warning in the log.
        Assert.Null(pooler.SpawnFromPool("Snow", new Vector3(), Quaternion.identity));
        Assert.Contains("Warning: Pool with tagSnow doesn't exist", log.ToString());
    }
}
