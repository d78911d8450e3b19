/*
 * Provides button handlers for an update notice. One quits the app. The other restarts the caution
 * scene and the VersionCheck in the scene, then opens the Google Play store URL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UpdateInfo : MonoBehaviour
{
    [SerializeField] private CautionScene cautionMain;
    private VersionCheck versionCheck;

	[SerializeField] private string urlToGooglePlay = string.Empty;
	[SerializeField] private string urlToAppleStore = string.Empty;


    public void ApplicationQuit()
    {
        Application.Quit();
    }

	public void OpenStore()
	{
        cautionMain.Restart();
        versionCheck = FindObjectOfType<VersionCheck>();
        versionCheck.Restart();
		Application.OpenURL(urlToGooglePlay);
	}
}
