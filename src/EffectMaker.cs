/*
 * Instantiates effect prefabs fetched from EffectManager and parents them under this object or a
 * given transform. The overloads differ only in parent and placement, and the AddEffectReturn
 * forms also return the new object.
 */
using UnityEngine;

public class EffectMaker : MonoBehaviour {
    
    private EffectMaker _instance;

    /// <summary>
    /// インスタンス取得用
    /// </summary>
    private EffectMaker instance { get { return _instance; } }

    void Awake()
    {
        if(_instance==null)
        {
            _instance = this;
        }else
        {
            Destroy(gameObject);
        }
    }

    public void AddEffect(EffectManager.EffectID id,Vector3 position)
    {
        GameObject eff = EffectManager.instance.GetEffect(id);
        GameObject effect = Instantiate(eff, transform.position, Quaternion.identity);
        // SetParent keeps the world position here, and the next line then places the effect at the
        // requested world point.
        effect.transform.SetParent(transform);
        effect.transform.position = position;
    }

    /// <summary>
    /// エフェクトを追加する
    /// 座標は適当に設定する場合用
    /// </summary>
    public void AddEffect(EffectManager.EffectID id)
    {
        GameObject eff = EffectManager.instance.GetEffect(id);
        GameObject effect = Instantiate(eff, eff.transform.position, Quaternion.identity);
        // With worldPositionStays false, the prefab's own position becomes an offset from this
        // object.
        effect.transform.SetParent(transform, false);
    }

    /// <summary>
    /// エフェクトを追加
    /// 親オブジェクトを指定する場合用
    /// </summary>
    public void AddEffect(EffectManager.EffectID id,Transform parent)
    {
        GameObject eff = EffectManager.instance.GetEffect(id);
        GameObject effect = Instantiate(eff, eff.transform.position, Quaternion.identity);
        // The prefab's position becomes a local offset under the given parent.
        effect.transform.SetParent(parent, false);
    }

    /// <summary>
    /// エフェクトを追加
    /// 親オブジェクトと座標を指定する場合用
    /// </summary>
    public void AddEffect(EffectManager.EffectID id, Transform parent,Vector3 position)
    {
        GameObject eff = EffectManager.instance.GetEffect(id);
        GameObject effect = Instantiate(eff, eff.transform.position, Quaternion.identity);
        // The effect keeps its world placement while being parented, then moves to the given world
        // point.
        effect.transform.SetParent(parent);
        effect.transform.position = position;
    }

    /// <summary>
    /// エフェクトを追加
    /// </summary>
    public GameObject AddEffectReturn(EffectManager.EffectID id,Vector3 position)
    {
        GameObject eff = EffectManager.instance.GetEffect(id);
        GameObject effect = Instantiate(eff, transform.position, Quaternion.identity);
        effect.transform.SetParent(transform);
        effect.transform.position = position;
        // The instance is returned so the caller can move or destroy it later.
        return effect;
    }

    /// <summary>
    /// エフェクトを追加
    /// 座標は適当に設定する場合用
    /// </summary>
    public GameObject AddEffectReturn(EffectManager.EffectID id)
    {
        GameObject eff = EffectManager.instance.GetEffect(id);
        GameObject effect = Instantiate(eff, eff.transform.position, Quaternion.identity);
        // As in the position-less AddEffect, the prefab's position becomes a local offset from
        // this object.
        effect.transform.SetParent(transform,false);
        return effect;
    }

}
