/*
 * Block that blinks by toggling its Image and BoxCollider2D together, so it is solid only while
 * visible. The first toggle comes after hideSec. After that the block stays hidden for showSec and
 * visible for hideSec, alternating for as long as the coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeBlockScript : MonoBehaviour {
	[SerializeField]
	private MainManager _mn;
	[SerializeField]
	public float showSec;
	[SerializeField]
	public float hideSec = 1.0f;

	// Use this for initialization
	private void Awake () {
		_mn = GameObject.Find("Manager").GetComponent<MainManager>();
	}
	
	private void Start () {
		StartCoroutine("CoroutineChangeDisp", hideSec);
	}
		
	IEnumerator CoroutineChangeDisp(float t) {
		var s = t;
		while (true) {
			yield return new WaitForSeconds(s);
			if (this.GetComponent<Image>().enabled) {
				this.GetComponent<Image>().enabled = false;
				this.GetComponent<BoxCollider2D>().enabled = false;
				s = showSec;
			} else {
				this.GetComponent<Image>().enabled = true;
				this.GetComponent<BoxCollider2D>().enabled = true;
				s = hideSec;
			}
		}
	}
}
