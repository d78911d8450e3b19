/*
 * Base class for a menu screen's button handler, driven by its manager. ModeUpdate runs the START,
 * NORMAL or DESTROY step for the current mode. PushButton1 to PushButton7 are hooks for
 * subclasses, and by default only PushButton6 does anything: it starts the interstitial ad check.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainButton : MonoBehaviour
{
    public enum MODE
    {
        START,
        NORMAL,
        DESTROY,
    }

    public MODE mode;

    public GameObject mainManager;
    public GameObject menuButtonManager;
    public virtual void Init()
    {

    }

    // Update is called once per frame
    public void ModeUpdate()
    {
        switch (mode)
        {
            case MODE.START:
                StartUpdate();
                break;
            case MODE.NORMAL:
                NormalUpdate();
                break;
            case MODE.DESTROY:
                DestroyUpdate();
                break;
        }
    }

    public virtual void StartUpdate()
    { }

    public virtual void NormalUpdate()
    {

    }

    public virtual void DestroyUpdate()
    {

    }

    public virtual void ChangeMode(MODE next)
    {
        mode = next;
    }

    public virtual void PushButton1()
    {

    }

    public virtual void PushButton2()
    {

    }

    public virtual void PushButton3()
    {



    }


    public virtual void PushButton4() { }

    public virtual void PushButton5() { }
    public virtual void PushButton6() { OpenAd();}
    public virtual void PushButton7() { }
    // 広告
    private IEnumerator CheckOpenInters()
    {
        yield return new WaitForSeconds(AdfurikunManager.instance.durationCheckInters);
        AdfurikunManager.instance.CheckOpenInters();
    }

    /// <summary>
    /// Marks interstitials as allowed, then the coroutine waits durationCheckInters seconds before
    /// asking AdfurikunManager to check and open one. The coroutine is started by its name string,
    /// so renaming CheckOpenInters stops it from starting.
    /// </summary>
    public void OpenAd()
    {
        AdfurikunManager.instance.canShowInters = true;
        StartCoroutine("CheckOpenInters");
    }
}
