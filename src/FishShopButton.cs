using UnityEngine;
using UnityEngine.UI;

public class FishShopButton : MonoBehaviour
{
    [SerializeField] private int _fishNum;
    public int fishNum { get { return _fishNum; } }
    [SerializeField] private int _nekoKanNum;
    public int nekocanNum { get { return _nekoKanNum; } }

    public void PushFishButton()
    {
        // Passes this button's inspector-set fish and nekokan amounts to the first FishShopMenuBoard
        // found.
        FindObjectOfType<FishShopMenuBoard>().PushFishButton(_fishNum, _nekoKanNum);
    }
}
