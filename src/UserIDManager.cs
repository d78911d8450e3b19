/*
 * Builds and keeps a numeric user ID made from two generated parts. Awake loads the saved ID,
 * where 0 means none yet. CreateID must be called for both ID1 and ID2, and once both parts are
 * non-zero they are merged and saved. If an ID already exists, CreateID instead sets the tutorial
 * state and returns.
 */
using UnityEngine;

public class UserIDManager : MonoBehaviour
{
    private IDFactory idFactory;
    public enum IDNumber
    {
        ID1,
        ID2,
    }

    public uint userID { get; private set; }

    private uint id1;
    private uint id2;

    private const string USER_ID_KEY = "UserIDKey";

    void Awake()
    {
        idFactory = new IDFactory();
        // The default "0" means no ID has been made.
        userID = uint.Parse(SaveData.instance.LoadString(USER_ID_KEY, "0"));
        Debug.Log("ユーザーIDは" + userID + "です");
    }

    public void CreateID(IDNumber num)
    {
        //ユーザーIDがすでに作成されていたら作成しない
        if (userID != 0)
        {
            Debug.Log("ユーザーIDはすでに作成されています");
            // A saved state other than TUTORIAL_END is first set to OPENING, then the state is set
            // to TUTORIAL_END in either case.
            if (SaveData.instance.LoadInt(GameManager.TUTORIAL_STATE_KEY, -1) != (int)GameManager.TUTORIAL_STATE.TUTORIAL_END) {
                GameManager.instance.SetTutorialState(GameManager.TUTORIAL_STATE.OPENING);
            }
            GameManager.instance.SetTutorialState(GameManager.TUTORIAL_STATE.TUTORIAL_END);
            return;
        }

        uint createID = idFactory.CreateID();
        switch (num)
        {
            case IDNumber.ID1: id1 = createID; break;
            case IDNumber.ID2: id2 = createID; break;
        }
        // Works in either order; a part equal to 0 counts as not yet made.
        if (id1 != 0 && id2 != 0)
        {
            //ユーザーIDを作成する
            CreateUserID();
        }
    }

    private void CreateUserID()
    {
        //下位5桁目を全て0にしてID2とくっつける
        id1 /= 100000;
        // Zeroes ID1's lower five digits and shifts ID2 down five digits. For example, 1234567890
        // and 987654321 give 1234500000 + 9876 = 1234509876, and ID2's share is at most 42949, so
        // it fits in those digits.
        id1 *= 100000;
        Debug.Log("ID1 : " + id1);
        id2 /= 100000;
        Debug.Log("ID2 : " + id2);
        userID = id1 + id2;
        // Stored as a string because Awake reads it with LoadString and uint.Parse; Save then
        // flushes it.
        SaveData.instance.Set(USER_ID_KEY, userID.ToString());
        SaveData.instance.Save();
        Debug.Log("ユーザーIDは" + userID + "です");
    }
}
