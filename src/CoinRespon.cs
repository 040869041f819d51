/*
 * Lets a coin hide and respawn itself: when CoinPicked becomes true, the next Update clears the
 * flag and disables the coin's collider and renderer, and a coroutine re-enables both four seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinRespon : MonoBehaviour
{
    BoxCollider boxCol;
    MeshRenderer MeshRend;
    public bool CoinPicked;
	// Use this for initialization
	void Start ()
    {
        CoinPicked = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if(CoinPicked == true)
        {
            print("In Coin Respon");
            CoinPicked = false;
            print(this.gameObject.name);
            MeshRend = gameObject.GetComponent<MeshRenderer>();
            boxCol = gameObject.GetComponent<BoxCollider>();
            boxCol.enabled = MeshRend.enabled = false;
            // Started by name, so this string must match the coroutine method's name exactly.
            StartCoroutine("EnablingCoinObject");
        }
	}

    IEnumerator EnablingCoinObject()
    {
        yield return new WaitForSeconds(4);
        boxCol.enabled = MeshRend.enabled = true;
    }
}
