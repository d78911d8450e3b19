/*
 * Controls the gacha result scene. Awake picks the cat to show: the first cat while the tutorial
 * is unfinished, otherwise GatyaManager.getNeko from the last Product call. It sets that cat's
 * silhouette image and sound. Animation and button hooks then call in turn: the skip methods open
 * the search board, SearchNekoNewAnimEnd shows the result board, and ResultBoardAnimEnd reveals
 * the sparkle and back button.
 */
using UnityEngine;
using UnityEngine.UI;

//ガチャ結果画面のボードの制御
public class GatyaOpenManager : MonoBehaviour {

    [SerializeField]
    GameObject search;
    [SerializeField]
    GameObject Board;

    [SerializeField]
    Image searchNeko;
    string wSoundFile;
    [SerializeField]
    GameObject resultBoard;
    [SerializeField]
    GameObject BackButton;
    [SerializeField]
    GameObject kirakira;

    void Awake() {
       NekoData neko;
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END){
            neko = NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO1);
            searchNeko.sprite = neko.GetNekoNoneImage();
            wSoundFile = neko.wSoundFile;
        }
        else{
            neko = GatyaManager.instance.getNeko;
            searchNeko.sprite = neko.GetNekoNoneImage();
            wSoundFile = neko.wSoundFile;
        }
    }

    //スキップボタン
    public void SkipButton() {
        AudioManager.instance.StopBGM(AudioManager.instance.playingBGM);
        AudioManager.instance.PlaySE("21_ガチャ結果ジングル");
        // The board's parent is activated before the board is filled.
        Board.transform.parent.gameObject.SetActive(true);
        Board.GetComponent<SearchBoard>().SetSearchBoard(GatyaManager.instance.getNeko);
    }

    //ねこ紹介ボードアニメ終了時
    public void SearchNekoNewAnimEnd() {
        resultBoard.SetActive(true);
    }

    public void SkipButtonTutorial() {
        AudioManager.instance.StopBGM(AudioManager.instance.playingBGM);
        AudioManager.instance.PlaySE("21_ガチャ結果ジングル");
        Board.transform.parent.gameObject.SetActive(true);
        Board.GetComponent<SearchBoard>().SetSearchBoard(NekoDataManager.instance.GetNekoData(NekoData.NekoID.ID_NEKO1));
        // The tutorial path grants the first cat here; on the normal path the cat was already
        // levelled up in Product.
        NekoDataManager.instance.GetNeko(NekoData.NekoID.ID_NEKO1, 1);

    }

    //ガチャ画面へ戻る
    public void BackMainButton() {
        AudioManager.instance.AllSEStop();
        GameManager.instance.LoadScene("Gatya", 0.3f);
    }

    public void PlayNekoSound() {
        AudioManager.instance.PlaySE(wSoundFile);
    }

    public void ResultBoardAnimEnd() {
        kirakira.SetActive(true);
        BackButton.SetActive(true);

    }
}
