/*
 * Counts the inherited icon list as buttonMaker.num / _drawNumGroup icons and centres them with
 * offsetX before setting up the arrows.
 */
using UnityEngine;

public class GatyaListIconMaker : ListIconMaker {

    [SerializeField] GatyaButtonMaker buttonMaker;

    public override void SetUp()
    {
        createdGameObject.Clear();
        imageNum = buttonMaker.num / _drawNumGroup;
        offsetX = (imageNum - 1) / 2f;
        SetUpArrowButton();
    }
}
