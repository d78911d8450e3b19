/*
 * Owns the main screen's balls. Awake takes the first num children as balls and sets them up from
 * the usable cats, with the leader removed. Update runs pairwise collision between active balls.
 * tapNekoBall is the shared record of which ball is held, written by each MainNekoBall's touch
 * handling.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainNekoBallManager : MonoBehaviour
{
    [SerializeField]
    private GameObject baseObj;
    private List<GameObject> nekoBall;
    public MainNekoBall tapNekoBall;
    [SerializeField]private int num = 1;
    [SerializeField]public PresentData.Kind[] presentKind;
    [SerializeField]public float[] presentProbability;

    private float offsetX = -130;

    private float offsetY = 180;

    [SerializeField]public GameObject movieBoard;
    [SerializeField]public GameObject nekoPresentBoard;

    [SerializeField] public MainMenu mainMenu;

    void Awake()
    {
        // The manager is deactivated until the tutorial has ended, but the setup below still runs.
        if( GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END )
        {
            gameObject.SetActive( false );
        }
        nekoBall = new List<GameObject>();
        List<NekoData.NekoID> useNeko = NekoDataManager.instance.GetCanUseNekoData();
        useNeko.Remove( PlayerDataManager.instance.leader );
        // This requires at least num children, and ball order follows child order.
        for( int i = 0; i < num; i++ )
        {
            GameObject obj = transform.GetChild( i ).gameObject;
            nekoBall.Add( obj );
        }

        for( int i = 0; i < nekoBall.Count; i++ )
        {
            GameObject obj = nekoBall[i];
            // Ball 0 always gets the leader, and the last ball always gets SetUp. Middle balls
            // draw cats until the list is empty and are hidden after that. With num 5 and two
            // spare cats, balls 1 and 2 get cats, ball 3 is hidden and ball 4 is set up.
            if( i == 0 )
            {
                obj.GetComponent<MainNekoBall>().SetUp( i, useNeko );
            }
            else if( i == num - 1 )
            {
                obj.GetComponent<MainNekoBall>().SetUp( i, useNeko );
                break;
            }
            else if( useNeko.Count <= 0 )
            {
                obj.SetActive( false );
            }
            else
            {
                obj.GetComponent<MainNekoBall>().SetUp( i, useNeko );
            }
        }
    }

    void Update()
    {
        for( int i = 0; i < num; i++ )
        {
            GameObject obj = nekoBall[i];
            if( !obj.activeSelf )
            {
                continue;
            }
            // The held ball is skipped as the first ball but can still be the second, so other
            // balls still bounce off it. Each pair is checked in both orders.
            if( tapNekoBall == obj.GetComponent<MainNekoBall>() )
            {
                continue;
            }
            for( int k = 0; k < num; k++ )
            {
                if( i == k )
                {
                    continue;
                }
                GameObject obj2 = nekoBall[k];
                if( !obj2.activeSelf )
                {
                    continue;
                }
                CheckHitMainNekoBall( nekoBall[i], nekoBall[k] );
            }
        }
    }


    //通常状態の当たり処理
    private void CheckHitMainNekoBall( GameObject ball1, GameObject ball2 )
    {


        float dist = Vector2.Distance( ball1.transform.position, ball2.transform.position );
        // Overlap means the distance is less than the two ranges summed, which is 1 world unit
        // with the default 0.5 each. ball1 is then placed exactly 1 unit from ball2 along their
        // separation.
        if( dist < ball1.GetComponent<MainNekoBall>().range + ball2.GetComponent<MainNekoBall>().range )
        {
            Vector2 vec = ball1.transform.position - ball2.transform.position;
            vec.Normalize();
            ball1.transform.position = ( Vector2 )ball2.transform.position + vec * 1;


            if( tapNekoBall != ball1.GetComponent<MainNekoBall>() )
            {
                ball1.GetComponent<MainNekoBall>().BoundBall( vec );
            }

            // This is recomputed after ball1 moved and left unnormalized, because BoundBall
            // normalizes it.
            vec = ball2.transform.position - ball1.transform.position;

            if( tapNekoBall != ball2.GetComponent<MainNekoBall>() )
            {
                ball2.GetComponent<MainNekoBall>().BoundBall( vec );
            }
        }
    }

    //ネコ缶取得判定受取
    public bool CheckPresentNekoFlag()
    {
        return mainMenu.menuButtonManager.GetComponent<MainButtonManager>().CheckPresentNekoFlag();
    }
}
