/*
 * Persistent singleton that hands out the presents placed under PresentDataTable. It waits frame
 * by frame until the tutorial has ended and the currency manager is ready. Then it runs each
 * PresentData through the eligibility checks: kind, save flag, platform, user ID and deadline.
 * Each present that passes is stamped with today's date, added to PresentStock and flagged as
 * received in save data. Afterwards the table and the presenter both destroy themselves, so the
 * pass runs once per launch. A second presenter, or a first one with no table in the scene,
 * destroys itself in Start.
 */
using System;
using UnityEngine;

public class ItemPresenter : MonoBehaviour
{
    /// <summary>
    /// Assigned only in the first instance's Start; it stays null in a duplicate, which keeps
    /// Update from doing anything.
    /// </summary>
    private PresentDataTable presentDataTable;      //プレゼントを持っている場所

    static ItemPresenter instance = null;
    public static ItemPresenter Instance { get { return instance; } }

    // Use this for initialization
    void Start ()
    {
        // The first instance survives scene loads; any later one is destroyed so that presents are
        // not delivered twice.
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
            presentDataTable = FindObjectOfType<PresentDataTable>();
            // With no table there is nothing to deliver, so the presenter removes itself at once.
            if(presentDataTable == null) { Debug.Log("プレゼントはありません"); Destroy(this.gameObject); }
        }
        else { Destroy(this.gameObject); }
	}

    //チュートリアル終了以降
	void Update ()
    {
	    //消える前のフレーム(テーブルがない、二つ目のとき)は何もしない
	    if(presentDataTable == null) { return; }
	    // Until the tutorial ends this check fails every frame and nothing happens, so delivery is
	    // postponed rather than skipped.
	    if(GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            // Returning here retries on the next frame, so delivery waits until the currency
            // manager exists.
            if (!IsOKToPresent()) { Debug.Log("プレゼントの準備ができてません"); return; }
            if(presentDataTable.presentCount > 0)
            {
                foreach(PresentData dat in presentDataTable.presentDataTable) { Present(dat); }        //プレゼントを個別に処理する
            }
            // Runs even when no present qualified, so the table and presenter exist only for this
            // single pass.
            Destroy(presentDataTable.gameObject);
            Destroy(this.gameObject);
        }
	}

    /// <summary>
    /// プレゼントを受け取る準備ができているか
    /// </summary>
    /// <returns>できている : true, できてない : false</returns>
    bool IsOKToPresent()
    {
        if(PurchasableCurrencyManager.instance == null) { return false; }
        // A negative currency count is treated like a missing manager: not ready yet.
        if(PurchasableCurrencyManager.instance.currencyCount < 0) { return false; }
        return true;
    }

    /// <summary>
    /// Presentを配る
    /// </summary>
    /// <param name="presentData">プレゼントの場所</param>
    void Present(PresentData presentData)
    {
        // A rejected present is skipped and is not flagged in save data, so it is checked again on
        // the next launch.
        if(!IsResceivable(presentData)) { return; }        //プレゼントを受け取れない

        // Nothing is granted here; the reward is applied later in PresentObject.ReflectPresent,
        // when the player takes it from the list.
        switch (presentData.kind)
        {
            case PresentData.Kind.NEKOCAN:
                Debug.Log("ねこ缶を" + presentData.presentNum + "こプレゼントします");
                break;
        }
        //プレゼント箱におく
        presentData.presentDate = DateTime.Today;
        // The date is set before stocking so that the list row can show it through
        // GetPresentDateText.
        PresentStock.instance.AddPresent(presentData);

        //セーブ
        SaveData.instance.Save(presentData.presentName, 1, false);
        // The name was just saved as 1, and IsPresentReceived treats any stored value except the
        // -1 default as taken, so later launches skip this present; the parameterless Save
        // follows.
        SaveData.instance.Save();
    }

    /// <summary>
    /// プレゼントを受け取ることができるか
    /// </summary>
    /// <param name="presentData">プレゼントの本体</param>
    /// <returns></returns>
    bool IsResceivable(PresentData presentData)
    {
        // The checks stop at the first failure, so a NOKIND or already-received present never
        // reaches the platform, ID or deadline logs.
        if(presentData.kind == PresentData.Kind.NOKIND) { return false; }
        if(IsPresentReceived(presentData)) { return false; }
        if (!IsPlatformMatch(presentData)) { return false; }        //プラットフォームの対象外
        if (!IsUserIDMatch(presentData)) { return false; }          //ユーザーIDが対象
        if(!IsInTimeForPresent(presentData)) { return false; }          //期限内か
        return true;
        
    }

    /// <summary>
    /// プレゼントを受け取ったかどうか
    /// </summary>
    /// <param name="presentData">プレゼントのデータ</param>
    /// <returns>受け取っていたらtrue</returns>
    bool IsPresentReceived(PresentData presentData)
    {
        // -1 is the fallback for a missing key, so any stored value, including 0, counts as
        // received.
        if(SaveData.instance.LoadInt(presentData.presentName, -1, false) != -1)
        {
            Debug.Log("すでに" + presentData.presentName + "は受け取っています");
            return true;
        }
        return false;
    }

    /// <summary>
    /// プレゼントのあて先が正しいかどうか
    /// </summary>
    /// <param name="presentData">プレゼントのデータ</param>
    /// <returns>あて先が一致したら有効</returns>
    bool IsUserIDMatch(PresentData presentData)
    {
        // An empty list targets every player; otherwise userID must equal one listed ID. For
        // example, with the list {5, 9} and userID 9, the second pass returns true.
        if(presentData.presentUserIDList.Length == 0) { return true; }
        foreach(uint id in presentData.presentUserIDList)
        {
            Debug.Log("このプレゼントは、ID : " + id + "のユーザーが対象です");
            if(GameManager.instance.userID == id) { Debug.Log("IDが一致しました"); return true; }
        }
        Debug.Log("IDが一致しませんでした");
        return false;
    }

    /// <summary>
    /// プレゼントの期限内かどうか
    /// </summary>
    /// <param name="presentData">プレゼントのデータ</param>
    /// <returns>期限内なら有効</returns>
    bool IsInTimeForPresent(PresentData presentData)
    {
        DateTime thisTime = new DateTime();
        // Picks which start-up date is compared with the limit; NO_LIMIT returns before any limit
        // field is read.
        switch (presentData.condition)
        {
            case PresentData.PresentCondition.FIRST_APPLICATION_START_UP_TIME:      //ゲーム初回起動日
                thisTime = GameManager.instance.firstStartUpDate;
                Debug.Log("初回起動日は" + thisTime.Year + "年" + thisTime.Month + "月" + thisTime.Day + "日です");
                break;
            case PresentData.PresentCondition.LATEST_APPLICATION_START_UP_TIME:
                thisTime = GameManager.instance.latestStartUpDate;
                Debug.Log("今回の起動日は" + thisTime.Year + "年" + thisTime.Month + "月" + thisTime.Day + "日です");
                break;
            case PresentData.PresentCondition.NO_LIMIT:       //制限なし
                return true;
        }
        Debug.Log("期限日は" + presentData.limitYear + "年" + presentData.limitMonth + "月" + presentData.limitDay + "日です");
        // Any limit part of zero or less, or past the month's end, rejects the gift instead of
        // building an invalid date.
        if(presentData.limitYear <= 0 || presentData.limitMonth <= 0 || presentData.limitDay <= 0
            || presentData.limitMonth > 12 || presentData.limitDay > DateTime.DaysInMonth(presentData.limitYear, presentData.limitMonth))
        {
            Debug.Log("データが正しくありません");
            return false;
        }
        // The limit is built at midnight of that day, after the range check above has ruled out
        // parts that would throw.
        DateTime limitTime = new DateTime(presentData.limitYear, presentData.limitMonth, presentData.limitDay);
        Debug.Log(limitTime);
        //比較
        if (Utility.CompareDate(thisTime, limitTime)) { Debug.Log("期限内です"); return true; }
        Debug.Log("期限が過ぎています");
        return false;
    }

    /// <summary>
    /// Matches the present's target against Application.platform. In the editor or on any other
    /// runtime, only PLATFORM_ALL passes, and NO_PLATFORM fails everywhere.
    /// </summary>
    bool IsPlatformMatch(PresentData presentData)
    {
        // Starts false, so NO_PLATFORM, or any value outside the cases, rejects the present.
        bool isMatch = false;
        string sysText = string.Empty;
        switch (presentData.platform)
        {
            case PresentData.TARGETPLATFORM.PLATFORM_ANDROID:
                isMatch = Application.platform == RuntimePlatform.Android;
                sysText = "このプレゼントはAndroidユーザー対象です : ";
                sysText += isMatch ? "対象プラットフォームです" : "このプラットフォームは対象外です";
                break;
            case PresentData.TARGETPLATFORM.PLATFORM_IPHONE:
                isMatch = Application.platform == RuntimePlatform.IPhonePlayer;
                sysText = "このプレゼントはiPhoneユーザー対象です : ";
                sysText += isMatch ? "対象プラットフォームです" : "このプラットフォームは対象外です";
                break;
            case PresentData.TARGETPLATFORM.PLATFORM_ALL:
                isMatch = true;
                sysText = "このプレゼントは全てのプラットフォーム対象です";
                break;
            case PresentData.TARGETPLATFORM.NO_PLATFORM:
                sysText = "対象のプラットフォームを設定してください";
                break;
        }
        Debug.Log(sysText);
        return isMatch;
    }
}
