using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool for one prefab; an instance counts as free whenever it is inactive, so callers release by
/// SetActive(false).
/// </summary>
public class ObjectPool
{
    private  List<GameObject> pooledObjects;
    private GameObject pooledObj;
    private int maxPoolSize;

    //Constructor
    public ObjectPool(GameObject obj, int initialPoolSize, int maxPoolSize)
    {
        pooledObjects = new List<GameObject>();
        //Initialize pool with min poolsize instances of type GameObject
        for (int index = 0; index < initialPoolSize; index++)
        {
            GameObject objInstance = UnityEngine.Object.Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
            objInstance.SetActive(false);
            pooledObjects.Add(objInstance);
            // Only the initial instances are registered for overlap tests; ones grown later in
            // GetObject are not.
            ObjectPoolingManager.Instance.addGlobalObject(objInstance);
        }
        this.maxPoolSize = maxPoolSize;
        this.pooledObj = obj;
    }
    
    //Return pooled object if avilable
    //We could create new pooled object if needed and return
    //However if we already maxed out pool size we return null
    public GameObject GetObject()
    {
        //Check if we have any disabled pooled object to return
        for (int index = 0; index < pooledObjects.Count; index++)
        {
            // Activates before returning, so a second call in the same frame can't hand out the
            // same instance.
            if (pooledObjects[index].activeSelf == false)
            {
                pooledObjects[index].SetActive(true);
                return pooledObjects[index];
            }
        }

        //No disabled pooled object left
        //Create a new instance if the pool may still grow
        if (maxPoolSize > pooledObjects.Count)
        {
            GameObject newObjInstance = UnityEngine.Object.Instantiate(pooledObj,
                                               Vector3.zero,
                                               Quaternion.identity) as GameObject;
            newObjInstance.SetActive(true);
            pooledObjects.Add(newObjInstance);
            return newObjInstance;     
        }

        //At this point maxpool size must have been reached
        //Just return null
        return null;
    }
}
