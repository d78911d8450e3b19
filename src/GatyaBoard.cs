using UnityEngine;
using UnityEngine.UI;

public class GatyaBoard : MonoBehaviour
{
    /// <summary>
    /// Define the type
    /// </summary>
    public enum Kind
    {
        NEKOCAN,
        TICKET
    }
    /// <summary>
    /// The type of this object
    /// </summary>
    [SerializeField]
    private Kind kind;
    /// <summary>
    /// Gacha ID
    /// </summary>
    private int id;
    [SerializeField]
    private Text price;
    [SerializeField]
    private GameObject ticketObj;
    [SerializeField]
    private GameObject nekocanObj;

    private bool prevention;
    /// <summary>
    /// Set gacha ID and price
    /// </summary>
    /// <param name="index">ID of the clicked gacha banner</param>
    /// <param name="price">Price of gachapon</param>
    public void SetUp(int index, int price)
    {
        this.id = index;
        // The label shows the can price even when the board is in ticket mode.
        this.price.text = "ねこ缶" + price + "個で";

        // The payment kind is fixed when the board opens: any ticket means the ticket is used.
        if (PlayerDataManager.instance.gatyaTicketNum > 0)
        {
            this.kind = Kind.TICKET;
            this.ticketObj.SetActive(true);
            this.nekocanObj.SetActive(false);
        }
        else
        {
            this.kind = Kind.NEKOCAN;
            this.ticketObj.SetActive(false);
            this.nekocanObj.SetActive(true);
        }
    }
    /// <summary>
    /// Call gacha processing
    /// </summary>
    public void PushYes()
    {
        // The guard stops a second press in the same frame, before Destroy takes effect, from
        // buying twice.
        if (prevention) { return; }
        FindObjectOfType<GatyaManager>().Product(this.id, this.kind);
        prevention = true;
        Destroy(gameObject);
    }
    /// <summary>
    /// Delete this 
    /// </summary>
    public void PushNo()
    {
        Destroy(gameObject);
    }
}
