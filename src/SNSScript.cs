/*
 * Share buttons that post a fixed promotional message with the store link to Twitter or LINE
 * through SWorker's SocialWorker. urlTxt is set in Start, so posting must come after Start. If
 * Twitter reports posting as not available, OnResultTwitter opens the web tweet page in a browser
 * with the escaped message. Success and error results do nothing.
 */
using UnityEngine;
using SWorker;

public class SNSScript : MonoBehaviour {
	private string msgTxt;
	private string urlTxt;
	private string imgName = string.Empty;

	void Start () {
		urlTxt = "https://play.google.com/store/apps/details?id=selvaVel.app.drop";
	}

	public void OnTwitter() {
		SoundManager.Instance.PlaySE("decision1", 1.0f);

		msgTxt = "【運落ちゲー:黒鳩さん、落ちる】\n誰でもできちゃう簡単落ちゲー。ポッポッポ。\n" + urlTxt + "\n#ゲーム #黒鳩さん #カジュアル";
		SWorker.SocialWorker.PostTwitter(msgTxt, string.Empty, OnResultTwitter);
	}

	public void OnLine() {
		SoundManager.Instance.PlaySE("decision1", 1.0f);

		msgTxt = "【運落ちゲー:黒鳩さん、落ちる】\n誰でもできちゃう簡単落ちゲー。ポッポッポ。\n" + urlTxt;
		// No result callback is passed for LINE, so there is no browser fallback when posting
		// fails.
		SWorker.SocialWorker.PostLine(msgTxt, null, null);
	}

	public void OnResultTwitter(SocialWorkerResult res) {
		switch (res) {
		case SWorker.SocialWorkerResult.Success:
			// 投稿/送信成功
			break;
		case SWorker.SocialWorkerResult.NotAvailable:
			// 投稿できない
			Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(msgTxt));
			break;
		case SWorker.SocialWorkerResult.Error:
			// 内部エラー
			break;
		}
	}
		
}
