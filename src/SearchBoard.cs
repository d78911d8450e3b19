/*
 * Fills the result panel with a cat's image, name, level text and skill memo, and keeps the cat
 * for NekoAnim. NekoAnim replays the tap animation, plays the cat's sound, and shows the NEW image
 * at level 1 or the skill-up image above 1. EnableResult swaps the search panel for the cat
 * animation, and BackButtonActive reveals the back button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SearchBoard : MonoBehaviour {

    [SerializeField]
    GameObject searchBoard;
    
    [SerializeField]
    Image selectNekoImage;
    [SerializeField]
    GameObject result;
    [SerializeField]
    GameObject newImage;
    [SerializeField]
    GameObject skillUpImage;
    [SerializeField]
    Text selectNekoName;
    [SerializeField]
    Text selectNekoSkillLv;
    [SerializeField]
    Text selectNekoSkillMemo;
    [SerializeField]
    GameObject backButton;
    [SerializeField]
    GameObject nekoAnim;

    NekoData neko;
    string wSoundFile=string.Empty;

    public void SetSearchBoard(NekoData neko) {
        this.neko = neko;
        selectNekoImage.GetComponent<Image>().sprite = neko.GetNekoImage();
        selectNekoImage.GetComponent<Animator>().Play("MainNekoBallTap", 0, 0);
        wSoundFile = neko.wSoundFile;

        selectNekoName.text = neko.nekoName;
        newImage.SetActive(false);

        // Level 2 of a limit of 5 shows as "Lv.2/5".
        selectNekoSkillLv.text = "Lv."+ neko.skill.level+"/"+ neko.skill.limitLevel;
        selectNekoSkillMemo.text = neko.skillMemo;
    }

    public void NekoAnim() {
        selectNekoImage.GetComponent<Animator>().Play("MainNekoBallTap", 0, 0);
        AudioManager.instance.PlaySE(wSoundFile);
        // Needs SetSearchBoard to have run first; at level 0 or below neither image is shown.
        if (neko.skill.level==1) {
            newImage.SetActive(true);
        }else if(neko.skill.level>1){
            skillUpImage.SetActive(true);
        }
    }
    
    public void EnableResult() {
        searchBoard.SetActive(false);
        nekoAnim.SetActive(true);
    }

    public void BackButtonActive() {
        backButton.SetActive(true);
    }

}
