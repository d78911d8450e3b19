/*
 * Displays a connect count as digit images, with each element of connectNumber showing one decimal
 * place. The object destroys itself once it has no child transforms left.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class ConnectCountEffect : MonoBehaviour {
    private int num;
    [SerializeField]
    private GameObject[] connectNumber;

    public void SetUp(int connect)
    {
        num = connect;

        int place = 1;
        for (int i = 0; i < connectNumber.Length; i++)
        {
            connectNumber[i].GetComponent<NumberImage>().NumberImageUpdate(num, place, connectNumber[i], false);
            place *= 10;
        }
    }
    /// <summary>
    /// Checked every frame, so destruction waits until the last child has gone.
    /// </summary>
    void Update()
    {
        if (this.transform.childCount == 0)
        {
            Destroy(this.gameObject);
        }
    }
}
