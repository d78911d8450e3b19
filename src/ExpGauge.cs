/*
 * Shows a cat's progress within its current experience band by setting the fill amount of the UI
 * Image on the same object.
 */
using UnityEngine;

public class ExpGauge : MonoBehaviour {

    private NekoData neko;

    public ExpGauge()
    {

    }

    public void SetUp(NekoData nekoData)
    {
        neko = nekoData;
        // Gives the fraction of the way from GetNekoExpMax to GetNekoNextExpMax. For example, exp
        // 150 with bounds 100 and 200 gives (150-100)/(200-100) = 0.5.
        float length = (float)(neko.exp - neko.GetNekoExpMax()) / (float)(neko.GetNekoNextExpMax() - neko.GetNekoExpMax());
        UnityEngine.UI.Image gauge = gameObject.GetComponent<UnityEngine.UI.Image>();
        gauge.fillAmount = length;
    }

    /// <summary>
    /// Sets the fill directly, for callers that compute the fraction themselves.
    /// </summary>
    public void SetLength(float length)
    {
        UnityEngine.UI.Image gauge = gameObject.GetComponent<UnityEngine.UI.Image>();
        gauge.fillAmount = length;
    }
}
