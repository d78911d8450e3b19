/*
 * Serialized cat ID marking a child object as one gacha table entry.
 */
using UnityEngine;

public class GatyaNekoData : MonoBehaviour {
    [SerializeField] NekoData.NekoID _nekoID;
    public NekoData.NekoID nekoID { get { return _nekoID; } }
}
