/*
 * Fires a bomb ball. Action picks the blast shape from the ball's ID and the normal or tutorial
 * ball manager from the tutorial state. It marks the chosen balls removable, tints them, and
 * queues their list indices as one RemovableBall entry on that manager. It then clears the ball's
 * act flag and records the bomb use with PuzzleDataManager. The blast shapes are: a 1.2-unit
 * circle, a horizontal band, a vertical band, the circle plus a timer stop, or every ball whose
 * name equals tradeBallName.
 */
using UnityEngine;

public class Bumb : MonoBehaviour
{
    /// <summary>
    /// Action casts Ball.ballID straight to this enum, so the member order must stay in step with
    /// the IDs that bomb balls carry.
    /// </summary>
    public enum Kind
    {
        SPHERE,
        HORIZONTAL,
        VIRTICAL,
        TIME,
        RAINBOW,
        ALL
    }

    private Ball ball;
    /// <summary>
    /// Compared against each ball's GameObject name by both rainbow ignitions. SetTradeBallName
    /// must set it before Action runs.
    /// </summary>
    private string tradeBallName = string.Empty;

    private void Awake()
    {
        ball = this.gameObject.GetComponent<Ball>();
    }

    public void Action()
    {
        // Action clears this flag further down, so a bomb ignites at most once until something
        // sets the flag again.
        if( ball.actFlag == false ) return;

        // Kind.ALL and any value without a case run no effect or ignition, but they still reach
        // the flag reset and the usage count below.
        switch( (Kind)this.gameObject.GetComponent<Ball>().ballID )
        {
        case Kind.SPHERE:
            // In every case, the tutorial ignition is chosen while the tutorial is unfinished.
            // Both branches spawn the same effect at the bomb's position.
            if ( GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END ) {
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.BUMBSHERE, this.transform.position);
                IgnitionBumb0Tutorial();
            } else {
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.BUMBSHERE, this.transform.position);
                IgnitionBumb0();
            }
            break;
        case Kind.HORIZONTAL:
            if ( GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END ) {
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.HORIZONTAL, this.transform.position);
                IgnitionBumb1Tutorial();
            } else {
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.HORIZONTAL, this.transform.position);
                IgnitionBumb1();
            }
            break;
        case Kind.VIRTICAL:
            if ( GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END ) {
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.VIRTICAL, this.transform.position);
                IgnitionBumb2Tutorial();
            } else {
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.VIRTICAL, this.transform.position);
                IgnitionBumb2();
            }
            break;
        case Kind.TIME:
            if ( GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END ) {
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.BUMB, this.transform.position);
                IgnitionBumb3Tutorial();
            } else {
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.BUMB, this.transform.position);
                IgnitionBumb3();
            }
            break;
        case Kind.RAINBOW:
            if ( GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END ) {
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.BUMB, this.transform.position);
                IgnitionBumb4Tutorial();
            } else {
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.BUMB, this.transform.position);
                IgnitionBumb4();
            }
            break;
        }

        ball.SetActFlag( false );
        // Outside the tutorial, a use is counted only when the puzzle state is later than FOCUS in
        // the enum order. Inside the tutorial, every use is counted.
        if ( GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END ) {
            if ( PuzzleManager.instance.state > PuzzleManager.STATE.FOCUS) {
                PuzzleDataManager.instance.AddUseBumbNum((Bumb.Kind) ball.ballID);
            }
        } else {
            PuzzleDataManager.instance.AddUseBumbNum((Bumb.Kind) ball.ballID);
        }
    }

    /// <summary>
    /// Sphere bomb. Queues itself plus every eligible ball whose centre lies within 1.2 units (2D
    /// distance) of this ball, and tints each one through ChangeColor with 0.5.
    /// </summary>
    private void IgnitionBumb0()
    {
        BallManager manager = BallManager.instance;

        RemovableBall bList = new RemovableBall();
        // The indices gathered below are positions in ballManagerList, so that list must keep its
        // order until the queued entry is consumed.
        bList.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        manager.ChangeColor( this.gameObject, 0.5f );

        for( int i=0; i<manager.ballManagerList.Count; i++ )
        {
            // The bomb's own index is added before the active check, so the bomb is always removed
            // together with its targets.
            if( this.gameObject == manager.ballManagerList[i].gameObject )
            {
                ball.removableFlag = true;
                bList.removableList.Add( i );
                continue;
            }

            // Skips inactive balls, balls already marked by another chain, and other bombs. One
            // ignition therefore never marks a ball twice and never pulls in another bomb.
            if( !manager.ballManagerList[i].activeSelf ) continue;
            if( manager.ballManagerList[i].GetComponent<Ball>().removableFlag == true ) continue;
            if( manager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB ) continue;

            float dist = Vector2.Distance( this.transform.position, manager.ballManagerList[i].transform.position );
            // Example: a ball offset (0.9, 0.6) is about 1.08 away and is taken. One offset (1.0,
            // 0.8) is about 1.28 away and is left.
            if( dist < 1.2 )
            {
                manager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                manager.ChangeColor( manager.ballManagerList[i], 0.5f );
                bList.removableList.Add( i );
            }
        }

        manager.removableBallList.Add( bList );
    }

    /// <summary>
    /// Horizontal bomb. Takes every eligible ball whose centre is less than one collider diameter
    /// above or below this bomb, so the row band is two diameters tall.
    /// </summary>
    private void IgnitionBumb1()
    {
        BallManager manager = BallManager.instance;

        RemovableBall bList = new RemovableBall();
        bList.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        manager.ChangeColor( this.gameObject, 0.5f );

        for( int i=0; i<manager.ballManagerList.Count; i++ )
        {
            if( this.gameObject == manager.ballManagerList[i].gameObject )
            {
                ball.removableFlag = true;
                bList.removableList.Add( i );
                continue;
            }

            if( !manager.ballManagerList[i].activeSelf ) continue;
            if( manager.ballManagerList[i].GetComponent<Ball>().removableFlag == true ) continue;
            if( manager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB ) continue;

            float dy = this.gameObject.transform.position.y - manager.ballManagerList[i].gameObject.transform.position.y;
            // Comparing squares gives the same test as |dy| < size without Abs. With radius 0.5,
            // size is 1: dy 0.8 gives 0.64 and is taken, while dy 1.1 gives 1.21 and is left.
            float size = this.gameObject.GetComponent<CircleCollider2D>().radius * 2.0f;
            if( dy*dy < (size*size) )
            {
                manager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                manager.ChangeColor( manager.ballManagerList[i], 0.5f );
                bList.removableList.Add( i );
            }
        }

        manager.removableBallList.Add( bList );
    }

    /// <summary>
    /// Vertical bomb. This is the horizontal test turned on X, which gives a column band two
    /// collider diameters wide.
    /// </summary>
    private void IgnitionBumb2()
    {
        BallManager manager = BallManager.instance;

        RemovableBall bList = new RemovableBall();
        bList.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        manager.ChangeColor( this.gameObject, 0.5f );

        for( int i=0; i<manager.ballManagerList.Count; i++ )
        {
            if( this.gameObject == manager.ballManagerList[i].gameObject )
            {
                ball.removableFlag = true;
                bList.removableList.Add( i );
                continue;
            }

            if( !manager.ballManagerList[i].activeSelf ) continue;
            if( manager.ballManagerList[i].GetComponent<Ball>().removableFlag == true ) continue;
            if( manager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB ) continue;

            float dx = this.gameObject.transform.position.x - manager.ballManagerList[i].gameObject.transform.position.x;
            float size = this.gameObject.GetComponent<CircleCollider2D>().radius * 2.0f;
            if( dx*dx < (size*size) )
            {
                manager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                manager.ChangeColor( manager.ballManagerList[i], 0.5f );
                bList.removableList.Add( i );
            }
        }

        manager.removableBallList.Add( bList );
    }

    /// <summary>
    /// Time bomb. Uses the same 1.2-unit circle as the sphere bomb.
    /// </summary>
    private void IgnitionBumb3()
    {
        BallManager manager = BallManager.instance;

        RemovableBall bList = new RemovableBall();
        bList.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        manager.ChangeColor( this.gameObject, 0.5f );

        for( int i=0; i<manager.ballManagerList.Count; i++ )
        {
            if( this.gameObject == manager.ballManagerList[i].gameObject )
            {
                ball.removableFlag = true;
                bList.removableList.Add( i );
                continue;
            }

            if( !manager.ballManagerList[i].activeSelf ) continue;
            if( manager.ballManagerList[i].GetComponent<Ball>().removableFlag == true ) continue;
            if( manager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB ) continue;

            float dist = Vector2.Distance( this.transform.position, manager.ballManagerList[i].transform.position );
            if( dist < 1.2 )
            {
                manager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                manager.ChangeColor( manager.ballManagerList[i], 0.5f );
                bList.removableList.Add( i );
            }
        }

        manager.removableBallList.Add( bList );

        // The timer is stopped only after the batch is queued. The tutorial version stops it
        // first.
        TimerCount.instance.SetStop();
    }

    /// <summary>
    /// Rainbow bomb. Takes every eligible ball whose GameObject name equals tradeBallName, wherever
    /// it lies on the board.
    /// </summary>
    private void IgnitionBumb4()
    {
        BallManager manager = BallManager.instance;

        RemovableBall bList = new RemovableBall();
        bList.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        manager.ChangeColor(this.gameObject, 0.5f);

        for (int i = 0; i < manager.ballManagerList.Count; i++)
        {
            if (this.gameObject == manager.ballManagerList[i].gameObject)
            {
                ball.removableFlag = true;
                bList.removableList.Add(i);
                continue;
            }

            if (!manager.ballManagerList[i].activeSelf) continue;
            if (manager.ballManagerList[i].GetComponent<Ball>().removableFlag == true) continue;
            if (manager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB) continue;

            // An exact, case-sensitive string comparison of GameObject names.
            if ( tradeBallName == manager.ballManagerList[i].name ) {
                manager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                manager.ChangeColor(manager.ballManagerList[i], 0.5f);
                bList.removableList.Add(i);
            }
        }

        manager.removableBallList.Add(bList);
    }

    ////////////////////
    // チュートリアル用 /
    ////////////////////
    private void IgnitionBumb0Tutorial()
    {
        // Tutorial twin of the sphere bomb. It runs the same 1.2-unit test against
        // TutorialBallManager's list and tints through ChangeColorAlpha.
        TutorialBallManager manager = TutorialBallManager.instance;

        RemovableBall bList = new RemovableBall();
        bList.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        manager.ChangeColorAlpha( this.gameObject, 0.5f );

        for( int i=0; i<manager.ballManagerList.Count; i++ )
        {
            if( this.gameObject == manager.ballManagerList[i].gameObject )
            {
                ball.removableFlag = true;
                bList.removableList.Add( i );
                continue;
            }

            if( !manager.ballManagerList[i].activeSelf ) continue;
            if( manager.ballManagerList[i].GetComponent<Ball>().removableFlag == true ) continue;
            if( manager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB ) continue;

            float dist = Vector2.Distance( this.transform.position, manager.ballManagerList[i].transform.position );
            if( dist < 1.2 )
            {
                manager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                manager.ChangeColorAlpha( manager.ballManagerList[i], 0.5f );
                bList.removableList.Add( i );
            }
        }

        manager.removableBallList.Add( bList );
    }
    /// <summary>
    /// Tutorial twin of the horizontal band test, using TutorialBallManager and ChangeColorAlpha.
    /// </summary>
    private void IgnitionBumb1Tutorial()
    {
        TutorialBallManager manager = TutorialBallManager.instance;

        RemovableBall bList = new RemovableBall();
        bList.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        manager.ChangeColorAlpha( this.gameObject, 0.5f );

        for( int i=0; i<manager.ballManagerList.Count; i++ )
        {
            if( this.gameObject == manager.ballManagerList[i].gameObject )
            {
                ball.removableFlag = true;
                bList.removableList.Add( i );
                continue;
            }

            if( !manager.ballManagerList[i].activeSelf ) continue;
            if( manager.ballManagerList[i].GetComponent<Ball>().removableFlag == true ) continue;
            if( manager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB ) continue;

            float dy = this.gameObject.transform.position.y - manager.ballManagerList[i].gameObject.transform.position.y;
            float size = this.gameObject.GetComponent<CircleCollider2D>().radius * 2.0f;
            if( dy*dy < (size*size) )
            {
                manager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                manager.ChangeColorAlpha( manager.ballManagerList[i], 0.5f );
                bList.removableList.Add( i );
            }
        }

        manager.removableBallList.Add( bList );
    }
    /// <summary>
    /// Tutorial twin of the vertical band test, using TutorialBallManager and ChangeColorAlpha.
    /// </summary>
    private void IgnitionBumb2Tutorial()
    {
        TutorialBallManager manager = TutorialBallManager.instance;

        RemovableBall bList = new RemovableBall();
        bList.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        manager.ChangeColorAlpha( this.gameObject, 0.5f );

        for( int i=0; i<manager.ballManagerList.Count; i++ )
        {
            if( this.gameObject == manager.ballManagerList[i].gameObject )
            {
                ball.removableFlag = true;
                bList.removableList.Add( i );
                continue;
            }

            if( !manager.ballManagerList[i].activeSelf ) continue;
            if( manager.ballManagerList[i].GetComponent<Ball>().removableFlag == true ) continue;
            if( manager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB ) continue;

            float dx = this.gameObject.transform.position.x - manager.ballManagerList[i].gameObject.transform.position.x;
            float size = this.gameObject.GetComponent<CircleCollider2D>().radius * 2.0f;
            if( dx*dx < (size*size) )
            {
                manager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                manager.ChangeColorAlpha( manager.ballManagerList[i], 0.5f );
                bList.removableList.Add( i );
            }
        }

        manager.removableBallList.Add( bList );
    }
    /// <summary>
    /// The tutorial time bomb queues only itself: no neighbour test runs, and the timer is stopped
    /// before anything is queued.
    /// </summary>
    private void IgnitionBumb3Tutorial()
    {
        TimerCount.instance.SetStop();
        TutorialBallManager manager = TutorialBallManager.instance;

        RemovableBall bList = new RemovableBall();
        bList.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        manager.ChangeColorAlpha( this.gameObject, 0.5f );

        for( int i=0; i<manager.ballManagerList.Count; i++ )
        {
            if( this.gameObject == manager.ballManagerList[i].gameObject )
            {
                ball.removableFlag = true;
                bList.removableList.Add( i );
                // Stops at the bomb's own index, since no other ball is considered here.
                break;
            }
        }
        manager.removableBallList.Add( bList );

    }
    /// <summary>
    /// Tutorial twin of the rainbow bomb, matching names against TutorialBallManager's list.
    /// </summary>
    private void IgnitionBumb4Tutorial()
    {
        TutorialBallManager manager = TutorialBallManager.instance;

        RemovableBall bList = new RemovableBall();
        bList.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        manager.ChangeColorAlpha(this.gameObject, 0.5f);

        for (int i = 0; i < manager.ballManagerList.Count; i++)
        {
            if (this.gameObject == manager.ballManagerList[i].gameObject)
            {
                ball.removableFlag = true;
                bList.removableList.Add(i);
                continue;
            }

            if (!manager.ballManagerList[i].activeSelf) continue;
            if (manager.ballManagerList[i].GetComponent<Ball>().removableFlag == true) continue;
            if (manager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB) continue;

            if ( tradeBallName == manager.ballManagerList[i].name ) {
                manager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                manager.ChangeColorAlpha(manager.ballManagerList[i], 0.5f);
                bList.removableList.Add(i);
            }
        }

        manager.removableBallList.Add(bList);
    }

    public void SetTradeBallName( string ballName ) {
        tradeBallName = ballName;
    }
}
