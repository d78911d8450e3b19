/*
 * Persistent singleton that, on Awake, collects the PresentData components on its object and
 * children so that ItemPresenter can read them; duplicates destroy themselves.
 */
using UnityEngine;

//毎回おなじことを書くのは面倒なので作ったプレゼント場所
public class PresentDataTable : MonoBehaviour
{
    private static PresentDataTable _instance = null;                           //唯一のインスタンス
    public static PresentDataTable instance { get { return _instance; } }       //クラスを他スクリプトのクラスから参照するため

    public PresentData[] presentDataTable { get; private set; }     //プレゼントのデータ格納部, Presentデータを取得する時はこちらを参照
    /// <summary>
    /// Reads the array assigned in Awake, so it is valid only on the first instance.
    /// </summary>
    public int presentCount { get { return presentDataTable.Length; } }     //プレゼントがいくつあるか

    private void Awake()
    {
        if(_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
            // GetComponentsInChildren includes this object and skips inactive children, so a
            // disabled entry is never delivered.
            presentDataTable = this.GetComponentsInChildren<PresentData>();
            Debug.Log("プレゼントが" + presentCount + "こあります");
        }
        else { Destroy(this.gameObject); }
    }
}
