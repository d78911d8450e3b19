/*
 * Moves one ball on the main screen. SetUp picks the ball's content and a random direction: the
 * leader cat for index 0, a present ball with a random advertisement sprite for index 4, and
 * otherwise a cat drawn from a list shared by all balls. Each frame, Update runs touch detection,
 * slowdown, the mode step and a final move and clamp. In the mode step, NORMAL drifts and bounces
 * off walls, TAP waits to become a drag, and DRAG follows the pointer. MainNekoBallManager records
 * which ball is held and calls BoundBall on collisions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainNekoBall : MonoBehaviour
{
    /// <summary>
    /// This is the direction of travel and is multiplied by speed on each move. SetUp leaves it
    /// unnormalized with components in [-1, 1], while Throw normalizes it.
    /// </summary>
    private Vector2 vec;
    private NekoData neko;
    private bool touching = false;

    public int id;

    public enum MODE
    {
        NORMAL,
        TAP,
        DRAG
    }

    private MODE mode;

    private int frame = 0;

    private float speed = 1;
    [SerializeField] private float speedMin = 1;
    [SerializeField] private float speedMax = 5;
    [SerializeField] private float rot = 0.2f;
    [SerializeField]public float range = 0.5f;
    private Vector2 pos = new Vector2();
    [SerializeField] private MainNekoBallManager mainNekoBallManager;

    private string soundFile;

    [SerializeField]private Sprite[] advertisement;

    private bool advertisementBall;

    public void SetUp( int index, List<NekoData.NekoID> useNeko )
    {
        id = index;
        speed = speedMin;
        frame = 0;
        mode = MODE.NORMAL;
        pos = new Vector2();
        // Each component is drawn from [-100, 100] and divided by 100. The direction is therefore
        // random, but its length varies from 0 to about 1.41.
        vec = new Vector2(( Random.Range( -100.0f, 100.0f ) / 100.0f ),
                          ( Random.Range( -100.0f, 100.0f ) / 100.0f ));
        if( id == 0 )
        {
            // Ball 0 always shows the player's leader. The manager removes the leader from the
            // shared list so no other ball repeats it.
            neko = NekoDataManager.instance.GetNekoData( PlayerDataManager.instance.leader );
        }
        else if( index == 4 )
        {
            advertisementBall = true;
            soundFile = "ID001_006";
            int num = Random.Range( 0, advertisement.Length );
            gameObject.GetComponent<Image>().sprite = advertisement[num];
            // Once AddPlesent has set this flag, the present ball stays hidden on later SetUp
            // calls.
            if( MainManager.instance.advertisement )
            {
                gameObject.SetActive( false );
                return;
            }
            SelectPresent();
            return;
        }
        else
        {
            // Removing the drawn cat from the shared list keeps each cat on at most one ball.
            var num = Random.Range( 0, useNeko.Count );
            neko = NekoDataManager.instance.GetNekoData( useNeko[num] );
            useNeko.RemoveAt( num );
        }
        soundFile = neko.wSoundFile;
        gameObject.GetComponent<Image>().sprite = neko.GetNekoImage();
    }

    void Update()
    {
        // While BoardMaker has any child object, the ball neither reacts to input nor moves.
        BoardMaker boardMaker = FindObjectOfType<BoardMaker>();
        if( boardMaker.transform.childCount > 0 )
        {
            return;
        }
        Touch();
        Deceleration();
        switch( mode )
        {
            case MODE.NORMAL:
                ModeNormalUpdate();
                break;
            case MODE.TAP:
                ModeTapUpdate();
                break;
            case MODE.DRAG:
                ModeDragUpdate();
                break;
        }

        CheckBoundary();
    }

    //通常状態のときの処理
    private void ModeNormalUpdate()
    {
        RectTransform rectTransform = this.gameObject.GetComponent<RectTransform>();
        rectTransform.localPosition = new Vector2( rectTransform.localPosition.x + vec.x * speed,
                                                   rectTransform.localPosition.y + vec.y * speed );

        // A wall hit clamps the ball to the x range [-170, 170] and the y range [-155, 250]. It
        // also reflects vec off that wall's normal and replays the tap animation from its start.
        if( rectTransform.localPosition.x < -170 )
        {
            rectTransform.localPosition = new Vector2( -170, rectTransform.localPosition.y );
            var v = new Vector2( 1, 0 );
            Reflection( vec, v );
            gameObject.GetComponent<Animator>().SetTrigger( "TapBall" );
            gameObject.GetComponent<Animator>().Play( "MainNekoBallTap", 0, 0 );
        }

        if( rectTransform.localPosition.x > 170 )
        {
            rectTransform.localPosition = new Vector2( 170, rectTransform.localPosition.y );
            var v = new Vector2( -1, 0 );
            Reflection( vec, v );
            gameObject.GetComponent<Animator>().SetTrigger( "TapBall" );
            gameObject.GetComponent<Animator>().Play( "MainNekoBallTap", 0, 0 );
        }

        if( rectTransform.localPosition.y > 250 )
        {
            rectTransform.localPosition = new Vector2( rectTransform.localPosition.x, 250 );
            var v = new Vector2( 0, -1 );
            Reflection( vec, v );
            gameObject.GetComponent<Animator>().SetTrigger( "TapBall" );
            gameObject.GetComponent<Animator>().Play( "MainNekoBallTap", 0, 0 );
        }

        if( rectTransform.localPosition.y < -155 )
        {
            rectTransform.localPosition = new Vector2( rectTransform.localPosition.x, -155 );
            var v = new Vector2( 0, 1 );
            Reflection( vec, v );
            gameObject.GetComponent<Animator>().SetTrigger( "TapBall" );
            gameObject.GetComponent<Animator>().Play( "MainNekoBallTap", 0, 0 );
        }

        if( vec.x < 0 )
        {
            rot = 0.2f;
        }
        else
        {
            rot = -0.2f;
        }

        transform.Rotate( new Vector3( 0, 0, rot ) );
    }


    //タップ状態のときの処理
    private void ModeTapUpdate()
    {
        frame++;
        // Holding for 10 frames within range turns the press into a drag. frame is reset for the
        // next TAP.
        if( frame >= 10 )
        {
            frame = 0;
            mode = MODE.DRAG;
            gameObject.GetComponent<Animator>().SetTrigger( "DragBall" );
            gameObject.GetComponent<Animator>().Play( "DragBall", 0, 0 );
        }
        else if( Input.GetMouseButtonUp( 0 ) || ( Vector2.Distance( transform.position,
                                                                    Camera.main.ScreenToWorldPoint( Input.mousePosition ) ) > range ) )
        {
            // A release, or sliding out of range before 10 frames, counts as a tap. The ball is
            // freed and plays its sound, and the present ball (id 4) tries to hand out its
            // present.
            touching = false;
            mainNekoBallManager.tapNekoBall = null;
            mode = MODE.NORMAL;
            AudioManager.instance.PlaySE( soundFile );
            gameObject.GetComponent<Animator>().SetTrigger( "TapBall" );
            gameObject.GetComponent<Animator>().Play( "MainNekoBallTap", 0, 0 );
            if( id == 4 )
            {
                AddPlesent();
            }
        }
    }


    //ドラック状態のときの処理
    private void ModeDragUpdate()
    {

        RectTransform rectTransform = this.gameObject.GetComponent<RectTransform>();

        if( Input.GetMouseButtonUp( 0 ) )
        {
            touching = false;
            mainNekoBallManager.tapNekoBall = null;
            mode = MODE.NORMAL;
            Throw();
            gameObject.GetComponent<Animator>().SetTrigger( "TapBall" );
            gameObject.GetComponent<Animator>().Play( "MainNekoBallTap", 0, 0 );
        }
        else
        {
            // pos keeps the position from before this frame's pointer follow, so on release Throw
            // sees one frame of movement.
            pos = rectTransform.localPosition;
            Vector2 v2 = Camera.main.ScreenToWorldPoint( Input.mousePosition );
            rectTransform.position = v2;
        }
    }


    //球の減速処理
    private void Deceleration()
    {
        // Speed drops by 0.01 per frame and snaps back to speedMin once it falls below it. Going
        // from speedMax 5 to speedMin 1 takes about 400 frames.
        if( speed < speedMin )
        {
            speed = speedMin;
        }
        else
        {
            speed -= 0.01f;
        }
    }


    //マウスの制御
    private void Touch()
    {
        // A press claims this ball only if no ball is already held and the pointer is within
        // range. Balls updated later in the same frame then see tapNekoBall set and ignore the
        // press.
        if( ( Input.GetMouseButtonDown( 0 ) ) && ( !touching ) && (mainNekoBallManager.tapNekoBall==null) )
        {
            Vector2 v2 = Camera.main.ScreenToWorldPoint( Input.mousePosition );
            float dist = Vector2.Distance( transform.position, v2 );
            if( dist < range )
            {
                frame = 0;
                touching = true;
                mode = MODE.TAP;
                mainNekoBallManager.tapNekoBall = this;
            }
        }
        // Any release clears the shared hold. The mode step that follows still sees the same
        // GetMouseButtonUp, so it finishes the tap or the throw.
        if( Input.GetMouseButtonUp( 0 ) )
        {
            touching = false;
            mainNekoBallManager.tapNekoBall = null;
        }
    }


    //反射処理
    private void Reflection( Vector2 vec1, Vector2 vec2 )
    {
        // This computes v - 2(v·n)n with a unit normal n. For example, vec (-0.5, 0.3) against the
        // left wall n = (1, 0) gives k = 1 and a new vec of (0.5, 0.3).
        float k = -2 * Vector2.Dot( vec1, vec2 );
        vec.x = vec1.x + k * vec2.x;
        vec.y = vec1.y + k * vec2.y;
    }


    //ボール同士の衝突の処理
    public void BoundBall( Vector2 vec )
    {

        // The parameter vec shadows the field, so this.vec is the travel direction. The normal is
        // normalized before reflecting because the manager passes a raw position difference for
        // the second ball.
        gameObject.GetComponent<Animator>().SetTrigger( "TapBall" );
        gameObject.GetComponent<Animator>().Play( "MainNekoBallTap", 0, 0 );
        vec.Normalize();
        float k = -2 * Vector2.Dot( this.vec, vec );
        this.vec.x = this.vec.x + k * vec.x;
        this.vec.y = this.vec.y + k * vec.y;
    }

    //ボールを指から離して投げた時の処理
    private void Throw()
    {
        AudioManager.instance.PlaySE( soundFile );
        RectTransform rectTransform = this.gameObject.GetComponent<RectTransform>();
        // The release direction is the last frame's drag displacement, and its length becomes
        // speed clamped to [speedMin, speedMax]. With the default limits, 12 units gives 5 and 0.4
        // gives 1.
        vec = new Vector2();
        vec.x = rectTransform.localPosition.x - pos.x;
        vec.y = rectTransform.localPosition.y - pos.y;
        vec.Normalize();
        float dis = Vector2.Distance( rectTransform.localPosition, pos );

        if( dis < speedMin )
        {
            speed = speedMin;
        }
        else
        {
            speed = dis;
            if( speed > speedMax )
            {
                speed = speedMax;
            }
        }
    }


    //プレゼント選択
    private void SelectPresent()
    {
        PresentData presentData = gameObject.GetComponent<PresentData>();
        Dictionary<PresentData.Kind,float> dic = new Dictionary<PresentData.Kind, float>();
        // presentKind and presentProbability are parallel arrays, and a repeated kind would make
        // Dictionary.Add throw.
        for( int i = 0; i < mainNekoBallManager.presentKind.Length; i++ )
        {
            dic.Add( mainNekoBallManager.presentKind[i], mainNekoBallManager.presentProbability[i] );
        }
        PresentData.Kind kind = ProbabilityCalclator.DetermineFromDict(dic);
        switch (kind)
        {
            case PresentData.Kind.FISH:
                presentData.kind = PresentData.Kind.FISH;
                break;
            case PresentData.Kind.NEKOCAN:
                presentData.kind = PresentData.Kind.NEKOCAN;
            // A NEKOCAN present ball is hidden when AdfurikunMovieManager reports that a movie
            // can't be played.
            if( !AdfurikunMovieManager.instance.OKToPlayMovie() )
            {
                gameObject.SetActive( false );
            }

                break;
            case PresentData.Kind.HEART:
                presentData.kind = PresentData.Kind.HEART;
                break;
            case PresentData.Kind.ITEM:
                presentData.kind = PresentData.Kind.ITEM;
                int num = Random.Range( 0, (int)ItemDataManager.KIND.ITEMMAX );
                presentData.itemID = (ItemDataManager.KIND)num;
                break;

        }
    }


    // ネコ缶を手に入れた時の処理
    private void AddPlesent()
    {
        // Nothing happens unless the manager's MainButtonManager check allows a present; in that
        // case the ball stays active and can be tapped again.
        if( !mainNekoBallManager.CheckPresentNekoFlag() )
        {
            return;
        }

        MainManager.instance.advertisement = true;
        //プレゼント
        PresentData presentData = gameObject.GetComponent<PresentData>();
        presentData.presentDate = System.DateTime.Now;
        // A NEKOCAN opens the movie board instead of adding a present. Other kinds are stored in
        // PresentStock and shown on a NekoPresentBoard. Either way the ball is hidden.
        if( presentData.kind == PresentData.Kind.NEKOCAN )
        {
            FindObjectOfType<BoardMaker>().CreateBoard( mainNekoBallManager.movieBoard );
            gameObject.SetActive( false );
        }
        else
        {
            PresentStock.instance.AddPresent( presentData );
            GameObject obj = FindObjectOfType<BoardMaker>().CreateBoard( mainNekoBallManager.nekoPresentBoard );
            obj.GetComponent<NekoPresentBoard>().SetUp( presentData );
            gameObject.SetActive( false );
        }
    }


    //バウンドの処理
    private void CheckBoundary()
    {
        RectTransform rectTransform = this.gameObject.GetComponent<RectTransform>();
        // This runs after every mode step, including TAP and DRAG. It moves the ball by vec*speed
        // and clamps it to the same bounds as ModeNormalUpdate, without reflecting or animating.
        rectTransform.localPosition = new Vector2( rectTransform.localPosition.x + vec.x * speed,
                                                   rectTransform.localPosition.y + vec.y * speed );

        if( rectTransform.localPosition.x < -170 )
        {
            rectTransform.localPosition = new Vector2( -170, rectTransform.localPosition.y );
        }

        if( rectTransform.localPosition.x > 170 )
        {
            rectTransform.localPosition = new Vector2( 170, rectTransform.localPosition.y );
        }

        if( rectTransform.localPosition.y > 250 )
        {
            rectTransform.localPosition = new Vector2( rectTransform.localPosition.x, 250 );
        }

        if( rectTransform.localPosition.y < -155 )
        {
            rectTransform.localPosition = new Vector2( rectTransform.localPosition.x, -155 );
        }
    }
}
