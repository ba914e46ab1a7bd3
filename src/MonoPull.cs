/*
 * A pool of copies of the prefabs, each copy named as its prefab. Init makes count inactive copies
 * of every prefab; Pop hands out an inactive copy of that name, active, and makes another when all
 * are out. An object goes back to the pool by being set inactive.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonoPull : MonoBehaviour
{
    public GameObject[] prefabs;
    public int count = 5;

    List<GameObject> objects = new List<GameObject>();

    public void Init()
    {
        foreach (GameObject prefab in prefabs)
        {
            for (int i = 0; i < count; i++)
                Make(prefab);
        }
    }

    GameObject Make(GameObject prefab)
    {
        GameObject obj = Instantiate(prefab);
        obj.name = prefab.name;
        obj.SetActive(false);
        objects.Add(obj);
        return obj;
    }

    public GameObject Pop(string name)
    {
        GameObject result = objects.Find(obj => obj.name == name && !obj.activeSelf);
        if (result == null)
            result = Make(System.Array.Find(prefabs, prefab => prefab.name == name));
        result.SetActive(true);
        return result;
    }
}
