/*
 * Keeps reusable GameObjects per PoolID so they are reactivated instead of recreated. GetObject
 * hands out an inactive instance or instantiates one from the prefab table in items, and leaves
 * activation to the caller. ReturnPool later deactivates the object, which makes it available
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PoolItem
{
    public PoolID id;
    public GameObject prefab;
}

public class ObjectPool : MonoBehaviour
{
    public static ObjectPool ins;
    [SerializeField]
    public Dictionary<PoolID, List<GameObject>> poolers;
    public List<PoolItem> items;
    private void Awake()
    {
        // The first instance becomes ins and persists across scene loads; later ones destroy their
        // GameObject.
        if (ins == null)
        {
            ins = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        poolers = new Dictionary<PoolID, List<GameObject>>();
    }
    public GameObject GetObject(PoolID id)
    {
        GameObject item;
        if (!poolers.ContainsKey(id))
        {
            poolers.Add(id, new List<GameObject>());
            item = Instantiate(GetPrefabFromID(id));
            poolers[id].Add(item);
            return item;
        }
        foreach (GameObject o in poolers[id])
        {
            // Inactive means free: an object that has been handed out and activated stays taken
            // until it is deactivated.
            if (!o.activeInHierarchy)
            {
                item = o;
                return item;
            }
        }
        item = Instantiate(GetPrefabFromID(id));
        poolers[id].Add(item);
        return item;
    }
    public GameObject GetPrefabFromID(PoolID id)
    {
        foreach (PoolItem item in items)
        {
            if (id == item.id)
            {
                return item.prefab;
            }
        }
        // Returns null when items has no entry for id.
        return null;
    }
    public void ReturnPool( GameObject obj, float time)
    {
        if (obj != null)
            StartCoroutine(Return(obj, time));
    }
    IEnumerator Return(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        if (obj != null)
            obj.SetActive(false);
    }
}
