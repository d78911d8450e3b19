/*
 * Shows one digit of a number on a given object, using an Image or a SpriteRenderer with sprites
 * 0–9 from numberSprite. The caller calls once per digit object with place 1, 10, 100 and so on.
 * The sexagesimal variant first splits a second count into minutes or seconds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数字を桁ごとの画像で表示する
/// </summary>
public class NumberImage : MonoBehaviour
{
    /// <summary>
    /// 60進数表示のときの桁の種類
    /// </summary>
    public enum KIND
    {
        SECOND,     //秒
        MINUTE,     //分
    }

    //0～9の画像
    [SerializeField]
    private Sprite[] numberSprite;

    /// <summary>
    /// numのplace(1,10,100...)の位の数字をobjに表示する
    /// zeroFillがfalseなら上の桁の0は表示しない
    /// </summary>
    public void NumberImageUpdate(int num, int place, GameObject obj, bool zeroFill)
    {
        // Example: num 305, place 10 gives digit 0, and it is shown because 305 >= 10. With num 5
        // and place 10 the digit is hidden unless zeroFill is set. The ones place is always shown.
        int digit = (num / place) % 10;
        bool show = zeroFill || place == 1 || num >= place;
        SetDigit(obj, digit, show);
    }

    public void NumberImageUpdate(int num, int place, GameObject obj)
    {
        NumberImageUpdate(num, place, obj, false);
    }

    /// <summary>
    /// 秒数を分と秒に分けて、kindの桁のplaceの位を表示する
    /// </summary>
    public void NumberImageUpdateSexagesimalScale(int num, int place, GameObject obj, KIND kind, bool zeroFill)
    {
        // Example: num 125 gives 2 minutes and 5 seconds. For the tens of seconds the digit is 0,
        // hidden unless zeroFill.
        int value = kind == KIND.MINUTE ? num / 60 : num % 60;
        int digit = (value / place) % 10;
        bool show = zeroFill || place == 1 || value >= place;
        SetDigit(obj, digit, show);
    }

    void SetDigit(GameObject obj, int digit, bool show)
    {
        Image image = obj.GetComponent<Image>();
        if (image != null)
        {
            // The Image keeps its sprite and is only disabled, while the SpriteRenderer's sprite
            // is cleared when hidden.
            image.sprite = numberSprite[digit];
            image.enabled = show;
        }
        SpriteRenderer spriteRenderer = obj.GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            spriteRenderer.sprite = show ? numberSprite[digit] : null;
        }
    }
}
