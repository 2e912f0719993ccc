/*
 * Creates passengers at random points inside its collider, at the spawner's own height, and hands
 * out random wander points in the same area.
 */
using UnityEngine;
using System.Collections.Generic;

public class PassangerSpawner : MonoBehaviour
{
    [HideInInspector]
    public PassangerController[] passangerPrefabs;
    public Collider col;

    public List<PassangerController> SpawnPassangers(int count, Station station)
    {
        var result = new List<PassangerController>();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                var pos = Utils.GetRandomPositionInsideCollider(col);
                pos.y = transform.position.y;
                // Each passenger gets a random prefab; an empty prefab array makes this index out
                // of range. Setting col and station afterwards lets the passenger wander later.
                var pass = Instantiate(passangerPrefabs[Random.Range(0, passangerPrefabs.Length)], pos, Quaternion.identity);

                pass.col = col;
                pass.station = station;
                result.Add(pass);
            }
        }
        return result;
    }

    public Vector3 GetTarget()
    {
        var pos = Utils.GetRandomPositionInsideCollider(col);
        pos.y = transform.position.y;
        return pos;
    }
}
