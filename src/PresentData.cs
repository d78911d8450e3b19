/*
 * Inspector-set description of one present. It holds who receives it (platform and user IDs), by
 * when (a start-up date condition and a limit date), what it gives (kind, item, cat, amount) and
 * why. It also has helpers that turn these into display strings. ItemPresenter reads the targeting
 * fields to decide delivery and stamps presentDate when stocking. PresentObjectMaker uses the
 * reason and date text for list rows, and PresentObject uses kind, itemID, nekoID and presentNum
 * to grant the reward.
 */
using UnityEngine;
using System;

public class PresentData : MonoBehaviour
{
    public enum PresentCondition    //報酬開始日
    {
        FIRST_APPLICATION_START_UP_TIME,        //アプリケーションの初回起動日
        LATEST_APPLICATION_START_UP_TIME,       //アプリケーションの最新起動日
        NO_LIMIT,                               //制限なし
    }
    public enum TARGETPLATFORM                      //プレゼントを配る対象のプラットフォーム
    {
        PLATFORM_ANDROID,
        PLATFORM_IPHONE,
        PLATFORM_ALL,
        NO_PLATFORM,        //設定されていない(設定忘れがないかチェックする)
    }

	/// <summary>
	/// The integer values index kindText here and spritePresent in PresentObjectMaker, so
	/// reordering members shifts both lookups.
	/// </summary>
	public enum Kind
    {
        FISH,           //おさかな
        NEKOCAN,        //ねこ缶
        HEART,          //ハート
        GATYA,          //ガチャチケット
        ITEM,           //アイテム
        NEKO,           //ネコのスキルレベル
        NOKIND,         //何もない
        KIND_MAX,
        /// <summary>
        /// NONE shares NOKIND's value, so both names pass the same checks.
        /// </summary>
        NONE = NOKIND,
	}
    /// <summary>
    /// Indexed by Kind; FISH to GATYA map to their names, and ITEM, NEKO and NOKIND take the other
    /// paths in GetPresentCategoryText.
    /// </summary>
    string[] kindText = { "おさかな", "ねこ缶", "ハート", "がちゃチケット", "「」", "「」" };

    /// <summary>
    /// プレゼントをあげる理由
    /// </summary>
    public enum Reason
    {
        REASON_LOGIN_BONUS,     //ログインボーナス
        REASON_MOVIE_PLAY,      //動画再生ボーナス
        REASON_FIRST_PLAY,      //初回ボーナス
        REASON_APOLOGY,         //運営からのお詫び
        REASON_DAILY_BONUS,     //日がわりミッション達成報酬
        REASON_MISSION,         //ミッション達成報酬
        REASON_ELSE             //その他
    }

    /// <summary>
    /// Indexed by Reason; REASON_ELSE sits at index 6, but GetPresentReasonText returns
    /// elseReasonText for it instead of this entry.
    /// </summary>
    string[] reasonString = { "ログインボーナス"
                            , "動画再生ボーナス"
                            , "初回ボーナス"
                            , "運営からのお詫び"
                            , "日がわりミッション達成報酬"
                            , "ミッション達成報酬",
                            string.Empty };       //設定してある
    
    [SerializeField]
    PresentCondition _condition = PresentCondition.NO_LIMIT;    //表示条件
    [SerializeField]
    TARGETPLATFORM _platform = TARGETPLATFORM.NO_PLATFORM;      //プレゼント対象プラットフォーム
    [SerializeField]
    string _presentName = string.Empty;     //プレゼント名
    /// <summary>
    /// Limit date parts, read only when condition is not NO_LIMIT. ItemPresenter rejects values
    /// that do not form a real date, such as month 2 with day 30.
    /// </summary>
    [SerializeField]
    int _limitYear;
    [SerializeField]
    int _limitMonth;
    [SerializeField]
    int _limitDay;
    [SerializeField]
    uint[] _presentUserIDList;      //プレゼント対象ユーザーID(リストにユーザーIDいれて、まとめて与えたりできる,リストが空なら全員対象)
    [SerializeField]
    Kind _kind = Kind.NOKIND;  //プレゼントの種類
    /// <summary>
    /// Read by the ITEM branches only: the name here, the image in PresentObjectMaker and the grant
    /// in PresentObject.
    /// </summary>
    [SerializeField]
    ItemDataManager.KIND _itemID = ItemDataManager.KIND.ITEMFISHUP; //プレゼントしたアイテムのID
    /// <summary>
    /// Read for NEKO presents; ID_ALL makes GetPresentCategoryText return an empty string.
    /// </summary>
    [SerializeField]
    NekoData.NekoID _nekoid = NekoData.NekoID.ID_ALL;       //対象のネコ
    [SerializeField]
    Reason _reason = Reason.REASON_ELSE;    //プレゼントをあげる理由
    [SerializeField]
    string _elseReasonText = string.Empty;  //その他の場合
    [SerializeField]
    int _presentNum;
    /// <summary>
    /// Not serialized; it keeps DateTime's default until ItemPresenter stamps it with the day the
    /// present is stocked.
    /// </summary>
    DateTime _presentDate;

