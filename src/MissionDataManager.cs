/*
 * Registers every mission, mission group and mission page found under its "MissionPage" child. It
 * also loads their saved state and gives each mission a running index. A single shared instance
 * keeps these lookups by saveKey across scene loads, and it saves every page when the app pauses
 * or quits.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionDataManager : MonoBehaviour {

    private static MissionDataManager _instance = null;

    public static MissionDataManager instance
    {
        get { return _instance; }
    }

    bool isSetUp = false;

    Dictionary<string, MissionData> missionData;
    public List<string> missionPageKey;

    /// <summary>
    /// <para>キー: ミッショングループのセーブキー</para>
    /// <para>値:  ミッショングループの中のステータス</para>
    /// </summary>
    Dictionary<string, MissionGroup> missionGroupData;

    Dictionary<string, GameObject> missionPageData;

    void Awake()
    {
        // The first instance becomes the shared one and survives scene loads. Any later copy
        // destroys its own GameObject, so only the first hierarchy is registered.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);

            missionData = new Dictionary<string, MissionData>();
            missionGroupData = new Dictionary<string, MissionGroup>();
            missionPageKey = new List<string>();
            missionPageData = new Dictionary<string, GameObject>();

            SetUp();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void SetUp()
    {
        // This guard stops a repeated call from adding the same keys again; Dictionary.Add throws
        // on a duplicate key.
        if (isSetUp) return;

        Transform missionPage = transform.Find("MissionPage");

        // index runs across all pages and groups, so every mission gets a distinct position in
        // hierarchy order. Example: a first page with groups of 3 and 2 missions uses 0 to 4, and
        // the next page starts at 5.
        int index = 0;
        for (int ii = 0; ii < missionPage.childCount; ii++)
        {
            Transform page = missionPage.GetChild(ii);

            //ページデータを登録する
            string pageSaveKey = page.GetComponent<MissionPage>().saveKey;
            missionPageKey.Add(pageSaveKey);
            missionPageData.Add(pageSaveKey, page.gameObject);

            //ページのセーブデータをロード
            page.GetComponent<MissionPage>().LoadMissionPageForSave();

            Transform mGroup = page.Find("MissionGroup");

            for (int i = 0; i < mGroup.childCount; i++)
            {
                Transform g = mGroup.GetChild(i);

                MissionGroup mGData = g.GetComponent<MissionGroup>();
                missionGroupData.Add(mGData.saveKey, mGData);

                mGData.LoadMissionGroupForSave();

                for (int j = 0; j < g.childCount; j++)
                {
                    Transform m = g.GetChild(j);

                    string saveKey = m.GetComponent<MissionData>().saveKey;

                    m.GetComponent<MissionData>().LoadMissionDataForSave();
                    m.GetComponent<MissionData>().SetIndex(index);

                    index++;

                    // saveKey must be unique across all missions, page keys and group keys each
                    // within their own dictionary.
                    missionData.Add(saveKey, m.GetComponent<MissionData>());
                }
            }
        }

        isSetUp = true;
    }

    public Dictionary<string, GameObject> GetMissionPageDic()
    {
        return missionPageData;
    }

    public GameObject GetMissionPage(string key)
    {
        return missionPageData[key];
    }
	
    public MissionData GetMissionData(string key)
    {
        // Throws KeyNotFoundException for an unregistered key rather than returning null.
        return missionData[key];
    }

    public int GetMissionPageNum()
    {
        return missionPageData.Count;
    }

    public MissionGroup GetMissionGroup(string key)
    {
        return missionGroupData[key];
    }

    void Save()
    {
        foreach (var i in missionPageData)
        {
            i.Value.GetComponent<MissionPage>().Save();

            i.Value.GetComponent<MissionPage>().MissionGroupSave();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Saving when the app is paused, as well as on quit, writes progress at both points where
        // the application can stop.
        if (pauseStatus)
        {
            Save();
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }
}
