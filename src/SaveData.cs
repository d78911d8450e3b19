/*
 * Provides one persistent store over PlayerPrefs that keeps each value as encrypted Base64 text,
 * using the Rijndael component on the same object with a fixed key and IV. Set writes without
 * flushing and needs a later Save() call, while the Save overloads write and flush at once. Either
 * can also copy the value under the key plus "Backup". The Load methods read that copy only when
 * the main key is empty and backup is requested. When nothing is stored, the given default is
 * returned.
 */
using UnityEngine;


public class SaveData : MonoBehaviour {

    static private SaveData _instance = null;
    static public SaveData instance { get { return _instance; } }
    /// <summary>
    /// Must be on the same GameObject, because every Set, Save and Load goes through it.
    /// </summary>
    private Rijndael rijndael;

    /// <summary>
    /// Key and IV are passed to Rijndael as UTF-8 text. Earlier saves stay readable only while both
    /// stay the same.
    /// </summary>
    private string sKy = "YOUR_32_CHAR_ENCRYPTION_KEY_HERE";
    private string sIV = "YOUR_32_CHAR_ENCRYPTION_IV_HERE_";

    public const string BGM_BOLUME_KEY          = "BGMVolumeKey";               //BGM音量保存用キー
    public const string SE_BOLUME_KEY           = "SEVolumeKey";                //SE音量保存用キー

    public const string HIGH_SCORE_KEY          = "HighScoreKey";               //最高スコア保存用キー
    public const string HIGH_SCORE_NEKO_KEY     = "HighScoreNekoKey";           //最高所持ネコ数保存用キー

    public const string VEST_CONNECT_KEY        = "VestConnectKey";             //一番多くつなげた匹数保存用キー
    public const string VEST_COMBO_KEY          = "VestComboKey";               //一番多く繋げた匹数保存用キー
    public const string VEST_FISH_KEY           = "VestFishKey";                //一番多く稼いださかな保存用キー
    
    public const string PLAY_COUNT_KEY          = "PlayCountKey";               //プレイ回数保存用キー
    public const string LAST_LOGIN_DAY_KEY      = "LastLoginDayKey";            //最終ログイン日保存用キー

    public const string LEADER_NEKO_KEY         = "SelectLeaderNeko";           //リーダーネコ保存キー
    public const string FISH_NUM_KEY            = "FishNumKey";                 //魚保存キー
    public const string NEKOCAN_NUM_KEY         = "NekoCanNumKey";              //ネコかん保存キー
    public const string GATYATICKET_NUM_KEY     = "GachaTicketNumKey";          //ガチャチケット保存キー

	// Use this for initialization
	void Awake () {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        
        // Also runs on a duplicate that is being destroyed.
        this.rijndael = this.gameObject.GetComponent<Rijndael>();
    }

    //キーの削除
    public void DeleteKey(string key)
    {
        // Removes only the main key; a copy under key plus "Backup" remains.
        PlayerPrefs.DeleteKey( key );
    }

    public void Set(string key,int data,bool backup=false)
    {
        // The int is stored as its decimal text so LoadInt can parse it back.
        string encrypt = this.rijndael.Encrypt(this.sKy, this.sIV, "" + data);

        // Not written to disk until Save() is called, as CreateUserID does right after Set.
        PlayerPrefs.SetString(key,encrypt);

        if(backup) { PlayerPrefs.SetString(key+"Backup" ,encrypt);}
    }

    public void Set(string key,string data,bool backup=false)
    {
        string encrypt = this.rijndael.Encrypt(this.sKy, this.sIV, "" + data);

        PlayerPrefs.SetString(key,encrypt);

        if(backup) { PlayerPrefs.SetString(key+"Backup" ,encrypt);}
    }

    //暗号化して指定キーに保存
    public void Save()
    {
        PlayerPrefs.Save();
    }

    public void Save(string key,int data,bool backup=false)
    {
        string encrypt = this.rijndael.Encrypt(this.sKy,this.sIV,""+data);

        PlayerPrefs.SetString(key,encrypt);

        if(backup) { PlayerPrefs.SetString(key+"Backup" ,encrypt);}

        PlayerPrefs.Save();
    }

    public void Save(string key,string data,bool backup=false)
    {
        // The string is encrypted as is, with no conversion.
        string encrypt = this.rijndael.Encrypt(this.sKy,this.sIV,data);

        PlayerPrefs.SetString(key,encrypt);

        if(backup) { PlayerPrefs.SetString(key+"Backup" ,encrypt);}

        PlayerPrefs.Save();
    }

    //指定キーに保存された暗号化データを復号化してセットする
    public int LoadInt(string key, int data=0, bool backup=false)
    {
        string decrypt = string.Empty;

        string encrypt = PlayerPrefs.GetString(key,string.Empty);

        // The backup copy is read only when the main key holds nothing.
        if(encrypt == string.Empty && backup){encrypt = PlayerPrefs.GetString(key +"Backup",string.Empty);}

        // Decrypt removes the zero padding, giving back the text that was saved. For example, 42
        // comes back as "42".
        if(encrypt != string.Empty) { decrypt = this.rijndael.Decrypt(this.sKy,this.sIV,encrypt); }
        else                        { decrypt = ""+data; }

        // int.Parse throws if the decrypted text is not a number.
        return int.Parse(decrypt);
    }

    public string LoadString(string key, string data = "", bool backup = false)
    {
        string decrypt = string.Empty;

        string encrypt = PlayerPrefs.GetString(key, string.Empty);

        if (encrypt == string.Empty && backup) { encrypt = PlayerPrefs.GetString(key + "Backup", string.Empty); }

        if (encrypt != string.Empty) { decrypt = this.rijndael.Decrypt(this.sKy, this.sIV, encrypt); }
        else { decrypt = data; }

        return decrypt;
    }

    private void EncryptLogPrint(string key,string data,string encrypt)
    {
        string log = string.Empty;
        log += "キー　 = " + key + "\n";
        log += "データ = " + data + "\n";
        log += "暗号化 = " + encrypt + "\n";
        Debug.Log(log);
    }

    private void DecryptLogPrint(string key,string data,string decrypt)
    {
        string log = string.Empty;
        log += "キー　 = " + key + "\n";
        log += "復号化 = " + data + "\n";
        log += "データ = " + decrypt + "\n";
        Debug.Log(log);
    }
}
