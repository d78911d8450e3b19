/*
 * Button handlers on a present row that ask the scene's PresentMenuBoard to open the all-get or
 * the single-get confirmation panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetPresentButton: MonoBehaviour
{
    public void AllGetButton()
    {
        FindObjectOfType<PresentMenuBoard>().CreateAllGetBoard();
    }
    public void PushGetButton()
    {
        FindObjectOfType<PresentMenuBoard>().CreateOneGetBoard(SetPresentObject());
    }

    /// <summary>
    /// 対象になるものが含まれたクラスを返す
    /// </summary>
    /// <returns></returns>
    public PresentObject SetPresentObject()
    {
        // Searches this object and then its parents, so the button must sit under the row that
        // holds PresentObject.
        return GetComponentInParent<PresentObject>();
    }
}
