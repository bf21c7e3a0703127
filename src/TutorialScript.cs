/*
 * Shows one tutorial page at a time. The field nowPage selects the page text from the tutorial
 * dictionary and the sprite "tutorial_N" from the tutorial atlas. It also decides which arrows
 * show and which pager dot is lit. Each arrow tap changes nowPage and reruns the whole refresh in
 * InitDisp. Reaching maxPage sets the game-wide IsTutorial flag, and only then is the close button
 * shown. Closing sets an animator bool, and FinishAnimation destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;

public class TutorialScript : MonoBehaviour {    
    [SerializeField] private GameObject _arrowObj;
    [SerializeField] private GameObject _pagerObj;
    [SerializeField] private GameObject _textObj;
    [SerializeField] private GameObject _imageObj;
    [SerializeField] public int maxPage;

    /// <summary>
    /// Pages are 1-based, and that one number must match the dictionary keys, the sprite name
    /// suffixes and the pager child names.
    /// </summary>
    private int nowPage = 1;

	// Use this for initialization
	void Start () {
        InitDisp();
	    
	}

    private void InitDisp()
    {
        SoundManager.Instance.PlaySE("decision1", 1f);
        InitContents();
        // This must run before the close-button check below: on the last page it sets IsTutorial,
        // so the button appears on that same refresh.
        InitArrow();
        InitPager();

        //初回表示時チュートリアルが終了していない場合、閉じるボタンを無効
        if ( ! GameData.Instance.IsTutorial )
        {
            transform.FindChild("Contents/Close").gameObject.SetActive( false );
        }
        else
        {
            transform.FindChild("Contents/Close").gameObject.SetActive( true );
        }
    }

    private void InitContents()
    {
        Dictionary<int, TutorialData.Param> dataDic = GameData.Instance.GetTutorialDic();

        // Only the entry whose key equals nowPage is used; if no key matches, the text from the
        // previous page stays on screen.
        foreach (var data in dataDic)
        {            
            if (nowPage == data.Key)
            {
                _textObj.GetComponent<Text>().text = data.Value.text;
            }
        }
        // 画像処理

        SetAtlasSprite.SetSprite(_imageObj, "UI/TutorialAtlas", "tutorial_" + nowPage.ToString());
    }

    private void InitArrow()
    {
        //last page
        if (maxPage == nowPage)
        {
            // The flag is never cleared here, so once set, later visits keep the close button
            // visible on every page.
            _arrowObj.transform.FindChild("Prev").gameObject.SetActive(true);
            _arrowObj.transform.FindChild("Next").gameObject.SetActive(false);
            //最終ページが表示されたらチュートリアル看破フラグON
            if ( ! GameData.Instance.IsTutorial )
            {
                GameData.Instance.IsTutorial = true;
            }
        }
        //first page
        else if (nowPage == 1)
        {
            _arrowObj.transform.FindChild("Prev").gameObject.SetActive(false);
            _arrowObj.transform.FindChild("Next").gameObject.SetActive(true);                        
        }
        //others
        else
        {
            _arrowObj.transform.FindChild("Prev").gameObject.SetActive(true);
            _arrowObj.transform.FindChild("Next").gameObject.SetActive(true);                        
        }              
    }

    private void InitPager()
    {
        foreach (Transform child in _pagerObj.transform)
        {
            // Every pager child must be named by its page number, e.g. "3"; Int32.Parse throws on
            // any other name.
            if (nowPage == System.Int32.Parse(child.gameObject.name))
            {
                child.gameObject.GetComponent<Image>().color = Color.white;
            }
            else
            {
                child.gameObject.GetComponent<Image>().color = Color.black;
            }
            
        }
    }

    public void OnArrow(string direction)
    {
        Debug.Log("tap arrow");
        // Any value other than "Next" goes back one page; staying within 1..maxPage depends on
        // InitArrow hiding Prev on page 1 and Next on the last page.
        if (direction.Equals("Next"))
        {
            nowPage += 1;
        }
        else
        {
            nowPage -= 1;
        }
        InitDisp();
    }

    public void OnClose()
    {
        SoundManager.Instance.PlaySE("cancel2", 1f);
        GetComponent<Animator>().SetBool("status", true);
    }

    public void FinishAnimation()
    {
        Destroy(gameObject);
    }
}
