/*
 * Once isFlashed is set true, hides this object's sphere collider and mesh renderer, then eight
 * seconds later shows them again and deactivates its first child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResponingScript : MonoBehaviour {

// 风格点
private SphereCollider SpCol;
private MeshRenderer MeshRend;
public bool isFlashed;

 // Use this for initialization
	void Start () 
	{
	isFlashed = false;
    }
	
	// Update is called once per frame
	void Update ()
	{
        if(isFlashed)
		{
            // Clearing the flag first makes this block run once each time the flag is set.
            isFlashed = false;
            print(gameObject.name);
            SpCol = GetComponent<SphereCollider>();
            MeshRend = GetComponent<MeshRenderer>();
            // The components are fetched here, so EnablingObject relies on this block having run
            // first.
            SpCol.enabled = MeshRend.enabled = false;
            print("in  ResponingScript");
            StartCoroutine("EnablingObject");
        }
    }

    //延时启用
    IEnumerator EnablingObject()
    {
        yield return new WaitForSeconds(8f);
        SpCol.enabled = MeshRend.enabled = true;
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
