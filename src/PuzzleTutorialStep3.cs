/*
 * Runs the third puzzle tutorial, calling SetDeleteFlage(false) on TutorialBallManager at Awake.
 * The steps go in order: one replacement, a half-second pause, then waiting until GetUseBumbTotal
 * reaches at least 1, and after another pause step2Board is activated. CheckChangeObject allows
 * changeIndex entries 0 and 1 during STEP1, and every later entry during STEP2.
 */
using UnityEngine;
using UnityEngine.UI;


public class PuzzleTutorialStep3 : PuzzleTutorialManager
{
    private enum Step
    {
        STEP1,//データの交換を１つする
        STEP1_WAIT,
        STEP2,//5こ消しを１Step
        STEP2_WAIT,
        END,//おわり
    }

    private Step step = Step.STEP1;

    [SerializeField]
    private GameObject step2Board;


    //ミッション処理
    //step1
    //ノルマ設定
    [SerializeField]
    private Text norma;
    [SerializeField]
    private Text normaBoundary;
    [SerializeField]
    private int[] changeIndex;

    void Awake()
    {
        //文字情報の変更
        norma.text = "にゃん玉を使う";
        normaBoundary.text = "0 / 1";
        //ボールを一時的に消去できないようにする
        TutorialBallManager.instance.SetDeleteFlage(false);
    }

    private void Update()
    {
        CheckStepClear();
    }

    public override void CheckStepClear()
    {
        switch( step )
        {
            case Step.STEP1:
                UpdateStep1();
                break;
            case Step.STEP1_WAIT:
                UpdateStep1Wait();
                break;
            case Step.STEP2:
                UpdateStep2();
                break;
            case Step.STEP2_WAIT:
                UpdateStep2Wait();
                break;
            case Step.END:
                break;
        }
    }

    //ミッション１はReplacementCountのみを見て判定
    private void UpdateStep1()
    {
        int count = PuzzleDataManager.instance.GetReplacementCount();
        normaBoundary.text = count + " / " + 1;
        if(count >= 1 )
        {
            step = Step.STEP1_WAIT;
            wait = 0.5f;
        }
    }

    private void UpdateStep1Wait()
    {
        // Unlike the second tutorial, this pause shows no board and goes straight on to STEP2.
        if( wait <= 0 )
        {
            step = Step.STEP2;
        }
        else
        {
            wait -= Time.deltaTime;
        }
    }

    private void UpdateStep2()
    {
        int bumbNum = PuzzleDataManager.instance.GetUseBumbTotal();
        if( bumbNum >= 1 )
        {
            normaBoundary.text = 1 + " / " + 1;
            step = Step.STEP2_WAIT;
            wait = 0.5f;
        } else
        {
            normaBoundary.text = 0 + " / " + 1;

        }
    }

    private void UpdateStep2Wait()
    {
        if( wait <= 0 )
        {
            step = Step.END;
            step2Board.SetActive(true);
        } else
        {
            wait -= Time.deltaTime;
        }
    }

    /// <summary>
    /// During the pause steps and after END, every index is refused. STEP1 reads changeIndex[0] and
    /// changeIndex[1], so the array needs at least two entries.
    /// </summary>
    public override bool CheckChangeObject(int index)
    {
        if(step == Step.STEP1)
        {
            for( int i = 0; i < 2; i++)
            {
                if(changeIndex[i] == index)
                {
                    return true;
                }
            }
        }else if(step == Step.STEP2)
        {
            // Every entry from index 2 to the end of the array is accepted here.
            for( int i = 2; i < changeIndex.Length; i++ )
            {
                if( changeIndex[i] == index )
                {
                    return true;
                }
            }
        }
        return false;
    }
}
