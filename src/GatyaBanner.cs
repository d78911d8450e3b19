using UnityEngine;
using UnityEngine.UI;

public class GatyaBanner : MonoBehaviour
{
    [SerializeField]
    private GatyaButton button;

    private int _id;
    public int id
    {
        get
        {
            return _id;
        }
    }

    private int _price;
    public int price
    {
        get
        {
            return _price;
        }
    }
    /// <summary>
    /// Ticket display
    /// </summary>
    [SerializeField]
    private GameObject ticket;
    [SerializeField]
    private Text ticketText;
    [SerializeField]
    private GameObject nekocan;
    [SerializeField]
    private Text priceText;

    /// <summary>
    /// Specify the ID and link the image
    /// </summary>
    /// <param name="id">Gacha button ID</param>
    /// <param name="banner">Banner image</param>
    public void SetUp(int id, Sprite banner)
    {
        _id = id;
        // The price is always 30 cans whichever banner is set up.
        _price = 30;
        Image image = this.gameObject.GetComponent<Image>();

        // A banner shows the ticket count when the player has any tickets, otherwise the can
        // price.
        if(PlayerDataManager.instance.gatyaTicketNum > 0)
        {
            this.ticket.SetActive(true);
            this.nekocan.SetActive(false);
            ticketText.text = PlayerDataManager.instance.gatyaTicketNum.ToString();
        }
        else
        {
            this.ticket.SetActive(false);
            this.nekocan.SetActive(true);
            priceText.text = _price.ToString();
        }

        
        image.sprite = banner;
    }

    /// <summary>
    /// Processing when a button is pressed
    /// Create a gacha panel
    /// </summary>
    public void PushButton()
    {
        // The board prefab comes from the GatyaButtonMaker on this banner's parent, so the banner
        // must sit under that maker.
        GameObject gatyaBoard = FindObjectOfType<GatyaBoardMaker>().CreateBoard(transform.parent.GetComponent<GatyaButtonMaker>().gatyaBoard);
        gatyaBoard.GetComponent<GatyaBoard>().SetUp(id,price);
    }
}
