/*
 * Page version of the arrow handlers: the same guard and one-group shift, but using PageMaker
 * spacing and PageScroll, while ListIconMaker still decides whether a next or back move is
 * allowed.
 */
using UnityEngine;

public class ArrowButtonPage : MonoBehaviour
{
    [SerializeField] protected ListIconMaker iconMaker;
    [SerializeField] protected PageScroll pageScroll;
    [SerializeField] protected PageMaker pageMaker;

    /// <summary>
    /// Presses are ignored mid-scroll, since SetUpScrollPos would start from a partly moved
    /// position.
    /// </summary>
    public virtual void PushNext()
    {
        //スクロールが終わるまでは入力させない。
        if (pageScroll.isEasing) return;

        Vector2 between = new Vector2(0, 0);	//要素の間隔
        between.x = pageMaker.betweenX;

        //条件通ったらスクロール
        if (iconMaker.CheckCanScrollNext())
        {
            pageMaker.UpdatePageCreate();
            Vector2 nextGroupPos = new Vector2();
            // With rowCount 1 and betweenX 1080, next shifts by -1080 and back by +1080.
            nextGroupPos.x = -iconMaker.rowCount * between.x; //要素が動く距離
            pageScroll.SetUpScrollPos(nextGroupPos);
        }
    }

    public virtual void PushBack()
    {
        //スクロールが終わるまでは入力させない。
        if (pageScroll.isEasing) return;

        Vector2 between = new Vector2(0, 0);	//要素の間隔
        between.x = pageMaker.betweenX;

        //条件通ったらスクロール
        if (iconMaker.CheckCanScrollBack())
        {
            pageMaker.UpdatePageCreate();
            Vector2 nextGroupPos = new Vector2();
            nextGroupPos.x = iconMaker.rowCount * between.x; //要素が動く距離
            pageScroll.SetUpScrollPos(nextGroupPos);
        }
    }
}
