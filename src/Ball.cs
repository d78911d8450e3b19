/*
 * Holds one ball's kind, ID and state flags for chain matching. It fires a bomb's action when the
 * ball is a bomb, hides the ball with an erase effect, and dims or flashes its colour. During the
 * tutorial it uses TutorialBallManager, and after it BallManager.
 */
using UnityEngine;
using System;

/// <summary>
/// ボールクラス
/// </summary>
public class Ball : MonoBehaviour
{
    public int index;

    public enum KIND
    {
        NEKO,
        BUMB,
    }

    public KIND ballKind;

    public  RemovableBall.KIND removableKind;

    public bool checkFlag;

    public bool removableFlag;

    public bool actFlag;

    public int ballID;

    private int flash;

    /// <summary>
    /// Resets every flag and the flash counter, so a reused ball starts clean. NEKO balls map to
    /// the removable kind NEKO, and every other kind maps to BUMB.
    /// </summary>
    public void Init(KIND kind, int ID, bool actFlag)
    {
        SetKind(kind);
        if (kind == KIND.NEKO) removableKind = RemovableBall.KIND.NEKO;
        else removableKind = RemovableBall.KIND.BUMB;
        ballID = ID;
        SetActFlag(actFlag);
        SetCheckFlag(false);
        SetRemovableFlag(false);
        flash = 0;
    }

    public void SetKind(KIND kind)
    {
        ballKind = kind;
    }
    public void SetCheckFlag(bool flag)
    {
        checkFlag = flag;
    }

    public void SetRemovableFlag(bool flag)
    {
        removableFlag = flag;
    }

    public void SetActFlag(bool flag)
    {
        actFlag = flag;
    }

    /// <summary>
    /// Only an active bomb acts. A NEKO ball or an inactive ball does nothing.
    /// </summary>
    public void Action()
    {
        if (!actFlag) return;
        if (ballKind == KIND.BUMB)
        {
            gameObject.GetComponent<Bumb>().Action();
        }else
        {
            return;
        }
    }

    public void ActionMission()
    {
        if (!actFlag) return;
        if (ballKind == KIND.BUMB)
        {
            gameObject.GetComponent<Bumb>().Action();
            // Treats ballID as a Bumb.Kind and records one use of that bomb kind against the
            // current mission.
            MissionOrderManager.instance.orderMission.AddNormaBumbUse((Bumb.Kind)ballID, 1);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// The other ball chains only if it is close enough, is not a bomb, has the same ballID, is not
    /// already marked removable or checked, and is active. The distance test runs first. obj must
    /// carry a Ball component.
    /// </summary>
    public bool CheckChain(GameObject obj,float maxDistance)
    {
        if (!CheckDistance(obj,maxDistance)) return false;
        Ball checkball = obj.GetComponent<Ball>();
        if (checkball.ballKind == KIND.BUMB) return false;
        if (ballID != checkball.ballID) return false;
        if (checkball.removableFlag) return false;
        if (checkball.checkFlag) return false;
        if (!obj.activeSelf) return false;
        return true;
    }

    public bool CheckDistance(GameObject ball,float maxDistance)
    {
        // Vector2 drops z, so only the x/y distance counts. The comparison is strict, so a ball
        // exactly maxDistance away does not chain.
        float distance = Vector2.Distance(this.gameObject.transform.position, ball.transform.position);
        if(distance < maxDistance)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// ボールを消す
    /// </summary>
    public void Erase(RemovableBall.KIND kind)
    {
        // The ball is hidden before the effect is spawned at its position. NEKO gets the ERASE
        // effect, and the three bomb/skill kinds get ERASESKILL. Any other kind gets no effect.
        gameObject.SetActive(false);
        switch(kind)
        {
            case RemovableBall.KIND.NEKO:
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.ERASE,transform.position);
                break;
            case RemovableBall.KIND.BUMB:
            case RemovableBall.KIND.SKILL:
            case RemovableBall.KIND.SKILLADDBUMB:
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.ERASESKILL, transform.position);
                break;
        }

    }

    

    /// <summary>
    /// 削除対象のボールに
    /// </summary>
    public void SetRemovable()
    {
        SetRemovableFlag(true);

        // During the tutorial only the flag is set and the colour is left unchanged. After it the
        // ball is dimmed to 0.5.
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
        }
        else { 
        BallManager.instance.ChangeColor(gameObject, 0.5f);
        }
    }

    /// <summary>
    /// 点滅
    /// </summary>
    public void Frashing()
    {
       flash ++;
        // Each call advances the counter. Values whose remainder mod 6 is 0, 1 or 2 give 0.3, and
        // 3, 4 or 5 give 0.8. Starting from 0, calls 1 and 2 are dim, calls 3 to 5 are bright,
        // then calls 6 to 8 are dim, so the blink repeats every six calls.
        if(flash%6<= 2)
        {
            if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
            {
                TutorialBallManager.instance.ChangeColorAlpha(gameObject, 0.3f);
            }
            else { 
            BallManager.instance.ChangeColor(gameObject, 0.3f);
            }
        }
        else
        {
            if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
            {
                TutorialBallManager.instance.ChangeColorAlpha(gameObject, 0.8f);
            }
            else { 
            BallManager.instance.ChangeColor(gameObject, 0.8f);
            }
        }
    }
}
