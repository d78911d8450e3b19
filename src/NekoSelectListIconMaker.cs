using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NekoSelectListIconMaker : ListIconMaker
{
    public override void SetUp()
    {
        createdGameObject.Clear ();
        NekoData.NekoID[] neko = NekoDataManager.instance.GetReleaseNeko();
        // One slot more than the cats, for the grid's coming-soon button; 6 cats in groups of 6
        // gives 2 dots.
        imageNum = (neko.Length / _drawNumGroup)+ 1;

        offsetX = (imageNum - 1) / 2.0f;

        SetUpArrowButton();
    }

}
