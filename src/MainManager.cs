/*
 * Keeps one MainManager per scene as a static instance and shows the leader cat's image and name.
 * On the first Awake it loads the leader from player data and runs the daily mission check. Any
 * later copy destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainManager : MonoBehaviour
{

    private static MainManager _instance = null;
    public static MainManager instance{
        get{
            return _instance;
        }
    }

    private PlayerDataManager playerDataManager;

    [SerializeField]
    private GameObject leaderImage;

    public NekoData neko;

    [SerializeField]
    private Text nekoName;

    // 広告
    public bool advertisement;


    void Awake()
    {
        if( _instance==null){
            _instance=this;

            playerDataManager = PlayerDataManager.instance;

            NekoData nekoData = NekoDataManager.instance.GetNekoData(playerDataManager.leader);
            leaderImage.GetComponent<Image>().sprite = nekoData.GetNekoImage();
            nekoName.text = nekoData.nekoName;


            advertisement=false;


            CheckDailyMission();

        }else{
            Destroy(gameObject);
        }

    }

    private void CheckDailyMission()  
    {
        DailyMissionManager.instance.CheckClear();

    }



    /// <summary>
    /// Updates player data, saves the id as an int under the leader key, then refreshes the image
    /// and name. The neko field is assigned only here, not in Awake.
    /// </summary>
    public void SetLeaderNeko(NekoData.NekoID id)
    {
        neko = NekoDataManager.instance.GetNekoData(id);
        playerDataManager.leader = id;

        SaveData.instance.Save(SaveData.LEADER_NEKO_KEY, (int)id, false);

        leaderImage.GetComponent<Image>().sprite = NekoDataManager.instance.GetNekoData(playerDataManager.leader).GetNekoImage();
        nekoName.text = neko.nekoName;
    }


    public void PushuGatyaButton()
    {
        GameManager.instance.LoadScene("Gatya", 0.3f);
    }
}
