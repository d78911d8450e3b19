/*
 * Sets one page dot per full group of how-to-play rows, centres the row, then updates the arrow
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlayListIconMaker : ListIconMaker
{
    public override void SetUp()
    {
        createdGameObject.Clear ();
        imageNum = FindObjectOfType<HowToPlayPageMaker>().rowCount / _drawNumGroup;

        offsetX = (imageNum - 1) / 2.0f;

        SetUpArrowButton();
    }
}
