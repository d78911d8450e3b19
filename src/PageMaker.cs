/*
 * Base for page-building components: shared spacing, the source object baseObj, an instantiate
 * helper with identity rotation, and empty virtual hooks for refreshing or clearing pages.
 */
using UnityEngine;

public class PageMaker : MonoBehaviour
{
    [SerializeField] public float betweenX;
    [SerializeField] public float betweenY;
    [SerializeField] public GameObject baseObj;

    protected Object PageMake(GameObject prefab, Vector3 position)
    {
        return Instantiate(prefab, position, Quaternion.identity);
    }

    public virtual void UpdatePageCreate()
    {
    }

    public virtual void DestroyOldCreatePage()
    {
    }
}
