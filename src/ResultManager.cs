/*
 * Plays the results screen after a puzzle round and records the outcome. Awake works out the final
 * values once: the score with an optional 10% item bonus, the fish count with an optional random
 * multiplier, the max combo and the leader's experience gain. It also credits and saves the fish,
 * checks for a mission clear and updates personal bests. Update then animates one value per mode,
 * counting up by one each frame, and a tap jumps to the final value. Each finished phase calls
 * NextStep, which moves through the phases: score, item bonus, combo, fish, experience, then a
 * pause. After that come the mission and high-score boards where they apply, and finally the
 * waiting state with the back button and an ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ResultManager : MonoBehaviour
{
    /// <summary>
    /// The current phase. Update dispatches on it, and apart from Awake, only NextStep changes it.
    /// </summary>
    private Mode mode;

    private int resultScore;
    /// <summary>
    /// The current* fields start at 0 and go up by one each frame until they reach their matching
    /// target.
    /// </summary>
    private int currentResultScore;
    private int comboNum;
    private int currentComboNum;
    private int itemBonus;
    private int currentItemBonus;
    private int fishNum;
    private int currentFishNum;
    /// <summary>
    /// The leader's experience after this round's gain. This is the target the gauge counts up to.
    /// </summary>
    private int nekoExpNum;

    [SerializeField]
    private GameObject[] resultScoreNumber;
    [SerializeField]
    private Text item;
    [SerializeField]
    private Text comboMax;
    [SerializeField]
    private GameObject[] fish;
    [SerializeField]
    private Image nekoImage;
    [SerializeField]
    private GameObject backButton;
    [SerializeField]
    private ExpGauge expGuage;

    private enum Mode
    {
        SCORE,
        ITEMBONUS,
        COMBO,
        FISH,
        NEKO,
        NEKOWAIT,
        MISSION,
        VESTSCORE,
        WAIT
    };

    private NekoData neko;
    [SerializeField]
    private Text nekoLv;
    [SerializeField]
    private Transform nekoResultBoard;

    private Dictionary<NekoData.NekoID, int> removableBallNum = new Dictionary<NekoData.NekoID, int>();

    //ミッション達成報告
    [SerializeField]
    private GameObject missionBoard;
    [SerializeField]
    private MissionResultBoard missionResultBoard;

    //SNSボーナスアイコン
    [SerializeField]
    private GameObject SNSBonusImage;

    //ハイスコア報告
    [SerializeField]
    private GameObject highScoreBoard;
    private bool hiScore;
    [SerializeField]
    private GameObject[] highScoreNumber;
    [SerializeField]
    private GameObject starKirakira;

    private void Awake()
    {
        mode = Mode.SCORE;
        resultScore = ScoreManager.instance.score;
        //アイテムでスコア上昇
        if (ItemDataManager.instance.use[ItemDataManager.KIND.ITEMSCOREUP] == true)
        {
            ItemDataManager.instance.use[ItemDataManager.KIND.ITEMSCOREUP] = false;
            //スコアに１０％を足す(切り捨て)
            itemBonus = (int)(resultScore * 0.1f);
            resultScore += itemBonus;
        }

        fishNum = ScoreManager.instance.fish;
        //さかな
        if (ItemDataManager.instance.use[ItemDataManager.KIND.ITEMFISHUP] == true)
        {
            ItemDataManager.instance.use[ItemDataManager.KIND.ITEMFISHUP] = false;

            // The extra fish are fishNum times the value from FishUpRandom, truncated toward zero
            // and added on top.
            int num = (int) (fishNum * (ItemDataManager.instance.FishUpRandom()));

            fishNum += num;
        }
        // The fish are credited and saved here, before any animation runs, so leaving the screen
        // early does not lose them.
        PlayerDataManager.instance.GetFish(fishNum);
        PlayerDataManager.instance.SaveFish();

        comboNum = ComboManager.instance.GetComboMax();

        foreach (var neko in BallManager.instance.removableBallNum.Keys)
        {
            removableBallNum.Add(neko, BallManager.instance.removableBallNum[neko]);
        }
        removableBallNum = BallManager.instance.removableBallNum;

        SetNeko();

        if (MissionOrderManager.instance.order)
        {
            MissionOrderManager.instance.CheckClear();
        }
        // This has to run in Awake, so that hiScore is known before NextStep reaches NEKOWAIT and
        // picks the next board.
        UpdatePlayInfo();
    }

    private void Update()
    {
        switch (mode)
        {
            case Mode.SCORE:
                ResultScoreNumUpdate();
                break;
            case Mode.ITEMBONUS:
                ItemBousNumUpdate();
                break;
            case Mode.COMBO:
                ComboNumUpdate();
                break;
            case Mode.FISH:
                FishNumUpdate();
                break;
            case Mode.NEKO:
                NekoExpNumUpdate();
                break;
            case Mode.NEKOWAIT:
                // wait is set to 2 when the fish phase ends and is only reduced here. So the pause
                // lasts about two seconds after the experience gauge finishes.
                if(wait <= 0)
                {
                    NextStep();
                } else
                {
                    wait -= Time.deltaTime;
                }
                break;
            case Mode.MISSION:
                ResultMissionUpdate();
                break;
            // In the final state the bonus icon is checked again every frame, so it follows
            // changes to isTweet.
            case Mode.WAIT:
                CheckGetSNSBonus();
                break;
        }

    }

    private void ResultScoreNumUpdate()
    {
        //スコア表示アニメーションの数字の更新
        int digit = 1;

        // Element i is given place value 10^i, so element 0 is the ones digit, element 1 the tens,
        // and so on.
        for (int i = 0; i < resultScoreNumber.Length; i++)
        {
            resultScoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(currentResultScore, digit, resultScoreNumber[i]);
            digit *= 10;
        }

        // Without a tap, a score of 600 takes 600 frames. The digits are drawn a second time after
        // the clamp, because the first pass used the value before it was clamped.
        if (currentResultScore >= resultScore || Input.GetMouseButtonDown(0))
        {
            currentResultScore = resultScore;

            digit = 1;
            for (int i = 0; i < resultScoreNumber.Length; i++)
            {
                resultScoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(currentResultScore, digit, resultScoreNumber[i]);
                digit *= 10;
            }

            NextStep();
        }
        else
        {
            currentResultScore++;
        }
    }

    private void ItemBousNumUpdate()
    {
        if (currentItemBonus >= itemBonus || Input.GetMouseButtonDown(0))
        {
            currentItemBonus = itemBonus;
            NextStep();
        }
        else
        {
            currentItemBonus++;
        }

        item.text = "" + currentItemBonus;
    }
    private void ComboNumUpdate()
    {
        if (currentComboNum >= comboNum || Input.GetMouseButtonDown(0))
        {
            currentComboNum = comboNum;
            NextStep();
        } else
        {
            currentComboNum++;
        }
        comboMax.text = "" + currentComboNum;
    }

    private void FishNumUpdate()
    {
        //スコア表示アニメーションの数字の更新
        int digit = 1;

        for (int i = 0; i < fish.Length; i++)
        {
            fish[i].GetComponent<NumberImage>().NumberImageUpdate(currentFishNum, digit, fish[i]);
            digit *= 10;
        }

        if (currentFishNum >= fishNum || Input.GetMouseButtonDown(0))
        {
            currentFishNum = fishNum;

            digit = 1;
            for (int i = 0; i < fish.Length; i++)
            {
                fish[i].GetComponent<NumberImage>().NumberImageUpdate(currentFishNum, digit, fish[i]);
                digit *= 10;
            }

            NextStep();
        }
        else
        {
            currentFishNum++;
        }
    }

    private void NekoExpNumUpdate()
    {
        // A leader already at max level moves on at once.
        if(neko.lv == neko.maxLv)
        {
            NextStep();
            return;
        }
        if(Input.GetMouseButtonDown(0))
        {
            // A tap sets exp straight to the final value, and the level-up below catches up with
            // every level it spans, up to max.
            neko.exp = nekoExpNum;
        }

        // One tap can span several thresholds, so each pass of this loop raises one level, until
        // exp falls below the next threshold or the level reaches maxLv. Each level updates the
        // label, plays the sound and adds the sparkle effect.
        while (neko.exp >= neko.GetNekoNextExpMax() && neko.lv < neko.maxLv)
        {
            //レベルアップ処理
            //レベルアップエフェクト(「(現在のレベル数＋1)」)

            neko.lv++;
            nekoLv.text = "Lv." + neko.lv + "/" + neko.maxLv;

            AudioManager.instance.PlaySE("16_レベルアップ");

            // The first level-up activates the object. Later level-ups restart its 16_LvUP state
            // from time 0.
            if(!levelUp.activeSelf)
            {
                levelUp.SetActive(true);
            }
            else
            {
                levelUp.GetComponent<Animator>().Play("16_LvUP", 0, 0.0f);
            }
            FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LVUPKIRAKIRA, nekoResultBoard);
        }

        float value = 0;

        if (neko.exp >= nekoExpNum)
        {
            //所持経験値が0なら表示がなくなる
            neko.exp = nekoExpNum;
            // The gauge fraction is exp minus GetNekoExpMax(), divided by GetNekoNextExpMax()
            // minus GetNekoExpMax(). Example: with 100 and 200 and exp at 150, the fraction is
            // 0.5.
            value = (float)(neko.exp - neko.GetNekoExpMax()) / (float)(neko.GetNekoNextExpMax() - neko.GetNekoExpMax());
            expGuage.SetLength(value);
            NextStep();
        } else
        {
            neko.exp++;
            value = (float)(neko.exp - neko.GetNekoExpMax()) / (float)(neko.GetNekoNextExpMax() - neko.GetNekoExpMax());
            expGuage.SetLength(value);
        }
    }

    private void ResultMissionUpdate()
    {

        missionResultBoard.MissionResultBaordUpdate();
    }

    void PushBackButton()
    {
        MissionOrderManager.instance.DestroyOrder();
        AudioManager.instance.PlaySE("02_キャンセル");
        AudioManager.instance.AllSEStop();
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// VESTSCORE has no case in Update, so the screen stays there until something calls NextStep,
    /// such as OffHighScoreBoard. Calling it in WAIT leaves the scene through PushBackButton.
    /// </summary>
    public void NextStep()
    {
        switch (mode)
        {
            case Mode.SCORE:
                mode = Mode.ITEMBONUS;
                break;
            case Mode.ITEMBONUS:
                mode = Mode.COMBO;
                break;
            case Mode.COMBO:
                mode = Mode.FISH;
                break;
            case Mode.FISH:
                mode = Mode.NEKO;
                wait = 2;
                break;
            case Mode.NEKO:
                mode = Mode.NEKOWAIT;
                break;
            case Mode.NEKOWAIT:
                // When a mission order is active, the mission board comes first; the high-score
                // check then happens when the MISSION phase ends.
                if (MissionOrderManager.instance.order == false)
                {
                    if (hiScore == true)
                    {
                        mode = Mode.VESTSCORE;
                        OnHighScoreBoard();
                    } else
                    {
                        mode = Mode.WAIT;
                        OpenAd();
                        backButton.SetActive(true);
                    }
                } else
                {
                    mode = Mode.MISSION;
                    missionBoard.SetActive(true);
                    missionResultBoard.gameObject.SetActive(true);
                    missionResultBoard.SetUp();
                }
                break;
            case Mode.MISSION:
                missionBoard.SetActive(false);
                if(hiScore == true)
                {
                    mode = Mode.VESTSCORE;
                    OnHighScoreBoard();
                } else
                {
                    mode = Mode.WAIT;
                    backButton.SetActive(true);
                    OpenAd();
                }
                break;
            case Mode.VESTSCORE:
                mode = Mode.WAIT;
                OpenAd();
                backButton.SetActive(true);

                break;
            case Mode.WAIT:
                PushBackButton();
                break;
        }
    }

    private float wait;
    [SerializeField]
    private GameObject levelUp;

    #region ネコ
    //プレイヤーデータにあるリーダーのネコデータを参照する
    void SetNeko()
    {
        // neko is a separate NekoData that holds the leader's level and experience from before the
        // round. The animation starts from these old values, while leaderNeko itself receives the
        // gain through AddExp.
        neko = new NekoData();

        //リーダーのネコのスコア処理
        NekoData leaderNeko = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.leader);

        nekoImage.sprite = leaderNeko.GetNekoImage();

        neko.lv = leaderNeko.lv;
        neko.maxLv = leaderNeko.maxLv;
        neko.exp = leaderNeko.exp;

        // The Dictionary indexer throws KeyNotFoundException if the leader's id has no entry.
        int num = removableBallNum[leaderNeko.id];


        leaderNeko.AddExp(num);

        // This value is read after AddExp, so it is the experience including this round's gain.
        nekoExpNum = leaderNeko.exp;

        nekoLv.text = "Lv." + neko.lv + "/" + neko.maxLv;
        float value = (float) (neko.exp - neko.GetNekoExpMax()) / (float)(neko.GetNekoNextExpMax() - neko.GetNekoExpMax());
        expGuage.SetLength(value);
    }
    #endregion

    private void UpdatePlayInfo()
    {
        PlayerDataManager player = PlayerDataManager.instance;
        // UpdateHighScore's return value decides whether the VESTSCORE board is shown later.
        hiScore = player.UpdateHighScore(resultScore, PlayerDataManager.instance.leader);
        player.UpdateVestConnect(BallManager.instance.connectMax);
        player.UpdateVestCombo(comboNum);
        player.UpdateVestFish(fishNum);

    }

    //広告関係
    private System.Collections.IEnumerator CheckOpenInters()
    {
        // Waits durationCheckInters seconds after canShowInters is set before it asks for the
        // interstitial check.
        yield return new WaitForSeconds(AdfurikunManager.instance.durationCheckInters);
        AdfurikunManager.instance.CheckOpenInters();
    }

    public void OpenAd()
    {
        AdfurikunManager.instance.canShowInters = true;
        // The coroutine is started by its name, so the string has to keep matching
        // CheckOpenInters.
        this.StartCoroutine("CheckOpenInters");
    }

    public void CheckIsTopScore()
    {

    }

    //ツイートボーナスの受取済み状態を確認する
    public void CheckGetSNSBonus()
    {
        //ツイートボーナス獲得済み
        if (PlayerDataManager.instance.isTweet == 0)
        {
            // An isTweet value of 0 shows the icon, and any other value hides it.
            SNSBonusImage.SetActive(true);
        }
        //ツイートボーナス獲得前
        else
        {
            SNSBonusImage.SetActive(false);
        }
    }

    void OnHighScoreBoard()
    {
        highScoreBoard.SetActive(true);
        int digit = 1;

        // Uses the same place-value scheme as the score count-up, and shows the final resultScore.
        for (int i = 0; i < highScoreNumber.Length; i++)
        {
            highScoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(resultScore, digit, highScoreNumber[i]);
            digit *= 10;
        }
        AudioManager.instance.PlaySE("23_ハイスコアジングル");
        starKirakira.SetActive(true);
    }

    /// <summary>
    /// Closes the board and its sparkle, then advances from VESTSCORE to WAIT.
    /// </summary>
    public void OffHighScoreBoard()
    {
        highScoreBoard.SetActive(false);
        OffStarkirakira();
        NextStep();
    }

    void OffStarkirakira()
    {
        starKirakira.SetActive(false);
    }
}
