/*
 * Keeps one persistent instance that grants a received present by its kind. Fish, nekocans, hearts
 * (added as stamina), cats or items are each credited through their own manager.
 */
using UnityEngine;

public class PresentManager : MonoBehaviour
{
    static private PresentManager _instance = null;
    static public PresentManager instance { get { return _instance; } }

    void Awake()
    {
        // A copy created when a scene loads again destroys itself, so the first instance stays the
        // only one.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

    }

    /// <summary>
    /// num is the amount. itemOrNeko is read only for NEKO and ITEM, where it is cast to the cat ID
    /// or the item kind.
    /// </summary>
    public void GetPresent(PresentData.Kind kind, int num, int itemOrNeko)
    {
        switch(kind)
        {
            case PresentData.Kind.FISH:
                PlayerDataManager.instance.GetFish(num);
                // Only the fish case calls a save step here.
                PlayerDataManager.instance.SaveFish();
                break;
            case PresentData.Kind.NEKOCAN:
                PlayerDataManager.instance.GetNekocan(num);
                break;
            case PresentData.Kind.HEART:
                StaminaManager.instance.AddStamina(num);
                break;
            case PresentData.Kind.NEKO:
                // Cats are granted one per call, num times. For example, num 3 calls GetNeko three
                // times with count 1.
                for (int i = 0; i < num; i++)
                {
                    NekoDataManager.instance.GetNeko((NekoData.NekoID)itemOrNeko, 1);
                }
                break;
            case PresentData.Kind.ITEM:
                ItemDataManager.instance.AddItem((ItemDataManager.KIND)itemOrNeko, num);
                break;
            default:
                break;
        }
    }
}
