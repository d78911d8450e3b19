/*
 * Provides one persistent counter of stamina points that recover one at a time. Count and next
 * recovery time are kept in PlayerPrefs. While the count is below the maximum of 5, each frame
 * checks whether the recovery time has passed, adds a point and moves that time forward by
 * recoverSpan minutes. Spending a point from full starts the timer from now, and each change
 * refreshes the StaminaGauge in the current scene.
 */
using UnityEngine;
using System;

public class StaminaManager : MonoBehaviour
{
    static private StaminaManager _instance = null;
    static public StaminaManager instance { get { return _instance; } }

    public int staminaCount { get; private set; }

    private const string STAMINA_KEY = "StaminaKey";
    public const int MAX_STAMINA_COUNT = 5 ;

    /// <summary>
    /// Minutes between recoveries, added in SetRecoverTime.
    /// </summary>
    [SerializeField] private float _recoverSpan = 10f;
    public float recoverSpan { get { return _recoverSpan; } }

    private const string RECOVER_TIME_KEY = "RecoverTimeKey";
    public DateTime recoverTime { get; private set; }

    private StaminaGauge gauge;

    void Awake()
    {
        //インスタンスがなければ
        if( _instance == null )
        {
            _instance = this ;
            DontDestroyOnLoad( gameObject );

            //初期化処理 
            {
                // With no saved value the player starts full at 5.
                staminaCount = PlayerPrefs.GetInt( STAMINA_KEY , MAX_STAMINA_COUNT );
                string text = PlayerPrefs.GetString( RECOVER_TIME_KEY , string.Empty );
                // Written with DateTime.ToString and read with DateTime.Parse, both using the
                // current culture.
                if( !string.IsNullOrEmpty( text ) ) { recoverTime = DateTime.Parse( text ); }

                gauge = FindObjectOfType<StaminaGauge>();
            }
        }
        else
        {
            Destroy( gameObject );
        }
	}

    void Update()
    {
        RecoverStamina();
    }

    private void RecoverStamina()
    {
        if (staminaCount < StaminaManager.MAX_STAMINA_COUNT)
        {
            TimeSpan t = recoverTime - DateTime.Now;
            // At most one point per frame. If the time is far past, SetRecoverTime keeps it in the
            // past and later frames add more. For example, 35 minutes late with a span of 10
            // recovers 3 points over 3 frames, or fewer if full first.
            int recoverCount = t.TotalSeconds < 0 ? 1 : 0 ;

            if( recoverCount > 0 )
            {
                AddStamina( recoverCount );
                SetRecoverTime();
            }
        }
    }

    public void AddStamina(int addCount)
    {
        staminaCount += addCount;
        // Never below zero; counts above 5 are allowed, for example from presents.
        if (staminaCount < 0)
        {
            staminaCount = 0;
        }

        PlayerPrefs.SetInt( STAMINA_KEY , staminaCount );
        PlayerPrefs.Save();

        // Dropping to 4 through a negative change means leaving full, so the next recovery is set
        // to now plus recoverSpan.
        if (staminaCount == StaminaManager.MAX_STAMINA_COUNT - 1 && addCount < 0 )
        {
            recoverTime = System.DateTime.Now;
            SetRecoverTime();
        }

        //ゲージがあったら
        if( gauge != null ) { gauge.CheckStamina(); }
    }

    /// <summary>
    /// Finds the new scene's gauge after a scene loads; it is null if the scene has none.
    /// </summary>
    private void OnLevelWasLoaded()
    {
        gauge = FindObjectOfType<StaminaGauge>();
    }

    private void SetRecoverTime()
    {
        // Adds to the previous due time rather than to now, which keeps recoveries on a fixed
        // rhythm.
        recoverTime = recoverTime.AddMinutes( recoverSpan );
        PlayerPrefs.SetString( RECOVER_TIME_KEY , recoverTime.ToString() );
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The count is also saved when the app is paused or quits.
    /// </summary>
    void OnApplicationPause( bool pauseStatus )
    {
        if( pauseStatus ) { Save(); }
    }

    void OnApplicationQuit()
    {
        Save();
    }

    private void Save()
    {
        PlayerPrefs.SetInt( STAMINA_KEY , staminaCount );
        PlayerPrefs.Save();
    }
}
