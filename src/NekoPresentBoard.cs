/*
 * Fills a board with a present's category text and a sprite chosen by the present's kind, and
 * destroys the board when PushBack is called.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メイン画面のネコからもらったプレゼントを見せるボード
/// </summary>
public class NekoPresentBoard : MonoBehaviour
{
    [SerializeField]
    private Text presentText;

    [SerializeField]
    private Image presentImage;

    //プレゼントの種類ごとの画像(PresentData.Kindの順)
    [SerializeField]
    private Sprite[] kindSprite;

    public void SetUp(PresentData presentData)
    {
        presentText.text = presentData.GetPresentCategoryText();
        // The kind's enum value is used as the index, so kindSprite needs one sprite per kind in
        // enum order.
        presentImage.sprite = kindSprite[(int)presentData.kind];
    }

    public void PushBack()
    {
        Destroy(this.gameObject);
    }
}
