/*
 * Runs the title screen's startup. It disables every Button in the scene, starts the asset bundle
 * download and a coroutine that waits for it, creates two user IDs, and shows the app version. The
 * coroutine fills the gauge from the download progress and loads the AudioManager and
 * SoundChangeManager prefabs from the music bundle. It then instantiates them, waits for
 * SoundChangeManager's instance, starts the main menu BGM and sets isStartUpReady, after which the
 * buttons are enabled and the loading object is hidden. ClearCache unloads bundles, cleans Unity's
 * cache and loads the Caution scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartScene : MonoBehaviour
{
	public Transform gauge;

	Button[] buttons;

	[SerializeField]
	private string strMusicAssetBundleName;

	[SerializeField]
	private GameObject LoadingObject;

	[SerializeField]
	private Text VersionText;

	bool isStartUpReady = false;

    void Start()
    {
		isStartUpReady = false;
		// The buttons are collected once here, so SetButtonInteractable has no effect on any
		// Button created later.
		buttons = FindObjectsOfType<Button>( );
		//念のため全てのボタンを押せないようにする
		SetButtonInteractable( false );
		StartCoroutine( CheckDownloading( ) );

		//UserIDを作成、IDファイルが存在してたらやらない

		GameManager.instance.CreateID(UserIDManager.IDNumber.ID1);
		GameManager.instance.CreateID(UserIDManager.IDNumber.ID2);

		//登録のバージョンを表示
		VersionText.text = GameManager.instance.ApplicationVersion;
	}

	// Update is called once per frame
	void Update()
    {
		// Once startup is ready, this re-enables every collected button on each frame.
		if( isStartUpReady)
		{
			SetButtonInteractable( true );
		}
    }

	private IEnumerator CheckDownloading()
	{
		AssetBundleDownloader downloader = FindObjectOfType<AssetBundleDownloader>();
		GameObject audioManager = null;
		GameObject soundChangeManager = null;
		downloader.DownloadAssetBundle();
		Image img = gauge.GetComponent<Image>();

		// The body sets isStartUpReady at its end, so this outer loop runs only once.
		while( isStartUpReady == false)
		{

			// Waits until the download is complete and no fade is in progress. Meanwhile the
			// prefabs are requested each frame, so they may be ready before this loop ends.
			while(downloader.isCompletedDownload == false || FadeManager.instance.isFading == true )
			{
				ProcessDownLoadedAssetBundleMusicManager( ref audioManager, ref soundChangeManager );

				//バックグラウンドダウンロードの進捗状態を表示したい
				img.fillAmount = downloader.getProgressLoading;
				//キャッシュ完了まで待つ
				yield return null;

			}

			while( audioManager == null || soundChangeManager == null )
			{
				ProcessDownLoadedAssetBundleMusicManager( ref audioManager, ref soundChangeManager );
				//バックグラウンドダウンロードの進捗状態を表示したい
				img.fillAmount = downloader.getProgressLoading;
				//キャッシュ完了まで待つ
				yield return null;
			}

			// The prefabs are instantiated only after both references are non-null. The loop below
			// then waits until SoundChangeManager.instance is set before the BGM is changed.
			Instantiate( audioManager );
			Instantiate( soundChangeManager );

			//インスタンスが生成されるまで待つ
			while( SoundChangeManager.instance == null)
			{
				//待つだけ
				img.fillAmount = downloader.getProgressLoading;
				yield return null;
			}

			SoundChangeManager.instance.ChangeBGM( SoundChangeManager.BGM_KIND.MAIN_MENU, true );
			//タイトルの音楽を流す
			isStartUpReady = true;
		}
		
		img.fillAmount = 1f;
		SetButtonInteractable( true );
		LoadingObject.SetActive( false );
	}

	public void SetButtonInteractable( bool setInteractable )
	{
		foreach( Button button in buttons )
		{
			button.interactable = setInteractable;
		}
	}
	public void PushCacheClearButton()
	{
		AudioManager.instance.PlaySE( "01_決定" );
		ClearCache();
	}

	private void ProcessDownLoadedAssetBundleMusicManager( ref GameObject aManager, ref GameObject scManager )
	{
		//audioとsoundManagerは同じオブジェクト内に入っているので、同時に処理する
		string error;
		// Returns null until the music bundle is available. Each asset is loaded only while its
		// reference is still null, so calling this every frame loads each one only once.
		DownloadedAssetBundle pAudioBundle = AssetBundleManager.instance.GetDownloadedAssetBundle( strMusicAssetBundleName, out error );
		if( pAudioBundle != null )
		{
			if( aManager == null )
			{
				aManager = (GameObject)AssetBundleManager.instance.LoadAsset( strMusicAssetBundleName, "AudioManager" );
			}
			if( scManager == null )
			{
				scManager = (GameObject)AssetBundleManager.instance.LoadAsset( strMusicAssetBundleName, "SoundChangeManager" );
			}
		}
	}

	public void PushStart()
	{
		GameManager.instance.LoadScene("Init", 0.3f);
	}

	/// <summary>
	/// Unloads unused assets and all bundles before cleaning the cache, then loads the Caution
	/// scene after a 0.6 delay.
	/// </summary>
	public void ClearCache()
	{
		Resources.UnloadUnusedAssets();
		AssetBundleManager.instance.UnloadAllAssetBundle();
		Caching.CleanCache();
		Debug.Log("キャッシュを消去しました");
		GameManager.instance.LoadScene("Caution", 0.6f);
	}
}
