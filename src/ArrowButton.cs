/*
 * Handles next and back arrow presses for the scrolling button list. When no scroll is running and
 * ListIconMaker allows the move, it refreshes buttons through ButtonMaker and starts ButtonScroll
 * shifting by one group's width.
 */
using UnityEngine;

public class ArrowButton : MonoBehaviour
{
    [SerializeField] protected ListIconMaker iconMaker;
    [SerializeField] protected ButtonScroll buttonScroll;
    [SerializeField] protected ButtonMaker buttonMaker;

    /// <summary>
    /// Presses are ignored mid-scroll because SetUpScrollPos takes the current position as its
    /// start, so a second press would begin from a partial offset.
    /// </summary>
    public virtual void PushNext()
    {
        //スクロールが終わるまでは入力させない。
        if (buttonScroll.isEasing) return;

        Vector2 between = new Vector2(0, 0);	//要素の間隔
        between.x = buttonMaker.betweenX;

        //条件通ったらスクロール
        if (iconMaker.CheckCanScrollNext())
        {
            buttonMaker.UpdateButtonCreate();
            Vector2 nextGroupPos = new Vector2();
            // A negative value moves the list left: with rowCount 3 and betweenX 200 the shift is
            // -600.
            nextGroupPos.x = -iconMaker.rowCount * between.x; //要素が動く距離
            buttonScroll.SetUpScrollPos(nextGroupPos);
        }
    }

    public virtual void PushBack()
    {
        //スクロールが終わるまでは入力させない。
        if (buttonScroll.isEasing) return;

        Vector2 between = new Vector2(0, 0);	//要素の間隔
        between.x = buttonMaker.betweenX;

        //条件通ったらスクロール
        if (iconMaker.CheckCanScrollBack())
        {
            buttonMaker.UpdateButtonCreate();
            Vector2 nextGroupPos = new Vector2();
            nextGroupPos.x = iconMaker.rowCount * between.x; //要素が動く距離
            buttonScroll.SetUpScrollPos(nextGroupPos);
        }
    }
}
