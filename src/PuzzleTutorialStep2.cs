/*
 * Drives the second puzzle tutorial as a state machine that advances once per frame. It waits for
 * one replacement, then pauses half a second and shows the step-two board. It then waits for a
 * second replacement, checks the removable-ball total, and after a final pause shows the clear
 * board. CheckChangeObject tells the caller which board indexes may be moved in the current step.
 */
using UnityEngine;
using UnityEngine.UI;


public class PuzzleTutorialStep2 : PuzzleTutorialManager
{
    private enum Step
    {
        STEP1,//データの交換を１つする
        STEP1_WAIT,
        WAIT,
        STEP2,//5こ消しを１Step
        STEP2_WAIT,
        END,//おわり
    }

    private Step step = Step.STEP1;

    [SerializeField]
    private GameObject step2Board;
    [SerializeField]
    private GameObject clearBoard;//達成板のオブジェクト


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
        norma.text = "5匹コネクト";
        normaBoundary.text = "0 / 1";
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
            case Step.WAIT:

                // The replacement count is cumulative, so reaching 2 means one more move after
                // step one. When that happens the step switches to STEP2 and calls
                // SetDeleteFlage(false) on TutorialBallManager.
                if(PuzzleDataManager.instance.GetReplacementCount() >= 2)
                {
                    step = Step.STEP2;
                    //ボール消去
                    TutorialBallManager.instance.SetDeleteFlage(false);
                }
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
        if( wait <= 0 )
        {
            step = Step.WAIT;
            step2Board.SetActive(true);
            // The goal text changes at the same moment the step-two board appears.
            norma.text = "6匹コネクト";
        } else
        {
            wait -= Time.deltaTime;
        }
    }

    private void UpdateStep2()
    {
        int ballNum = PuzzleDataManager.instance.GetRemovableBallTotal();
        // Any total of 2 or more passes this step. The progress text only switches between 0 / 1
        // and 1 / 1; it never shows the real total.
        if( ballNum >= 2 )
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
            clearBoard.SetActive(true);
        } else
        {
            wait -= Time.deltaTime;
        }
    }

    /// <summary>
    /// STEP1 allows changeIndex entries 0 and 1, and WAIT allows entries 2 and 3, so the array
    /// needs at least four entries. In every other step, no index is allowed.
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
        }else if(step == Step.WAIT)
        {
            for( int i = 2; i < 4; i++ )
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
