/*
 * Builds one mission page per key in MissionDataManager's key order, instantiating the prefab its
 * page dictionary maps to that key, calling SetUp(true) on its MissionPage and placing it in a row
 * under this object.
 */
using UnityEngine;

public class MissionPageMaker : PageMaker
{
    public int rowCount;
    [SerializeField] private int offsetX;

    public void SetUp()
    {
        float posX = 0f; // 座標X
        var key = MissionDataManager.instance.missionPageKey;
        var dic = MissionDataManager.instance.GetMissionPageDic();
        rowCount = key.Count;

        for (int makeCount = 0; makeCount < key.Count; makeCount++)
        {
            var obj = (GameObject)PageMake(dic[key[makeCount]], this.transform.position);
            obj.GetComponent<MissionPage>().SetUp(true);
            obj.transform.SetParent(this.transform, false);

            // With offsetX 0 and betweenX 800, the third page sits at x 1600.
            posX = offsetX + betweenX * makeCount;

            var t = obj.GetComponent<RectTransform>();
            t.localPosition = new Vector2(posX, 0);
            t.localScale = new Vector3(1,1,1);
        }
    }
}
