/*
 * Releases a batch of pooled fish from this object's position toward the serialized point (x, y),
 * one every 0.2 s, and destroys itself after the last one. The batch size is set from the connect
 * count.
 */
using UnityEngine;

public class FishMaker : MonoBehaviour
{
    private GameObject fishObj;

    [SerializeField]
    private float x;
    [SerializeField]
    private float y;

    private int num;      //魚の総数
    private float time;
    private float wait;

    [SerializeField]
    private int[] numTable = new int[]{ 1,2,2,2,2,3,3,3,3,5,5,5,5,7,7,7,7 };  //6コネクト～22コネクトの対応表

    public void SetUp(int connect)
    {
        time = 0.0f;
        wait = 0.2f;
        if (connect > 22)
        {
            num = 10;
        }
        else
        {
            // Connects 6 to 22 map to table index 0 to 16. For example, connect 10 gives index 4,
            // which is 2 fish. Anything above 22 gives 10.
            connect -= 6;
            num = numTable[connect];
        }
    }

    public void FishMakerUpdate()
    {
        // time starts at 0, so the first update after SetUp releases a fish at once.
        time -= Time.deltaTime;
        if (time < 0)
        {
            time = wait;
            MakeFish();
        }
    }

    public void MakeFish()
    {
        fishObj = FishManager.instance.FindSpace();
        if (fishObj != null)
        {
            fishObj.SetActive(true);
            RectTransform fishTransform = fishObj.GetComponent<RectTransform>();
            fishTransform.position = new Vector2(
                this.transform.position.x,
                this.transform.position.y);
            fishObj.GetComponent<Fish>().SetTarget(new Vector2(x, y));

            // Counted only when the pool supplied a fish. With the pool full, nothing is used and
            // the next tick retries.
            --num;

            if (num <= 0)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
