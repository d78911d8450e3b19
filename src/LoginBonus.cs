/*
 * Runs the login-bonus screen. On start it advances the consecutive-login count, has
 * LoginStampChecker draw the stamp card, and grants that day's PresentData through PresentStock.
 * It then stores the count and today's date. Each frame, Update first waits StampWaitTime and
 * presses the stamp automatically, then waits StartWaitTime and enables the start button.
 */
using UnityEngine;
using System;

public class LoginBonus : MonoBehaviour
{

    private float timer = 0.0f;

    [SerializeField]
    private GameObject StartButton;

    [SerializeField]
    private GameObject StampButton;

    private int countContinueLogin;
    private PresentData[] bonus;
    private LoginStampChecker checker;

    [SerializeField]
    private int maxCountLogin = 7;

    [SerializeField]
    private float StampWaitTime = 1.0f;
    [SerializeField]
    private float StartWaitTime = 1.0f;

    // Use this for initialization
    void Start()
    {
        checker = FindObjectOfType<LoginStampChecker>();
        SetUpBonus();
        ProcessLoginBonus();

    }

    // Update is called once per frame
    void Update()
    {

        // timer is reset when the stamp is pressed, so the start button enables StartWaitTime
        // later.
        if (checker.isPushLoginStamp)
        {
            if (timer <= StartWaitTime)
            {
                timer += Time.deltaTime;
            }
            else
            {
                UnityEngine.UI.Button button = StartButton.GetComponent<UnityEngine.UI.Button>();
                if (!button.interactable)
                {
                    button.interactable = true;
                }
            }
        }
        else
        {
            // For example, with StampWaitTime 1.0 the stamp fires on the first frame after the
            // timer passes one second.
            if (timer <= StampWaitTime)
            {
                timer += Time.deltaTime;
            }
            else
            {
                StampButton startStamp = FindObjectOfType<StampButton>();
                startStamp.PushStamp();
                checker.isPushLoginStamp = true;
                timer = 0.0f;
            }
        }
    }

    void SetUpBonus()
    {
        // Collected in hierarchy order, so the first PresentData found is the reward for day one.
        bonus = this.GetComponentsInChildren<PresentData>();
    }

    void ProcessLoginBonus()
    {
        countContinueLogin = PlayerDataManager.instance.countContinueLogin;
        // For example, a stored count of 2 makes today day 3.
        countContinueLogin++;
        checker.SetUp(countContinueLogin, maxCountLogin, bonus);
        // Must run before the reset below, since it reads bonus[countContinueLogin - 1] and a
        // count of 0 would give index -1.
        GetLoginBonus();
        // After the last day the stored count returns to 0, so the next login starts again from
        // day one.
        if (countContinueLogin >= maxCountLogin)
        {
            Debug.Log("最大ログイン数まで到達したので初期化");
            countContinueLogin = 0;
        }

        PlayerPrefs.SetString("LOGINDAY", DateTime.Today.ToString());
        PlayerPrefs.Save();
        PlayerDataManager.instance.SetCountContinueLogin(countContinueLogin);
    }

    void GetLoginBonus()
    {
        PresentData dat = bonus[countContinueLogin - 1];
        dat.presentDate = System.DateTime.Now;
        PresentStock.instance.AddPresent(dat);
    }
}
