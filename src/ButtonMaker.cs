/*
 * Base for button-spawning components: shared grid spacing, an instantiate helper with identity
 * rotation, and empty virtual refresh and cleanup hooks.
 */
using UnityEngine;

public class ButtonMaker : MonoBehaviour
{
    [SerializeField] public float betweenX;
    [SerializeField] public float betweenY;

    protected Object ButtonMake(GameObject prefab, Vector3 position)
    {
        return Instantiate(prefab, position, Quaternion.identity);
    }

    public virtual void UpdateButtonCreate()
    {
    }

    public virtual void DestroyOldCreateButton()
    {
    }
}
