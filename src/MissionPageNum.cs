/*
 * Shows the mission page label as current page over total; index 0 with 5 pages reads 1/5. The
 * total is read only once, in Awake.
 */
using UnityEngine;
using UnityEngine.UI;


public class MissionPageNum : MonoBehaviour
{

    [SerializeField]
    private MissionListIconMaker missionListIconMaker;
    private int pageNum;

    [SerializeField]
    private Text text;
    
    void Awake ()
    {
        pageNum = MissionDataManager.instance.GetMissionPageNum ();    
    }
    
    // Update is called once per frame
    void Update ()
    {
        int num = missionListIconMaker.nowGroupNum+1;

        text.text = string.Empty + num +"/"+ pageNum;
    
    }
}
