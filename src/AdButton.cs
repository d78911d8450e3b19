/*
 * Drives ad display through the shared ad manager instance. The banner in slot 0 is shown
 * automatically on the first frame, and the public methods hide it or queue an interstitial check.
 */
using UnityEngine;
using System.Collections;

public class AdButton : MonoBehaviour {

    bool bannerOpened = false;

	void Update ()
    {
        // Opens the banner on the first frame only. bannerOpened stops later frames from calling it
        // again.
        if (!bannerOpened)
        {
            OpenBanner();
            bannerOpened = true;
        }
	}

    public void OpenBanner()
    {
        AdfurikunManager.instance.ShowBannerAd(0);
    }

    public void CloseBanner()
    {
        AdfurikunManager.instance.HideBannerAd(0);
    }

    public void OpenInters()
    {
        AdfurikunManager.instance.canShowInters = true;
        // Waits the manager's durationCheckInters seconds, read when the coroutine starts, before
        // the manager's check runs.
        StartCoroutine("CheckOpenInters");
    }

    public void CloseAd()
    {
        
    }

    IEnumerator CheckOpenInters()
    {
        yield return new WaitForSeconds(AdfurikunManager.instance.durationCheckInters);
        AdfurikunManager.instance.CheckOpenInters();
    }
}
