/*
 * Builds the how-to-play pages by copying each child of baseObj under this object and placing the
 * copies in one row, leaving rowCount at the page count.
 */
using UnityEngine;

public class HowToPlayPageMaker : PageMaker
{
    public int rowCount;
    [SerializeField] private int offsetX;

    public void SetUp()
    {
        float posX = 0f; // 座標X
        rowCount = baseObj.transform.childCount;
        for (int makeCount = 0; makeCount < rowCount; makeCount++)
        {
            var makeData = baseObj.transform.GetChild(makeCount);
            GameObject obj = (GameObject)PageMake(makeData.gameObject, this.transform.position);
            obj.transform.SetParent(this.transform, false);

            // With offsetX 0 and betweenX 1080, the third page (makeCount 2) sits at x 2160.
            posX = offsetX + betweenX * makeCount;

            var t = obj.GetComponent<RectTransform>();
            t.localPosition = new Vector2(posX, 0);
            t.localScale = new Vector3(1, 1, 1);
        }
    }
}
