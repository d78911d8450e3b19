/*
 * Shows stamina in the UI. Child objects act as one icon per stamina point. A child Text shows the
 * time to the next recovery, the extra stamina above the maximum, or 0 when exactly full.
 * StaminaManager calls CheckStamina after each change so the icons match the count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StaminaGauge : MonoBehaviour
{
    private Text text;
    public const int STAMINAGAUGE_MAX = 999;

    void Awake()
    {
        text = GetComponentInChildren<Text>();
        CheckStamina();
    }

    void Update()
    {
        if(StaminaManager.instance.staminaCount < StaminaManager.MAX_STAMINA_COUNT){
            // Adds one second, so 4.3 seconds left is passed on as 5.3.
            float s = ( float ) ( StaminaManager.instance.recoverTime - DateTime.Now ).TotalSeconds + 1 ;
        
            text.text = Utility.FloatToTimeText( s ) ;
        }else if(StaminaManager.instance.staminaCount > StaminaManager.MAX_STAMINA_COUNT){

            int count = StaminaManager.instance.staminaCount - StaminaManager.MAX_STAMINA_COUNT;
            // Extra stamina is capped at 999 for display only.
            if (count > STAMINAGAUGE_MAX) {
                count = STAMINAGAUGE_MAX;
            }

            text.text = "+" + count;
        }else{

            text.text = "0";
        }
    }

    public void CheckStamina(){
        Transform tf = transform;
        // Needs at least MAX_STAMINA_COUNT (5) children, one per point. For example, 3 stamina
        // shows the first 3 icons.
        for(int i = 0;i < StaminaManager.MAX_STAMINA_COUNT;i++){
            //スタミナの数分チェックを行う
            bool b = i < StaminaManager.instance.staminaCount ;

            tf.GetChild( i ).gameObject.SetActive( b ) ;
        }
	}
}
