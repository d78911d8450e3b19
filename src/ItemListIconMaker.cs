using UnityEngine;
using UnityEngine.UI;

public class ItemListIconMaker : ListIconMaker
{
    public override void SetUp()
    {
        createdGameObject.Clear ();
		// The +1 counts the list's coming-soon button; for example 12 items in groups of 6 gives
		// 3 dots, the last one for that button.
		imageNum = ItemDataManager.instance.use.Count / _drawNumGroup +1;

        offsetX = (imageNum - 1) / 2.0f;

        SetUpArrowButton();
    }
}
