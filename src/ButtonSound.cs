/*
 * Plays a sound effect whose name is picked from se by the enum's index, so their orders must
 * match.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{
    public enum SE_ID
    {
        DECIDE,
        CANCEL,
    }
    [SerializeField] private SE_ID id = default;
    private string[] se = { "01_決定", "02_キャンセル" };
    public void PlaySE()
    {
        AudioManager.instance.PlaySE(se[(int)id]);
    }
}
