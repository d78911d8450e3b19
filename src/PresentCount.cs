/*
 * Label that rewrites its Text every frame with "×" and PresentStock's present count.
 */
using UnityEngine;
using UnityEngine.UI;

public class PresentCount : MonoBehaviour
{
    private void Update()
    {
        this.gameObject.GetComponent<Text>().text = "×" + PresentStock.instance.hasPresentNum;
    }
}
