using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Draws the connect count in digit images and destroys itself once all of its children are gone.
/// </summary>
public class ConnectCountEffect : MonoBehaviour {
    private int num;
    [SerializeField]
    private GameObject[] connectNumber;

    public void SetUp(int connect)
    {
        num = connect;

        int tmp = 1;
        for (int i = 0; i < connectNumber.Length; i++)
        {
            connectNumber[i].GetComponent<NumberImage>().NumberImageUpdate(num, tmp, connectNumber[i], false);
            tmp *= 10;
        }
    }
    void Update()
    {
        if (this.transform.childCount == 0)
        {
            Destroy(this.gameObject);
        }
    }
}
