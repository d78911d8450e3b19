/*
 * Sets the alpha of an object's Image and SpriteRenderer, whichever are present, while keeping
 * their RGB. It can go on through every descendant.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画像の透明度を変える
/// </summary>
public class ImageManager : MonoBehaviour
{
    /// <summary>
    /// objの透明度を変える。childrenがtrueなら子の画像も変える
    /// </summary>
    public void ChangeAlpha(GameObject obj, float alpha, bool children)
    {
        Image image = obj.GetComponent<Image>();
        // RGB is copied from the current color, so only the transparency changes.
        if (image != null) { image.color = new Color(image.color.r, image.color.g, image.color.b, alpha); }
        SpriteRenderer spriteRenderer = obj.GetComponent<SpriteRenderer>();
        if (spriteRenderer != null) { spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha); }
        if (!children) { return; }
        // The recursive call always passes true, so the whole subtree is walked depth first, not
        // just direct children.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            ChangeAlpha(obj.transform.GetChild(i).gameObject, alpha, true);
        }
    }

    public void ChangeAlpha(GameObject obj, float alpha)
    {
        // The two-argument form always includes children.
        ChangeAlpha(obj, alpha, true);
    }
}
