/*
 * Wraps Object.Instantiate to make a copy of a prefab as a child of parent. worldPositionStays
 * keeps the copy's world placement instead of treating the prefab's transform as local to parent.
 */
using UnityEngine;

public static class CreateObject
{
    /// <summary>
    /// prefabをparentの子として生成する
    /// </summary>
    public static GameObject CreateGameObject(GameObject prefab, Transform parent, bool worldPositionStays)
    {
        return Object.Instantiate(prefab, parent, worldPositionStays);
    }
}
