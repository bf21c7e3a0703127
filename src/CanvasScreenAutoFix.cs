/*
 * Canvases on screens narrower than 9:16 scale by width; all others scale by height.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasScreenAutoFix : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
		if(((float)Screen.width)/Screen.height < 0.5625f)
		{
			GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
		}
		else
		{
			GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
		}
	}
}
