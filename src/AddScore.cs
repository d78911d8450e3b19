/*
 * Shows a score gain as a row of digit images whose transparency is the remaining time divided by
 * intervalTime. SetUp sets the time to full and then draws the digits, so they first appear fully
 * opaque. UpdateAlpha reapplies that same ratio to every image.
 */
using UnityEngine;

public class AddScore : MonoBehaviour {

    [SerializeField]
    private float time;

    [SerializeField]
    private float intervalTime = 1.0f;

    [SerializeField]
    private GameObject[] addScoreNumber;

    public void SetUp(int addScore)
    {
        // Resets the fade timer to full and shows addScore.
        time = intervalTime;
        SetAddScoreNum(addScore);
    }

    private void SetAddScoreNum(int addScore)
    {
        ImageManager imageManager = GetComponent<ImageManager>();
        // n grows tenfold for each entry (1, 10, 100, ...) and is passed with addScore to that
        // entry's NumberImage. The last array entry gets no digit, only the alpha. For example,
        // with four entries, entries 0 to 2 get 1, 10 and 100, and entry 3 is only faded.
        int n = 1;
        for(int i = 0;i < addScoreNumber.Length;i ++)
        {
            if (i != addScoreNumber.Length - 1)
            {
                addScoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(addScore, n, addScoreNumber[i]);
                n *= 10;
            }
            imageManager.ChangeAlpha(addScoreNumber[i], time / intervalTime);
        }

    }
    private void UpdateAlpha()
    {
        ImageManager imageManager = GetComponent<ImageManager>();
        for (int i = 0; i < addScoreNumber.Length; i++)
        {
            imageManager.ChangeAlpha(addScoreNumber[i], time / intervalTime);
        }

    }
}
