/*
 * Stand-in for the SocialWorker plug-in, which shares through the apps on a phone. There is no such
 * app here, so each post is answered NotAvailable where a callback is given.
 */
using System;
using UnityEngine;

namespace SWorker
{
	public class SocialWorker
	{
		public static void PostTwitter(string message, string imagePath, Action<SocialWorkerResult> onResult) => Post("Twitter", onResult);
		public static void PostLine(string message, string imagePath, Action<SocialWorkerResult> onResult) => Post("LINE", onResult);

		static void Post(string app, Action<SocialWorkerResult> onResult)
		{
			Debug.Log("SocialWorker: no " + app + " app on this device");
			if (null != onResult) onResult(SocialWorkerResult.NotAvailable);
		}
	}
}
