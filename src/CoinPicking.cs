/*
 * Handles coin pickups: when this object's trigger touches an object tagged coin, the coin's
 * renderer and collider are switched off, 25 coins are added to the shared GameManager total, the
 * texts are refreshed, and a coroutine restores the coin after four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinPicking : MonoBehaviour
{

  public GameObject CoinPickImage;
  Image CoinImage;
  BoxCollider boxCol;
  MeshRenderer MeshRend;
  public Text coinCount;
  public Text CointTextMain;

  int count;

	// Use this for initialization
	void Start ()
    {
        CoinImage = CoinPickImage.GetComponent<Image>();

        this.CointTextMain.text = GameManager.Instance.Coins.ToString();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "coin")
        {
            MeshRend= col.gameObject.GetComponent<MeshRenderer>();
            boxCol = col.gameObject.GetComponent<BoxCollider>();
            boxCol.enabled = MeshRend.enabled = false;
            StartCoroutine(EnablingCoinObject(boxCol, MeshRend));
            // Turning the pickup image off and then on re-activates it even if it was already
            // showing, so its enable handling runs again.
            CoinPickImage.SetActive(false);
            CoinPickImage.SetActive(true);
            GameManager.Instance.Coins = GameManager.Instance.Coins + 25;
            CointTextMain.text = GameManager.Instance.Coins.ToString();
            this.coinCount.text = "+" + 25.ToString();
            this.CoinImage.enabled = true;
        }
    }

    /// <summary>
    /// Takes the coin's parts as arguments, so each coin still reappears even if a later pickup
    /// overwrites boxCol and MeshRend first.
    /// </summary>
    IEnumerator EnablingCoinObject(BoxCollider coinCol, MeshRenderer coinRend)
    {
        yield return new WaitForSeconds(4);
        coinCol.enabled = coinRend.enabled = true;
    }


}
