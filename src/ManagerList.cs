/*
 * Keeps one persistent instance that maps names to manager GameObjects. Later copies of the object
 * destroy themselves on Awake.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// シーンをまたぐマネージャーを名前で登録しておく
/// </summary>
public class ManagerList : MonoBehaviour
{
    private static ManagerList _instance = null;
    public static ManagerList instance { get { return _instance; } }

    private Dictionary<string, GameObject> managerList = new Dictionary<string, GameObject>();

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void SetManagerList(string name, GameObject manager)
    {
        // The indexer replaces an existing entry with the same name instead of throwing as Add
        // would.
        managerList[name] = manager;
    }
}