    public int limitYear { get { return _limitYear; } }
    public int limitMonth { get { return _limitMonth; } }
    public int limitDay { get { return _limitDay; } }

    public PresentCondition condition { get { return _condition; } }
    public TARGETPLATFORM platform { get { return _platform; } }
    public string presentName { get { return _presentName; } }
    public uint[] presentUserIDList { get { return _presentUserIDList; } }

    /// <summary>
    /// Unlike the targeting fields above, these reward fields can be changed at runtime through
    /// their setters.
    /// </summary>
    public Kind kind { get { return _kind; } set { _kind = value; } }
    public ItemDataManager.KIND itemID { get { return _itemID; } set { _itemID = value; } }
    public NekoData.NekoID nekoID { get { return _nekoid; } set { _nekoid = value; } }
    public Reason reason { get { return _reason; } set { _reason = value; } }
    public string elseReasonText { get { return _elseReasonText; } set { _elseReasonText = value; } }
    public int presentNum { get { return _presentNum; } set { _presentNum = value; } }
    public DateTime presentDate { get { return _presentDate; } set { _presentDate = value; } }


    /// <summary>
    /// プレゼント名を抜き出す
    /// </summary>
    /// <returns></returns>
    public string GetPresentCategoryText()
    {
        // For the plain kinds the label is kindText at the kind's index plus the amount. For
        // example, HEART (2) with presentNum 3 gives kindText[2] followed by "×3".
        if(_kind == Kind.NEKO)
        {
            if(_nekoid != NekoData.NekoID.ID_ALL) { return GetNekoName(); }
            else { return string.Empty; }
        }
        else if(_kind == Kind.ITEM)
        {
            // A null item name yields an empty string instead of a label.
            if(GetItemName() != null) { return GetItemName() + "×" + presentNum; }
            else { return string.Empty; }
        }
        //何もないプレゼントは名前がない
        else if(_kind == Kind.NOKIND) { return string.Empty; }
        return kindText[(int)_kind] + "×" + presentNum;
    }
    /// <summary>
    /// アイテムの名前を抜き出す
    /// </summary>
    /// <returns></returns>
    public string GetItemName()
    {
        // The item ID is cast to an index into ItemDataManager's itemName array.
        return ItemDataManager.instance.itemName[(int)_itemID];
    }
    /// <summary>
    /// ネコの名前を抜き出す
    /// </summary>
    /// <returns>ネコの名前</returns>
    public string GetNekoName()
    {
        NekoData nekoData = NekoDataManager.instance.GetNekoData(_nekoid);
        return nekoData.name;
    }

    /// <summary>
    /// プレゼントを送る理由を抜き出す
    /// </summary>
    /// <returns></returns>
    public string GetPresentReasonText()
    {
        // Other reasons index reasonString; for example, REASON_APOLOGY (3) returns its fourth
        // entry.
        if(reason == Reason.REASON_ELSE) { return elseReasonText; }
        return reasonString[(int)_reason];
    }

    /// <summary>
    /// 受け取った日を抜き出す
    /// </summary>
    /// <returns>文字列としての日付</returns>
    public string GetPresentDateText()
    {
        // No zero padding: month 3, day 5 ends in "/3/5", and an unstamped present gives "1/1/1".
        return _presentDate.Year + "/" + _presentDate.Month + "/" + _presentDate.Day;
    }
}
