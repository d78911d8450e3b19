/*
 * Runs the first puzzle tutorial mission. Each frame it reads PuzzleDataManager's replacement
 * count, shows it against replacementCount, and once the target is met waits half a second before
 * showing the clear board and stopping.
 */
using UnityEngine;
using UnityEngine.UI;


public class PuzzleTutorialStep1 : PuzzleTutorialManager
{
    private enum Step
    {
        STEP1,//データの交換を３つする
        WAIT,//ちょっとウェイト
        END,//おわり
    }

    private Step step = Step.STEP1;

    [SerializeField]
    private GameObject clearBoard;//達成板のオブジェクト


    //ミッション処理
    //step1
    [SerializeField]
    private int replacementCount;
    //ノルマ設定
    [SerializeField]
    private Text norma;
    [SerializeField]
    private Text normaBoundary;

    void Awake()
    {
        //文字情報の変更
        norma.text = "にゃんこ移動";
        normaBoundary.text = "0 / " + replacementCount;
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
            case Step.WAIT:
                UpdateWait();
                break;
            case Step.END:
                break;
        }
    }

    //ミッション１はReplacementCountのみを見て判定
    private void UpdateStep1()
    {
        int count = PuzzleDataManager.instance.GetReplacementCount();
        normaBoundary.text = count + " / " + replacementCount;
        // Example: with replacementCount 3, the text goes 0 / 3, 1 / 3, 2 / 3, 3 / 3, and on 3 the
        // step switches to WAIT with wait set to 0.5.
        if(count >= replacementCount )
        {
            step = Step.WAIT;
            wait = 0.5f;
        }
    }

    /// <summary>
    /// wait drops by each frame's deltaTime, so the board appears on the first frame on which the
    /// remaining time is at or below zero.
    /// </summary>
    private void UpdateWait()
    {
        if(wait <= 0)
        {
            step = Step.END;
            clearBoard.SetActive(true);

        } else
        {
            wait -= Time.deltaTime;
        }
    }
}
