/*
 * Runs the puzzle board from a fixed pool of ball objects, which Init creates once and then
 * recycles. Outside code calls one of ReadyUpdate, PlayUpdate, LastSkillUpdate or LastUpdate as a
 * step that reads the current frame's mouse input. Each step groups touching balls of the same cat
 * into chains, merges chains that touch, counts every pending chain down, erases the chains that
 * finish, and queues how many balls to refill. The DropBall coroutine then reactivates that many
 * pooled balls one at a time. The shared state is ballManagerList (the pool, indexed by
 * Ball.index), removableBallList (pending chains holding pool indices), and ballDropQueue guarded
 * by ballDropFlag so only one refill runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// A singleton behaviour whose CanMove and OnSwap hooks let a subclass limit which balls may be
/// dragged and react after each swap.
/// </summary>
public class BallManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run; any later BallManager destroys its own game object, so
    /// instance keeps pointing at the first one.
    /// </summary>
    private static BallManager _instance = null;
    public static BallManager instance { get { return _instance; } }

    [SerializeField] public DropBallManager dropBallManager;

    public SkillState skillState;
    /// <summary>
    /// Only SKILLTAPERASE changes behaviour here: in that state PlayUpdate sends presses to
    /// TapErase instead of the drag handlers.
    /// </summary>
    public enum SkillState
    {
        SKILLNONE   = 0,
        SKILLTAPERASE,
        SKILLFISHUP,
        SKILLSTATEMAX,
    }

    // 玉の数
    [SerializeField] private int clearNum = 5;

    // 玉
    [SerializeField] private GameObject ballPrefab;

    // 玉実体化
    public List<GameObject> ballManagerList = new List<GameObject>();

    // 主人公猫
    public NekoData leader;

    // 主人公スキルゲージ
    public int skill = 0;

    // 隣接判定用距離
    public float maxDistance = 1.2f;

    // にゃんこ爆弾
    [SerializeField] private Sprite[] bumbSprites;
    // 玉を生成する数
    [SerializeField] private int dropBallNum;
    // 選択した玉
    protected GameObject firstBall;
    // 選択した玉の画像
    [SerializeField] private GameObject tapBall;
    // 削除予定の玉
    private List<int> removableStandbyBallList = new List<int>();
    // 削除予定無限ループの元
    public List<RemovableBall> removableBallList = new List<RemovableBall>();
    // 玉を補充するフラグ
    protected bool ballDropFlag = false;
    // 玉を補充するスタックの数
    protected Queue<int> ballDropQueue = new Queue<int>();
    // にゃんこ爆弾が入った時のフラグ
    private bool endFlag = false;

    // 玉にとばすタイマー
    [SerializeField] private float delay = 1f;
    /// <summary>
    /// The longest chain erased so far, raised only by CheckConnectMax and pushed to
    /// PuzzleDataManager whenever it grows.
    /// </summary>
    public int connectMax;

    // 削除時にメモしておく玉の各猫の数
    public Dictionary<NekoData.NekoID, int> removableBallNum = new Dictionary<NekoData.NekoID, int>();

    /// <summary>
    /// The most recently started DropBall. GameOver and OnPause stop it, and ReleasePause restarts
    /// the same enumerator, so a paused refill resumes from the ball it reached instead of starting
    /// again.
    /// </summary>
    protected IEnumerator coroutine;
    // フィッシュメーカー
    [SerializeField] private GameObject fishMakerParent;
    /// <summary>
    /// Prefab that DestroyBall instantiates under fishMakerParent for each erased ball from the
    /// sixth ball of a chain onward.
    /// </summary>
    [SerializeField] private GameObject fishMaker;

    /// <summary>
    /// Default material. OnSupportBall switches it to supportMtrl on balls within swap reach of the
    /// held ball and back again every frame.
    /// </summary>
    [SerializeField] private Material normalMtrl;
    [SerializeField] private Material supportMtrl;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    // 玉生成
    public void Init()
    {
        // Resets the skill state so a new board never starts in tap-erase mode.
        skillState = SkillState.SKILLNONE;
        for (int i = 0; i < dropBallNum; i++)
        {
            // Each pooled ball gets a random z rotation between -150 and 150 degrees, so the balls
            // do not all sit at the same angle.
            GameObject neko = Instantiate(ballPrefab,
                this.transform.position,
                Quaternion.AngleAxis(Random.Range(-150f, 150f), Vector3.forward));
            neko.transform.SetParent(this.transform);
            // An inactive ball is a free slot. FindSpaceBall and DropBall rely on activeSelf as
            // the only marker of which slots are in use.
            neko.SetActive(false);
            ballManagerList.Add(neko);
            // index always matches the ball's position in the list. TapErase reads it to put the
            // tapped ball into a removable list.
            ballManagerList[i].GetComponent<Ball>().index = i;
        }
        // The item is consumed here, so it affects one board only. It lowers clearNum by one: with
        // the default of 5, chains of 4 become erasable.
        if (ItemDataManager.instance.use[ItemDataManager.KIND.ITEMCONNECT4])
        {
            ItemDataManager.instance.use[ItemDataManager.KIND.ITEMCONNECT4] = false;
            clearNum--;
        }
        InitDropBall();
    }

    private void InitDropBall()
    {
        // The leader comes from player data and is given to dropBallManager before any drop.
        // DropBall, LeaderNekoNum and EraseSEPlay all depend on both.
        var neko = NekoDataManager.instance;
        leader = neko.GetNekoData(PlayerDataManager.instance.leader);
        dropBallManager.Init(leader);
    }

    public void Ready()
    {
        // The flag is set before the coroutine starts, so ReadyUpdate and the other steps hold
        // back queued refills until this first fill finishes.
        ballDropFlag = true;
        coroutine = DropBall(dropBallNum);
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// The step used before play. There is no input and no bomb action, and DestroyBallReady erases
    /// chains without adding scores, combos, bombs, skill gauge or mission credit.
    /// </summary>
    public void ReadyUpdate()
    {
        ChainBall();
        ChainBallRemovableListForList();

        DestroyBallReady();
        BoundUpdate();

        // At most one queued refill count is started per frame, and only while no DropBall is
        // running. For example, queued counts 5 and 7 run as two separate coroutines, one after
        // the other.
        if (!ballDropFlag && ballDropQueue.Count > 0)
        {
            ballDropFlag = true;
            int num = ballDropQueue.Dequeue();
            coroutine = DropBall(num);
            StartCoroutine(coroutine);
        }
        // The per-cat erase counts are sent again every frame, even when nothing changed.
        PuzzleDataManager.instance.SetRemovableBall(removableBallNum);
    }

    /// <summary>
    /// The order matters. Input runs first so a swap made this frame is seen by ChainBall, and
    /// chains are formed and merged before DestroyBall counts them down.
    /// </summary>
    public void PlayUpdate()
    {
        if(skillState == SkillState.SKILLTAPERASE)
        {
            // In tap-erase mode any held ball is released each frame, so a drag cannot continue
            // while taps erase balls.
            OnDragEnd();
            TapErase();
        }
        else
        {
            // A press only starts a drag when nothing is held. A release ends it, and otherwise a
            // held ball is dragged on every frame.
            if (Input.GetMouseButtonDown(0) && firstBall == null) OnDragStart();
            else if (Input.GetMouseButtonUp(0)) OnDragEnd();
            else if (firstBall != null) OnDragging();
        }

        OnSupportBall();
        ChainBall();
        ChainBallRemovableListForList();

        // When an active order mission counts bomb use, balls run their mission variant of Action
        // so the bombs they fire can be credited.
        if (MissionOrderManager.instance.order && MissionOrderManager.instance.CheckCategory(MissionData.MissionKind.BUMBUSECOUNT))
            BallActionOrderMission();
        else BallAction();

        DestroyBall();
        BoundUpdate();

        if (!ballDropFlag && ballDropQueue.Count > 0)
        {
            ballDropFlag = true;
            int num = ballDropQueue.Dequeue();
            coroutine = DropBall(num);
            StartCoroutine(coroutine);
        }
        PuzzleDataManager.instance.SetRemovableBall(removableBallNum);

    }
    /// <summary>
    /// The step for the closing skill phase. It takes no input, fires every idle bomb each frame,
    /// and ends the game once CheckLastBonusEnd reports that everything has settled.
    /// </summary>
    public void LastSkillUpdate()
    {
        OnDragEnd();
        ChainBall();
        ChainBallRemovableListForList();

        DestroyBall();
        LastBonusIgnitionBumb();
        OnSupportBall();

        BoundUpdate();

        if (!ballDropFlag && ballDropQueue.Count > 0)
        {
            ballDropFlag = true;
            int num = ballDropQueue.Dequeue();
            coroutine = DropBall(num);
            StartCoroutine(coroutine);
        }

        if (CheckLastBonusEnd())
        {
            GameOver();
        }
        PuzzleDataManager.instance.SetRemovableBall(removableBallNum);
    }

    /// <summary>
    /// The step for the closing bonus phase. When it settles, control moves to the skill phase if
    /// PuzzleManager allows the skill; otherwise the game ends.
    /// </summary>
    public void LastUpdate()
    {
        OnDragEnd();
        ChainBall();
        ChainBallRemovableListForList();

        DestroyBall();
        LastBonusIgnitionBumb();
        OnSupportBall();

        BoundUpdate();

        if (!ballDropFlag && ballDropQueue.Count > 0)
        {
            ballDropFlag = true;
            int num = ballDropQueue.Dequeue();
            coroutine = DropBall(num);
            StartCoroutine(coroutine);
        }

        if (CheckLastBonusEnd())
        {
            if (PuzzleManager.instance.CheckSkill()) PuzzleManager.instance.ChangeStateLastSkill();
            else GameOver();
        }
        PuzzleDataManager.instance.SetRemovableBall(removableBallNum);
    }
    /// <summary>
    /// Fires every active bomb that is not already part of a pending chain. Because it runs every
    /// frame, bombs dropped or created during the bonus are also set off.
    /// </summary>
    private void LastBonusIgnitionBumb()
    {
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            if (!ballManagerList[i].activeSelf) continue;
            Ball ball = ballManagerList[i].GetComponent<Ball>();
            if (ball.ballKind != Ball.KIND.BUMB) continue;
            if (ball.removableFlag) continue;
            ball.actFlag = true;
            if (MissionOrderManager.instance.order && MissionOrderManager.instance.CheckCategory(MissionData.MissionKind.BUMBUSECOUNT))
                ball.ActionMission();
            else ball.Action();
        }
    }
    /// <summary>
    /// The timer is consulted only when no combo is running, no chain is pending, and no refill is
    /// waiting to start. Until then the bonus cannot end.
    /// </summary>
    public bool CheckLastBonusEnd()
    {
        if (ComboManager.instance.CheckComboCountOngoing()) return false;
        if (removableBallList.Count > 0) return false;
        // A non-empty queue with no drop running means a refill will start next frame, so the
        // board is not settled yet.
        if (ballDropQueue.Count != 0 && !ballDropFlag) return false;
        return TimerCount.instance.LastBonusTimerCountUpdate(ComboManager.instance);
    }


    // 掴んだ玉の処理
    protected void OnDragStart()
    {
        // A raycast with a zero direction acts as a point test at the cursor's world position.
        RaycastHit2D hit = Physics2D.Raycast(
            (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition),
            Vector2.zero);
        // 玉を掴む
        if (hit.collider != null)
        {
            GameObject obj = hit.collider.gameObject;
            string objectName = obj.name;
            // The name prefix tells cats from bombs. Names are set by DropBall, SetBumb and
            // ChangeNyanko.
            if (objectName.StartsWith("Neko") ||
                objectName.StartsWith("Bumb"))
            {
                // A ball already waiting to be erased cannot be picked up.
                if (obj.GetComponent<Ball>().removableFlag) return;
                if (!CanMove(obj)) return;
                firstBall = obj;
                // The held ball stays paused until a swap or OnDragEnd releases it.
                obj.GetComponent<Pause>().SetPause();
                if (skillState == SkillState.SKILLTAPERASE)
                {
                    if (firstBall.name.StartsWith("Bumb"))
                    {
                        firstBall.GetComponent<Ball>().SetActFlag(true);
                        firstBall.GetComponent<Bumb>().SetTradeBallName(obj.name);
                    }
                }
                // Shows the marker copy of the held ball at its position.
                TapBall();
            }
        }
    }

    // ドラッグして玉を入れ替える
    protected void OnDragging()
    {
        RaycastHit2D hit = Physics2D.Raycast(
            (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition),
            Vector2.zero);
        // 生成した玉の上でクリックしてない場合は処理終了
        if (hit.collider != null)
        {
            GameObject obj = hit.collider.gameObject;
            string objectName = obj.name;
            if (objectName.StartsWith("Neko") ||
                objectName.StartsWith("Bumb"))
            {
                // Hovering over the held ball itself does nothing.
                if(firstBall != obj)
                {
                    if (obj.GetComponent<Ball>().removableFlag) return;
                    if (!CanMove(obj)) return;
                    float distance = Vector2.Distance(firstBall.transform.position, obj.transform.position);
                    // Reach is maxDistance + 0.2, which is 1.4 with the default. A neighbour 1.3
                    // away swaps and one 1.5 away does not. OnSupportBall uses the same threshold,
                    // so the highlighted balls match what can be swapped.
                    if (distance < maxDistance + 0.2f)
                    {
                        // The two balls exchange world positions only; their list indices and
                        // names stay with the objects.
                        Vector3 objPos = firstBall.transform.position;
                        firstBall.transform.position = hit.transform.position;
                        hit.transform.position = objPos;
                        // Each bomb taking part in a swap is armed and told the name of the ball
                        // it was traded with, whichever side of the swap it was on.
                        if (firstBall.name.StartsWith("Bumb"))
                        {
                            firstBall.GetComponent<Ball>().SetActFlag(true);
                            firstBall.GetComponent<Bumb>().SetTradeBallName(obj.name);
                        }
                        if (objectName.StartsWith("Bumb"))
                        {
                            obj.GetComponent<Ball>().SetActFlag(true);
                            obj.GetComponent<Bumb>().SetTradeBallName(firstBall.name);
                        }
                        tapBall.SetActive(false);
                        firstBall.GetComponent<BoundAnim>().SetAnim();
                        obj.GetComponent<BoundAnim>().SetAnim();
                        firstBall.GetComponent<Pause>().ReleasePause();
                        // Clearing firstBall ends the drag after one swap, so another swap needs a
                        // new press.
                        firstBall = null;
                        OnSwap();
                        AudioManager.instance.PlaySE("07_にゃんこ移動");
                    }
                }
            }
        }
    }

    // 動かしてよい玉か(チュートリアルで制限する)
    protected virtual bool CanMove(GameObject obj) { return true; }

    // 玉を入れ替えた後の処理
    protected virtual void OnSwap() { }

    // ドラッグ終了
    protected void OnDragEnd()
    {
        // Can run every frame with nothing held; then it only hides the marker.
        tapBall.SetActive(false);
        if(firstBall != null)
        {
            firstBall.GetComponent<Pause>().ReleasePause();
            firstBall = null;
        }
    }

    // 玉生成時の処理
    protected IEnumerator DropBall(int count)
    {
        // 列が追加され、列数だけループ
        for (int i = 0; i < count; i++)
        {
            // 使われていない玉オブジェクトの位置を取得
            int id = FindSpaceBall();
            // When no pool slot is free, the loop counter is undone and the coroutine waits 0.05 s
            // before trying again, so it keeps waiting until erasures free a slot.
            if (id < 0)
            {
                i--;
                yield return new WaitForSeconds(0.05f);
                continue;
            }
            // 使われていない玉の確保、生成、位置の設定
            ballManagerList[id].SetActive(true);
            // Restores full opacity, since a reused ball may keep a changed alpha from earlier
            // use.
            ChangeColor(ballManagerList[id], 1.0f);

            // Balls reappear above the board at a random x from -2 to 2 and a random y from 5 to
            // 10.
            Vector2 pos = new Vector2(Random.Range(-2.0f, 2.0f), Random.Range(5.0f, 10.0f));
            ballManagerList[id].transform.position = pos;
            // 落とす玉の生成を行い、玉を取得
            int spriteId = dropBallManager.DropBallSelect();
            ballManagerList[id].name = "Neko" + spriteId;
            // 取得した画像に合わせて設定
            SpriteRenderer spriteObj = ballManagerList[id].GetComponent<SpriteRenderer>();
            spriteObj.sprite = dropBallManager.GetDropNekoData(spriteId).GetComponent<NekoData>().GetNekoImage();
            spriteObj.material = normalMtrl;
            ballManagerList[id].GetComponent<Ball>().Init(Ball.KIND.NEKO, spriteId, false);

            // There is a 0.05 s gap between balls, so a refill of 5 takes about a quarter of a
            // second.
            yield return new WaitForSeconds(0.05f);
        }
        // Cleared only after the whole count is placed, which allows the next queued refill to
        // start.
        ballDropFlag = false;
    }

    // 玉生成時に使用していない玉を探す
    private int FindSpaceBall()
    {
        // Returns the lowest-indexed inactive ball, or -1 when every pooled ball is in use.
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            if (!ballManagerList[i].activeSelf)
            {
                return i;
            }
        }
        return -1;
    }

    // 生成する玉の透過率を設定する
    public void ChangeColor(GameObject obj, float transparency)
    {
        SpriteRenderer spriteObj = obj.GetComponent<SpriteRenderer>();
        // Keeps the existing RGB and replaces only the alpha.
        spriteObj.color = new Color(spriteObj.color.r, spriteObj.color.g, spriteObj.color.b, transparency);
    }

    // 繋がりチェック
    protected void ChainBall()
    {
        // Every active ball's check flag is cleared first, so chains are rebuilt from scratch each
        // frame.
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            if (!ballManagerList[i].activeSelf) continue;
            ballManagerList[i].GetComponent<Ball>().SetCheckFlag(false);
        }

        // A chain can only start from an active cat that is not already pending and was not
        // reached while building an earlier chain this frame.
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            // チェックフラグが立っている場合は確認を飛ばす
            if (!ballManagerList[i].activeSelf ||
                ballManagerList[i].GetComponent<Ball>().removableFlag) continue;
            if (ballManagerList[i].GetComponent<Ball>().ballKind != Ball.KIND.NEKO) continue;
            if (ballManagerList[i].GetComponent<Ball>().checkFlag) continue;
            // A fresh list is made for each seed. The recursive ChainBall(int) adds to this same
            // field while the group grows.
            removableStandbyBallList = new List<int>();
            ballManagerList[i].GetComponent<Ball>().SetCheckFlag(true);
            removableStandbyBallList.Add(i);
            GameObject chainObj = ballManagerList[i];
            // The first ring of neighbours is found by Ball.CheckChain alone. Deeper rings, in
            // ChainBall(int), also require the same name.
            for (int j = 0; j < ballManagerList.Count; j++)
            {
                // チェック対象の玉がお互いに縦横で隣接していたら繋がり玉に登録
                if (chainObj.GetComponent<Ball>().CheckChain(ballManagerList[j], maxDistance))
                {
                    Ball obj = ballManagerList[j].GetComponent<Ball>();
                    obj.SetCheckFlag(true);
                    removableStandbyBallList.Add(j);
                    ChainBall(j);
                }
            }

            RemovableBall removableBall = new RemovableBall();
            // The group keeps the seed's ballID, which later chooses the score data and the erase
            // sound.
            removableBall.Init(removableStandbyBallList, delay, chainObj.GetComponent<Ball>().ballID, RemovableBall.KIND.NEKO);

            // 消去候補リストのチェック
            // 消去候補リストのどれかと繋がっていたらまとまる

            // 繋がっているリストを探す(なかったら-1が入る)
            int id = -1;
            // Finds the first pending chain that this group touches, if there is one.
            for (int j = 0; j < removableBallList.Count; j++)
            {
                if (removableBall.CheckChain(removableBallList[j], instance))
                {
                    id = j;
                    break;
                }
            }

            // マッチしたchainBallがなかったら
            // かつ
            // 消す数が一定以上なら
            // リストに繋がり玉のリストを登録
            if (id < 0)
            {
                // A new group is only registered at clearNum or more balls. With clearNum 5, a
                // group of 4 is left alone and checked again next frame.
                if (removableBall.removableList.Count >= clearNum)
                {
                    removableBallList.Add(removableBall);
                    for (int j = 0; j < removableBall.removableList.Count; j++)
                    {
                        GameObject removableObj = ballManagerList[removableBall.removableList[j]];
                        removableObj.GetComponent<Ball>().SetRemovable();
                    }
                }
            }
            // マッチしたchainBallがあったら
            // idのリストの最後に繋がり玉のリストのリストを繋げる
            else
            {
                // Joining a pending chain needs no minimum size; even a single touching ball is
                // added, and the pending chain keeps its own delay.
                AudioManager.instance.PlaySE("17_コネクト追加");
                for (int j = 0; j < removableBall.removableList.Count; j++)
                {
                    GameObject removableObj = ballManagerList[removableBall.removableList[j]];
                    removableObj.GetComponent<Ball>().SetRemovable();
                    removableBallList[id].removableList.Add(removableBall.removableList[j]);
                }
            }
        }
    }

    // 繋がっている玉かの確認(繋がっていたらリストを続ける)
    private void ChainBall(int index)
    {
        // Scans the whole pool for balls with the same name that touch the ball at index, and
        // recurses from each one it adds, so the group spreads through chains of neighbours.
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            Ball obj = ballManagerList[i].GetComponent<Ball>();
            GameObject targetObj = ballManagerList[i];
            // 対象が同じ見た目の玉じゃなかったら処理を飛ばす
            if (ballManagerList[index].name != targetObj.name) continue;
            if (ballManagerList[index].GetComponent<Ball>().CheckChain(targetObj, maxDistance))
            {
                obj.SetCheckFlag(true);
                removableStandbyBallList.Add(i);
                ChainBall(i);
            }
        }
    }

    // 入れ替え、削除時のアクション処理
    protected void BallAction()
    {
        // Action is called on every pooled ball, active or not.
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            ballManagerList[i].GetComponent<Ball>().Action();
        }
    }

    private void BallActionOrderMission()
    {
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            ballManagerList[i].GetComponent<Ball>().ActionMission();
        }
    }
    // 複数繋がり玉の処理(無限ため処理)
    protected void ChainBallRemovableListForList()
    {
        // 新しくリストを作成する
        List<RemovableBall> newRemovableBallList = new List<RemovableBall>();

        // チェック済みフラグを０クリア
        for (int i = 0; i < removableBallList.Count; i++)
        {
            // The check flags are reset so each pending chain is considered again this frame.
            removableBallList[i].checkFlag = false;
        }

        // チェック済みファラグが立っていなければ
        // 現在のリストをコピー
        // チェック済みフラグを立てる
        // 無いか調査
        for (int i = 0; i < removableBallList.Count; i++)
        {
            RemovableBall addList = new RemovableBall();
            // The copy is made before the check-flag test; for an entry already merged this frame
            // the copy is simply discarded.
            addList.Copy(removableBallList[i]);
            if (removableBallList[i].checkFlag) continue;
            // ボム結合連鎖は次のチェックができないので次へ
            if (removableBallList[i].listKind != RemovableBall.KIND.NEKO)
            {
                // Bomb and skill lists are passed through unmerged, because they are not merged by
                // adjacency.
                newRemovableBallList.Add(addList);
                removableBallList[i].checkFlag = true;
                continue;
            }
            // Only later entries are compared, since earlier ones were either handled already or
            // merged into an earlier copy.
            for (int j = i + 1; j < removableBallList.Count; j++)
            {
                // A merged chain takes the shorter remaining delay: chains at 0.4 and 0.9 become
                // one chain at 0.4, holding the indices of both.
                if (removableBallList[j].checkFlag) continue;
                // 繋がっていなければ次へ
                if (!removableBallList[i].CheckChain(removableBallList[j], instance)) continue;
                // 減りが早い方に合わせる
                if (addList.delay > removableBallList[j].delay)
                    addList.delay = removableBallList[j].delay;
                // 繋がりリストを結合
                for (int k = 0; k < removableBallList[j].removableList.Count; k++)
                    addList.removableList.Add(removableBallList[j].removableList[k]);
                // 繋がっている玉同士の場合、再起でまたほかとの繋がっているか調べる
                ChainBallRemovableListForList(addList, j);
                // チェック済みフラグを立てる
                removableBallList[j].checkFlag = true;
            }
            // Flagging the merged entries keeps them out of the new list, so each absorbed chain
            // survives only inside the copy it joined.
            removableBallList[i].checkFlag = true;
            newRemovableBallList.Add(addList);
        }
        // リストをクリア
        removableBallList.Clear();
        // リストを新規に登録
        removableBallList = new List<RemovableBall>(newRemovableBallList);
    }

    // 無限ループチェック、複数繋がりの場合の再起を行う
    private void ChainBallRemovableListForList(RemovableBall removableBall, int id)
    {
        // idが調査した対象のため+1して、最後まで繰り返し
        for (int i = id + 1; i < removableBallList.Count; i++)
        {
            // 結合済みなら次へ
            if (removableBallList[i].checkFlag) continue;
            // 繋がっていなければ次へ
            if (!removableBallList[id].CheckChain(removableBallList[i], instance)) continue;
            // 減りが早い方に合わせる
            if (removableBall.delay > removableBallList[i].delay)
                removableBall.delay = removableBallList[i].delay;
            // 繋がりリストを結合
            for (int j = 0; j < removableBallList[i].removableList.Count; j++)
                removableBall.removableList.Add(removableBallList[i].removableList[j]);
            // 繋がっている玉同士の場合、再起でまたほかとの繋がっているか調べる
            ChainBallRemovableListForList(removableBall, i);
            // チェック済みフラグを立てる
            removableBallList[i].checkFlag = true;
        }
    }

    // 削除予定の玉の処理　無限ループリストから呼ばれている
    protected void DestroyBallReady()
    {
        // This local list shadows the field of the same name.
        List<RemovableBall> removableStandbyBallList = new List<RemovableBall>();
        List<RemovableBall> stackRemovableStandbyBallList = new List<RemovableBall>();

        // 削除予定リストのカウントダウン
        for (int i = 0; i < removableBallList.Count; i++)
        {
            // 無限ループリストから何番目の玉かを総す
            int count = 0;

            // 無限ループリストからカウントダウンを行う
            // 削除実行フラグが立っていたら削除する
            // countdownを実行したうえで、削除実行フラグが立っていなかったら
            // スタックリストに入れて再度処理させる
            removableBallList[i].CountDown(false);
            // CountDown advances the timer and sets flag when the chain is due. Due chains are
            // erased now; the rest are carried over to the next frame.
            if (removableBallList[i].flag)
            {
                removableStandbyBallList.Add(removableBallList[i]);
                // 消去対象玉の削除処理
                count = 0;
                while (count < removableBallList[i].removableList.Count)
                {
                    Ball ball = ballManagerList[removableBallList[i].removableList[count]].GetComponent<Ball>();
                    ball.Erase(removableBallList[i].listKind);
                    count++;
                }
            }
            else
                stackRemovableStandbyBallList.Add(removableBallList[i]);
        }

        for (int i = 0; i < removableStandbyBallList.Count; i++)
        {
            EraseSEPlay(removableStandbyBallList[i]);
            int num = removableStandbyBallList[i].removableList.Count;
            // In this phase the whole chain length is refilled, because no bomb takes up a slot.
            ballDropQueue.Enqueue(num);

        }

        // The pending list is replaced by the chains that were not yet due.
        removableBallList.Clear();
        removableBallList = new List<RemovableBall>(stackRemovableStandbyBallList);
    }

    // 削除予定の玉の処理
    private void DestroyBall()
    {
        List<RemovableBall> removableStandbyBallList = new List<RemovableBall>();
        List<RemovableBall> stackRemovableStandbyBallList = new List<RemovableBall>();

        // 削除予定リストのカウントダウン
        for (int i = 0; i < removableBallList.Count; i++)
        {
            // 無限ループリストから何番目の玉かを総す
            int count = 0;

            // 無限ループリストからカウントダウンを行う
            // 削除実行フラグが立っていたら削除する
            // countdownを実行したうえで、削除実行フラグが立っていなかったら
            // スタックリストに入れて再度処理させる
            removableBallList[i].CountDown(false);
            if (removableBallList[i].flag)
            {
                removableStandbyBallList.Add(removableBallList[i]);
                // 消去対象玉の削除処理
                count = 0;
                while (count < removableBallList[i].removableList.Count)
                {
                    Ball ball = ballManagerList[removableBallList[i].removableList[count]].GetComponent<Ball>();
                    // From the sixth ball onward each erased ball spawns a fish maker with its
                    // position in the chain. A chain of 7 spawns makers for 6 and 7.
                    if (count >= 5)
                        CreateFishMaker(count + 1, ball.transform.position);
                    // The last ball of the chain shows the effect with the chain's length.
                    if (count == removableBallList[i].removableList.Count - 1)
                    {
                        GameObject connectEffect = FindObjectOfType<EffectMaker>().AddEffectReturn(EffectManager.EffectID.CONNECTNUM, ball.transform.position);
                        connectEffect.GetComponent<ConnectCountEffect>().SetUp(removableBallList[i].removableList.Count);
                    }
                    ball.Erase(removableBallList[i].listKind);
                    if (MissionOrderManager.instance.order)
                        AddRemovableBallNumOrderMission(ball);
                    else AddRemovableBallNum(ball);
                    count++;
                }
                // When a cat or skill-bomb chain of 7 or more is erased, its last ball, already
                // erased above, is brought back as a bomb by AddBumb.
                if (removableBallList[i].removableList.Count >= 7)
                    if (removableBallList[i].listKind == RemovableBall.KIND.NEKO ||
                        removableBallList[i].listKind == RemovableBall.KIND.SKILLADDBUMB)
                        AddBumb(removableBallList[i].removableList.Count, ballManagerList[removableBallList[i].removableList[count - 1]], removableBallList[i].removableList[count - 1]);
            }
            else
                stackRemovableStandbyBallList.Add(removableBallList[i]);
        }
        for (int i = 0; i < removableStandbyBallList.Count; i++)
        {
            EraseSEPlay(removableStandbyBallList[i]);
            int num = removableStandbyBallList[i].removableList.Count;
            CheckConnectMax(num);
            if (removableStandbyBallList[i].listKind == RemovableBall.KIND.NEKO ||
                        removableStandbyBallList[i].listKind == RemovableBall.KIND.SKILLADDBUMB)
            {
                // The bomb keeps one slot filled, so one ball fewer is refilled; erasing 8 refills
                // 7.
                if (num >= 7) num--;
            }
            ballDropQueue.Enqueue(num);
            // コンボの追加
            ComboManager.instance.AddCombo();
            // スコアの加算
            if (removableStandbyBallList[i].listKind == RemovableBall.KIND.NEKO)
            {
                // Cat chains score with the cat's data; all other kinds score by count only.
                NekoData nekoData = dropBallManager.GetDropNekoData(removableStandbyBallList[i].ballID);
                ScoreManager.instance.AddScore(removableStandbyBallList[i].removableList.Count, true, nekoData);
            }
            else ScoreManager.instance.AddScore(removableStandbyBallList[i].removableList.Count, false, null);
            // 主人公ボーナスの追加
            // For every erased cat that matches the leader, the skill gauge goes up by one. This
            // happens only in PLAY, so bonus clears never fill it.
            num = LeaderNekoNum(removableStandbyBallList[i]);
            if (PuzzleManager.instance.state == PuzzleManager.STATE.PLAY)
            {
                skill += num;
            }
        }
        removableBallList.Clear();
        removableBallList = new List<RemovableBall>(stackRemovableStandbyBallList);
    }

    // 消えた玉のうちリーダーと同じネコの数
    protected int LeaderNekoNum(RemovableBall removableBall)
    {
        // A cat counts only when its drop data is the same NekoData object as the leader; bombs
        // are skipped.
        int num = 0;
        for (int j = 0; j < removableBall.removableList.Count; j++)
        {
            Ball ball = ballManagerList[removableBall.removableList[j]].GetComponent<Ball>();
            if (ball.ballKind == Ball.KIND.NEKO)
            {
                NekoData nekoData = dropBallManager.GetDropNekoData(ball.ballID);
                if (nekoData == leader) num++;
            }
        }
        return num;
    }

    // リストに削除した玉の各数を格納する処理
    private void AddRemovableBallNum(Ball ball)
    {
        // Only cats are counted, per NekoID; erased bombs are not counted.
        if (ball.ballKind == Ball.KIND.NEKO)
        {
            var nekoData = dropBallManager.GetDropNekoData(ball.ballID);
            NekoData.NekoID nekoKind = nekoData.id;
            removableBallNum[nekoKind]++;
        }
    }

    private void AddRemovableBallNumOrderMission(Ball ball)
    {
        if (ball.ballKind == Ball.KIND.NEKO)
        {
            var nekoData = dropBallManager.GetDropNekoData(ball.ballID);
            // During an order mission each erased cat also gives one unit of erase credit.
            NekoEraseMission(nekoData, 1);
            NekoData.NekoID nekoKind = nekoData.id;
            removableBallNum[nekoKind]++;
        }
    }

    private void AddBumb(int num, GameObject obj, int id)
    {
        // Chain length picks the bomb: 7 makes a sphere, 8–9 horizontal, 10–11 time, 12 vertical,
        // and 13 or more a rainbow. An 11-ball chain gives TIME.
        if (num >= 13)
        {
            SetBumb(obj, (int)Bumb.Kind.RAINBOW);
            return;
        }
        if (num >= 12)
        {
            SetBumb(obj, (int)Bumb.Kind.VIRTICAL);
            return;
        }
        if (num >= 10)
        {
            SetBumb(obj, (int)Bumb.Kind.TIME);
            return;
        }
        if (num >= 8)
        {
            SetBumb(obj, (int)Bumb.Kind.HORIZONTAL);
            return;
        }
        if (num >= 7)
        {
            SetBumb(obj, (int)Bumb.Kind.SPHERE);
            return;
        }
    }

    /// <summary>
    /// SpriteID is used both as the bomb kind and as the index into bumbSprites. The "Bumb" name
    /// and kind keep the ball out of cat chaining.
    /// </summary>
    public void SetBumb(GameObject obj, int SpriteID)
    {
        obj.SetActive(true);
        Ball ball = obj.GetComponent<Ball>();
        ball.Init(Ball.KIND.BUMB, SpriteID, false);
        ChangeColor(obj, 1.0f);
        obj.name = "Bumb" + SpriteID;
        SpriteRenderer spriteObj = obj.GetComponent<SpriteRenderer>();
        spriteObj.sprite = bumbSprites[SpriteID];
    }

    public void GameOver()
    {
        // Stops the refill, deactivates and resets every pooled ball, and clears all queues and
        // pending chains, so nothing carries on after the hand-off to score, combo and scene
        // change.
        StopCoroutine(coroutine);
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            ballManagerList[i].SetActive(false);
            ballManagerList[i].GetComponent<Ball>().SetCheckFlag(false);
            ballManagerList[i].GetComponent<Ball>().SetRemovableFlag(false);
        }
        removableStandbyBallList.Clear();
        removableBallList.Clear();
        ballDropQueue.Clear();
        ScoreManager.instance.GameOver();
        ComboManager.instance.GameOver();
        FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.NYANCONEWIPE);
        PuzzleManager.instance.ChangeState(PuzzleManager.STATE.SCENECHANGE);
    }

    // ポーズ時の処理
    public void OnPause()
    {
        // Every ball is paused and the refill coroutine is stopped; ReleasePause undoes both.
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            ballManagerList[i].GetComponent<Pause>().SetPause();
        }
        StopCoroutine(coroutine);
    }

    // ポーズの画面復帰
    public void ReleasePause()
    {
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            ballManagerList[i].GetComponent<Pause>().ReleasePause();
        }
        StartCoroutine(coroutine);
    }

    private void EraseSEPlay(RemovableBall list)
    {
        // Looks up the chain's cat for every kind. Only cat chains use that cat's sound, while
        // skill chains play the leader's.
        NekoData nekoData = dropBallManager.GetDropNekoData(list.ballID);
        switch (list.listKind)
        {
            case RemovableBall.KIND.NEKO:
                AudioManager.instance.PlaySE(nekoData.wSoundFile);
                break;
            case RemovableBall.KIND.BUMB:
                AudioManager.instance.PlaySE("09_ボム使用");
                break;
            case RemovableBall.KIND.SKILL:
            case RemovableBall.KIND.SKILLADDBUMB:
                AudioManager.instance.PlaySE(leader.wSoundFile);
                break;
        }
    }

    // 掴んだ玉と入れ替えるボールの位置に表示させるボール　新しい玉は画面外にあるため用意した。
    private void TapBall()
    {
        // The marker copies the held ball's position, rotation and sprite. It is hidden again on a
        // swap or when the drag ends.
        tapBall.SetActive(true);
        tapBall.transform.position = firstBall.transform.position;
        tapBall.transform.rotation = firstBall.transform.rotation;
        SpriteRenderer spriteObj = tapBall.GetComponent<SpriteRenderer>();
        spriteObj.sprite = firstBall.GetComponent<SpriteRenderer>().sprite;
    }

    /// <summary>
    /// Hides the held-ball marker.
    /// </summary>
    public void Finish()
    {
        tapBall.SetActive(false);
    }

    private void CreateFishMaker(int connect, Vector2 position)
    {
        GameObject obj = Instantiate(fishMaker, Vector2.zero, Quaternion.identity);
        // Parented without keeping its world position, then placed at the ball's world position
        // with its scale reset to 1.
        obj.transform.SetParent(fishMakerParent.transform, false);
        RectTransform rectTransform = obj.GetComponent<RectTransform>();
        rectTransform.position = new Vector2(position.x, position.y);
        rectTransform.localScale = new Vector3(1f, 1f, 1f);
        obj.GetComponent<FishMaker>().SetUp(connect);
    }

    /// <summary>
    /// Only active balls advance their bounce animation.
    /// </summary>
    protected void BoundUpdate()
    {
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            if (!ballManagerList[i].activeSelf) continue;
            ballManagerList[i].GetComponent<BoundAnim>().BoundUpdate();
        }
    }

    /// <summary>
    /// Materials are reset every frame. Pending balls, and all balls when nothing is held, use the
    /// normal material; otherwise balls within 1.4 of the held ball, including the held ball itself
    /// at distance 0, are highlighted.
    /// </summary>
    private void OnSupportBall()
    {
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            if (!ballManagerList[i].activeSelf) continue;
            // 削除対象又は入れ替え対象でなければ通常マテリアル
            if (ballManagerList[i].GetComponent<Ball>().removableFlag)
            {
                ballManagerList[i].GetComponent<SpriteRenderer>().material = normalMtrl;
                continue;
            }
            if (firstBall == null)
            {
                ballManagerList[i].GetComponent<SpriteRenderer>().material = normalMtrl;
                continue;
            }
            float distance = Vector2.Distance(firstBall.transform.position, ballManagerList[i].transform.position);
            if (distance < maxDistance + 0.2f)
            {
                // 入れ替え対象にされた場合、マテリアルのセットを送る
                ballManagerList[i].GetComponent<SpriteRenderer>().material = supportMtrl;
            }
            else
            {
                ballManagerList[i].GetComponent<SpriteRenderer>().material = normalMtrl;
            }
        }
    }

    private void CheckConnectMax(int connect)
    {
        // Each erased chain's length is credited to a connect-count mission, whether or not it is
        // a new record.
        if (MissionOrderManager.instance.order && MissionOrderManager.instance.CheckCategory(MissionData.MissionKind.CONNECTNUM))
            MissionOrderManager.instance.orderMission.AddNormaConnectNum(connect);
        if (connectMax < connect)
        {
            connectMax = connect;
            PuzzleDataManager.instance.SetConnectMax(connectMax);
        }
    }
    private void TapErase()
    {
        // 掴む
        if (Input.GetMouseButtonDown(0))
        {
            // Works only on the frame the button goes down, so holding the button does not erase
            // more balls.
            RaycastHit2D hit = Physics2D.Raycast(
                (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition),
                Vector2.zero);
            // 玉を掴む
            if (hit.collider != null)
            {
                GameObject obj = hit.collider.gameObject;
                string objectName = obj.name;
                if (objectName.StartsWith("Neko"))
                {
                    if (obj.GetComponent<Ball>().removableFlag) return;
                    // A tapped cat becomes a one-ball SKILL chain with a 0.1 delay and ballID 0.
                    // It is never merged with neighbours and is erased by the normal countdown.
                    removableStandbyBallList = new List<int>();
                    removableStandbyBallList.Add(obj.GetComponent<Ball>().index);
                    RemovableBall removableBall = new RemovableBall();
                    removableBall.Init(removableStandbyBallList, 0.1f, 0, RemovableBall.KIND.SKILL);
                    removableBallList.Add(removableBall);
                    obj.GetComponent<Ball>().SetRemovable();
                }
                else if (objectName.StartsWith("Bumb"))
                {
                    if (obj.GetComponent<Ball>().removableFlag) return;
                    // A tapped bomb is only armed here; it fires through the Action calls later in
                    // the same PlayUpdate.
                    obj.GetComponent<Ball>().SetActFlag(true);
                }
            }
        }
    }

    /// <summary>
    /// Turns any pooled ball into the given cat, reactivating it and resetting opacity, name,
    /// sprite, material and kind, so it can chain like a dropped cat.
    /// </summary>
    public void ChangeNyanko(GameObject obj, NekoData nekoData)
    {
        obj.SetActive(true);
        ChangeColor(obj, 1.0f);
        int spriteId = dropBallManager.GetId(nekoData);
        obj.name = "Neko" + spriteId;
        SpriteRenderer spriteObj = obj.GetComponent<SpriteRenderer>();
        spriteObj.sprite = nekoData.GetNekoImage();
        spriteObj.material = normalMtrl;
        obj.GetComponent<Ball>().Init(Ball.KIND.NEKO, spriteId, false);
    }

    private void NekoEraseMission(NekoData nekoData, int num)
    {
        MissionData missionData = MissionOrderManager.instance.orderMission;
        // Only the two cat-erase mission kinds receive credit; other kinds ignore it.
        switch (missionData.kind)
        {
            case MissionData.MissionKind.NEKOERASE:
            case MissionData.MissionKind.NEKOERASECATEGORY:
                missionData.AddNormaNekoErase(nekoData, num);
                break;
        }
    }
}
