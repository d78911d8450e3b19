/*
 * Plays the leader's image as a four-step animation driven by Update. It shrinks from 4.5 to 3 in
 * 0.5 seconds and spawns a SKILLSTART effect. It then pulses for 0.4 seconds, holds for 0.2, and
 * grows back toward 4.5 while fading out over 0.3 seconds before destroying itself. Each step
 * resets elapsedTime and sets its own duration in time.
 */
using UnityEngine;

public class LeaderEffect : MonoBehaviour {

    public enum STATE
    {
        START,
        AMP,
        STOP,
        FINISH,
    }

    private STATE state;
    private float start;
    private float scale;
    [SerializeField]
    private float amp;
    private float elapsedTime;
    private float time;

    void Awake()
    {
        time = 0.5f;
        state = STATE.START;
        start = 4.5f;
        scale = start;

        // The sprite comes from the tutorial ball manager's leader during the tutorial and from
        // BallManager's leader afterwards.
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = TutorialBallManager.instance.leader.GetNekoImage();
        }
        else { 
            gameObject.GetComponent<SpriteRenderer>().sprite = BallManager.instance.leader.GetNekoImage();
        }
    }

	void Update () {

        switch(state)
        {
            case STATE.START:
                StartUpdate();
                break;
            case STATE.AMP:
                AmpUpdate();
                break;
            case STATE.STOP:
                StopUpdate();
                break;
            case STATE.FINISH:
                FinishUpdate();
                break;
        }
        // Time is added after the step runs, so each step sees the time up to the previous frame.
        elapsedTime += Time.deltaTime;
	}

    /// <summary>
    /// 最初の状態
    /// </summary>
    private void StartUpdate()
    {
        //デルタ時間からパーセントを割り出す
        scale += ( 3.0f - start ) / time * Time.deltaTime;
        // Scale shrinks from 4.5 toward 3 at a rate of (3 - 4.5) / 0.5 = -3 a second, multiplied by
        // the frame time. It snaps to 3 and then starts the pulse.
        if( scale <= 3.0f )
        {
            scale = 3.0f;
            state = STATE.AMP;
            elapsedTime = 0.0f;
            start = scale;
            time = 0.4f;
            FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.SKILLSTART, Vector2.zero);
        }
        gameObject.transform.localScale = new Vector3(scale, scale, scale);
    }

    private void AmpUpdate()
    {
        //デルタ時間からパーセントを割り出す
        scale = start + amp*Mathf.Sin(3.14f*(elapsedTime/(time/2.0f)%1.0f));
        if( elapsedTime >= time )
        {
            state = STATE.STOP;
            // The next steps start from whatever scale the pulse ended on.
            start = scale;
            elapsedTime = 0.0f;
            time = 0.2f;
        }
        gameObject.transform.localScale = new Vector3(scale, scale, scale); 
    }

    private void StopUpdate()
    {
        if( elapsedTime >= time )
        {
            state = STATE.FINISH;
            elapsedTime = 0.0f;
            time = 0.3f;
        }
    }

    private void FinishUpdate()
    {
        SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        // Grows at (4.5 - start) / 0.3 per second. For a start near 3, that is about 5 per second.
        scale += (4.5f - start) / time * Time.deltaTime;
        if (elapsedTime >= time)
        {
            // Destroy takes effect at the end of the frame, so the scale and colour below are
            // still applied once more.
            Destroy(gameObject);
        }
        gameObject.transform.localScale = new Vector3(scale, scale, scale);
        // Alpha falls linearly from 1 to 0 over the 0.3-second step.
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1.0f-elapsedTime/time);
    }
}
