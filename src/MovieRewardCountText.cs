/*
 * Shows each frame how many reward movies have been played out of the allowed maximum, as
 * "played/max".
 */
using UnityEngine;
using UnityEngine.UI;


public class MovieRewardCountText : MonoBehaviour
{
	// Update is called once per frame
    void Update()
    {

        Text text = this.gameObject.GetComponent<Text>();
        text.text = AdfurikunMovieManager.instance.countPlayMovie + "/" + AdfurikunMovieManager.instance.maxCanPlayMovie;
	}
}
