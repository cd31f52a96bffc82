using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of one inactive scene object, kept for reuse. New() gives an inactive copy (a free one, else a
/// new one), which the caller places and shows; a copy is free again once hidden.
/// </summary>
public class Pool<T> where T : Component
{
    private readonly T prefab;
    private readonly List<T> items = new List<T>();

    public Pool(T prefab)
    {
        this.prefab = prefab;
    }

    public T New()
    {
        foreach (T item in items)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                return item;
            }
        }
        T made = Object.Instantiate(prefab);
        items.Add(made);
        return made;
    }

    /// <summary>New()'s copy as a GameObject, for the pools that hand out plain objects.</summary>
    public GameObject GetPooledObject()
    {
        return New().gameObject;
    }
}
