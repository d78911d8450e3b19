/*
 * Preallocates a fixed pool of 100 inactive fish under its own transform. The first instance acts
 * as the singleton and builds the pool in Awake. FindSpace hands out the first inactive fish.
 * FishUpdate steps every active fish, and a fish returns to the pool when it deactivates itself on
 * arrival.
 */
using System.Collections.Generic;
using UnityEngine;
public class FishManager : MonoBehaviour
{
    ///////////
    //メンバ変数/
    ///////////
    private List<GameObject> fishList;

    [SerializeField]
    private GameObject fishObj;

    /// <summary>
    /// The pool never grows. Once all fish are active, FindSpace returns null.
    /// </summary>
    private int fishNum = 100;

    ///////////
    //シングルトン/
    ///////////
    private static FishManager _instance = null;
    public static FishManager instance
    {
        get { return _instance; }
    }
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            Init();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    ///////////
    //初期化/
    /////////
    private void Init()
    {
        fishList = new List<GameObject>();

        for (int i = 0; i < fishNum; i++)
        {
            GameObject fish = Instantiate(fishObj, Vector2.zero, Quaternion.identity);
            fish.transform.SetParent(this.gameObject.transform, false);
            RectTransform trans = fish.GetComponent<RectTransform>();
            trans.position = new Vector2(0, 0);
            trans.localScale = new Vector3(1, 1, 1);
            fish.SetActive(false);
            fishList.Add(fish);
        }
    }

    /// <summary>
    /// Inactive fish are skipped, so only fish in flight move each call.
    /// </summary>
    public void FishUpdate()
    {
        for (int i = 0; i < fishNum; i++)
        {
            if (fishList[i].activeSelf == false)
                continue;

            fishList[i].GetComponent<Fish>().FishUpdate();
        }
    }

    /// <summary>
    /// Finds the first inactive entry in list order, or returns null when i reaches fishNum.
    /// </summary>
    public GameObject FindSpace()
    {
        int i = 0;
        for (; i < fishNum; i++)
        {
            if (fishList[i].activeSelf == false)
                break;
        }
        if (i < fishNum)
        {
            return fishList[i];
        }

        return null;
    }
}
