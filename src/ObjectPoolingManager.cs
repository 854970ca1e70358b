/*
 * Holds one lazily built, lock-guarded instance that maps prefab names to ObjectPool objects and
 * keeps a list of pooled instances for overlap tests. Spawners call CreatePool in Start and
 * GetObject for each spawn, and MovingObstacle calls overlapsAnyObject when placing itself.
 * destroy drops the instance, so the next Instance access starts with no pools.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolingManager
{
    static volatile ObjectPoolingManager instance;
    Dictionary<String, ObjectPool> objectPools;
    List<GameObject> objs = new List<GameObject>();

    private ObjectPoolingManager()
    {
        objectPools = new Dictionary<String, ObjectPool>();
    }

    static object syncRoot = new object();
    public static ObjectPoolingManager Instance
    {
        get
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        // NOTE: This constructor is private
                        instance = new ObjectPoolingManager();
                    }
                }
            }
            return instance;
        }
    }

    public void destroy()
    {
        objs = null;
        Instance.objectPools = null;
        instance = null;
    }

    public void addGlobalObject(GameObject obj)
    {
        objs.Add(obj);
    }

    /// <summary>
    /// Compares axis-aligned collider bounds, not polygon shapes. test must have a
    /// PolygonCollider2D, and tracked objects without one are skipped.
    /// </summary>
    public bool overlapsAnyObject(GameObject test)
    {
        for (int i = 0; i < objs.Count; i++)
        {
            if (objs[i] != test && objs[i].GetComponent<PolygonCollider2D>() != null)
            {
                if (objs[i].GetComponent<PolygonCollider2D>().bounds.Intersects(test.GetComponent<PolygonCollider2D>().bounds)) return true;
            }
        }
        return false;
    }

    //CreatePool
    //return True if we succesfully created a new objectpool
    //return false if the pool has already been created
    public bool CreatePool(GameObject objToPool, int initialPoolSize, int maxPoolSize)
    {
        // Pools are keyed by prefab name, so the first call's sizes win and later calls with the
        // same name return false.
        if (Instance.objectPools.ContainsKey(objToPool.name)) return false;
        
        //Create a new object pool
        ObjectPool objectPool = new ObjectPool(objToPool, initialPoolSize, maxPoolSize);
        //Add poll to dictionary container
        Instance.objectPools.Add(objToPool.name, objectPool);

        return true;
    }

    public GameObject GetObject(String objName)
    {
        // An unknown name throws from the dictionary, and a pool at its maximum returns null.
        return Instance.objectPools[objName].GetObject();
    }
}
