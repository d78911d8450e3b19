/*
 * Holds the cat IDs listed under one category entry, exposed read-only.
 */
using UnityEngine;

public class NekoCategoryData : MonoBehaviour {

    [SerializeField]
    private NekoData.NekoID[] _id;
    public NekoData.NekoID[] id
    {
        get
        {
            return _id;
        }
    }
}
