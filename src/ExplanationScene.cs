/*
 * Shows a paged how-to-play panel whose pages come from two parallel five-entry arrays of titles
 * and explanations, plus images loaded as "Explanation/N.png". Opening the panel enables it, and
 * OnEnable resets the page to 1 through the CurrentPage setter, which clears the old page dot and
 * calls ShowPage. ShowPage picks which tour to show from the scene the player came from, or else
 * from the current level and saved chapter progress. It sets MaxPage for that tour and then shows
 * or hides the arrows and dots. AddPage and ReducePage, wired to the arrows, step the page through
 * the same setter.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ExplanationScene : SceneCtrl
{
    public Text Text_Title;
    public Text Text_Explanation;
    public Image Img_Content;
    public GameObject LeftArrow, RightArrow, PointsObj, FingerAnimObj;
    /// <summary>
    /// One-based page index. The setter treats 0 as "no page shown yet" and skips clearing a dot in
    /// that case.
    /// </summary>
    private int currentpage = 1;
    public Sprite Sp_Point;
    /// <summary>
    /// Page-indicator dots: dot i marks page i+1 and is highlighted by setting its overrideSprite
    /// to Sp_Point.
    /// </summary>
    public Image[] Array_Points;
    /// <summary>
    /// Page count of the tour chosen by ShowPage; a value of 1 hides the arrows and dots.
    /// </summary>
    private int MaxPage;

    public Transform Tran_Board;

    /// <summary>
    /// Indexed by page minus one, in step with Array_Explanation and with image N.png for index
    /// N-1.
    /// </summary>
    private string[] Array_Title = new string[] {
        "Form a word!",
        "Fill in the blocks",
        "Use Hint & Shuffle",
        "Extra Words",
        "Daily Challenge"
    };

    private string[] Array_Explanation = new string[] {
        "Swipe the letters in any directions to form a word.\n" +
        "Find out as many words as possible to pass the level and earn rewards!",
        "Fill in the blocks with correct words and get bonus by finding out star word!",
        "Use a hint or shuffle the letters to help you if the level is too difficult.",
        "Extra words do not belong to levels, but to Prize Box.The more extra words you find, the more coins you will get!",
        "Earn a various amount of points for different word lengths.\n" +
        "Earn enough points to enter the next level!"
    };

    public override void OpenScene()
    {
        // The board starts at zero scale and grows to ScreenHelper.size with an overshooting ease,
        // while the canvas group fades in over 0.2 seconds.
        Tran_Board.localScale = Vector3.zero;
        // Killing running tweens first stops a close that is still in progress from finishing
        // later and deactivating the panel that was just opened.
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        // SetUpdate(true) runs the tweens on unscaled time, so they play even while Time.timeScale
        // is 0.
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        // The panel is deactivated only when the fade ends, which triggers OnDisable and hides the
        // finger animation.
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }

    private void OnEnable()
    {
        // Setting the property rather than the field clears the last dot highlight and redraws, so
        // every opening starts at page 1 of the tour that fits the current context.
        CurrentPage = 1;
    }

    private void OnDisable()
    {
        FingerAnimObj.SetActive(false);
    }

    private int CurrentPage
    {
        get { return currentpage; }
        set
        {
            // Guards against index -1 when no page has been set yet.
            if (currentpage != 0)
            {
                Array_Points[currentpage - 1].overrideSprite = null;
            }
            currentpage = value;
            // ShowPage reads the new value, so it must run after the field is written.
            ShowPage();
        }
    }

    private void ShowPage()
    {
        // Branches are tested in order, so the scene the panel was opened from wins over the level
        // checks. For example, opening from Settings always gives the five-page tour, even inside
        // level 1_1.
        if (SceneManager.LastScene == SceneManager.SceneName.Settings)
        {
            this.MaxPage = 5;
            // The swipe hint animation shows only on the first page.
            this.FingerAnimObj.SetActive(this.CurrentPage == 1);
            // Example: page 3 reads index 2, "Use Hint & Shuffle", loads Explanation/3.png and
            // highlights the third dot.
            this.Text_Title.text = Array_Title[this.CurrentPage - 1];
            this.Text_Explanation.text = Array_Explanation[this.CurrentPage - 1];
            this.Img_Content.sprite = SpriteManager.Load(string.Format("Explanation/{0}.png", this.CurrentPage));
            // SetNativeSize resizes the image to the loaded sprite's own pixel size.
            this.Img_Content.SetNativeSize();
            this.Array_Points[this.CurrentPage - 1].overrideSprite = this.Sp_Point;
            // Dots 3 to 5 are shown again here, since other tours hide them.
            for (int i = 2; i < 5; i++)
            {
                this.Array_Points[i].gameObject.SetActive(true);
            }
        }
        else if (SceneManager.LastScene == SceneManager.SceneName.Daily)
        {
            this.MaxPage = 1;
            // The fixed index 4 shows the last entry, "Daily Challenge", with image 5.
            this.Text_Title.text = this.Array_Title[4];
            this.Text_Explanation.text = this.Array_Explanation[4];
            this.Img_Content.sprite = SpriteManager.Load(string.Format("Explanation/{0}.png", 5));
            this.Img_Content.SetNativeSize();
            for (int i = 2; i < 5; i++)
            {
                this.Array_Points[i].gameObject.SetActive(false);
            }
        }
        else if (SceneManager.LastScene == SceneManager.SceneName.ExtraWords)
        {
            this.MaxPage = 1;
            // The offset of 3 maps page 1 to index 3, "Extra Words", and to image 4.
            this.Text_Title.text = this.Array_Title[this.CurrentPage + 3 - 1];
            this.Text_Explanation.text = this.Array_Explanation[this.CurrentPage + 3 - 1];
            this.Img_Content.sprite = SpriteManager.Load(string.Format("Explanation/{0}.png", this.CurrentPage + 3));
            this.Img_Content.SetNativeSize();
            this.Array_Points[this.CurrentPage - 1].overrideSprite = this.Sp_Point;
            for (int i = 2; i < 4; i++)
            {
                this.Array_Points[i].gameObject.SetActive(false);
            }
        }
        else if (GameScene.CurrentLevel == "1_1" && PlayerPrefs.GetInt("Chapter1", 0) <= 1)
        {
            // Two pages: forming words, then filling blocks.
            this.MaxPage = 2;
            this.FingerAnimObj.SetActive(this.CurrentPage == 1);
            this.Text_Title.text = this.Array_Title[this.CurrentPage - 1];
            this.Text_Explanation.text = this.Array_Explanation[this.CurrentPage - 1];
            this.Img_Content.sprite = SpriteManager.Load(string.Format("Explanation/{0}.png", this.CurrentPage));
            this.Img_Content.SetNativeSize();
            this.Array_Points[this.CurrentPage - 1].overrideSprite = this.Sp_Point;
            // Dots 3 to 5 are hidden, as the Settings tour may have shown them.
            for (int i = 2; i < 5; i++)
            {
                this.Array_Points[i].gameObject.SetActive(false);
            }
        }
        else if (GameScene.CurrentLevel == "1_3" && PlayerPrefs.GetInt("Chapter1", 0) <= 3)
        {
            this.MaxPage = 1;
            this.Text_Title.text = this.Array_Title[2];
            this.Text_Explanation.text = this.Array_Explanation[2];
            this.Img_Content.sprite = SpriteManager.Load(string.Format("Explanation/{0}.png", 3));
            this.Img_Content.SetNativeSize();
        }
        else if (GameScene.CurrentLevel == "2_5" && PlayerPrefs.GetInt("Chapter2", 0) <= 5)
        {
            this.MaxPage = 1;
            // The offset of 4 maps page 1 to index 4 ("Daily Challenge") and image 5, the last
            // entry of the five-entry arrays, so this tour has one page.
            this.Text_Title.text = this.Array_Title[this.CurrentPage + 4 - 1];
            this.Text_Explanation.text = this.Array_Explanation[this.CurrentPage + 4 - 1];
            this.Img_Content.sprite = SpriteManager.Load(string.Format("Explanation/{0}.png", this.CurrentPage + 4));
            this.Img_Content.SetNativeSize();
            this.Array_Points[this.CurrentPage - 1].overrideSprite = this.Sp_Point;
            for (int i = 2; i < 6; i++)
            {
                this.Array_Points[i].gameObject.SetActive(false);
            }
        }
        else if (GameScene.CurrentLevel == "3_2" && PlayerPrefs.GetInt("Chapter3", 0) <= 2)
        {
            this.MaxPage = 1;
            this.Text_Title.text = this.Array_Title[3];
            this.Text_Explanation.text = this.Array_Explanation[3];
            this.Img_Content.sprite = SpriteManager.Load(string.Format("Explanation/{0}.png", 4));
            this.Img_Content.SetNativeSize();
        }
        // Single-page tours return here with all navigation hidden.
        if (this.MaxPage == 1)
        {
            this.LeftArrow.SetActive(false);
            this.RightArrow.SetActive(false);
            this.PointsObj.SetActive(false);
            return;
        }
        // The arrows bound the paging: page 1 hides the left arrow and the last page hides the
        // right one, since AddPage and ReducePage do not check the range themselves.
        if (this.CurrentPage == 1)
        {
            this.LeftArrow.SetActive(false);
            this.RightArrow.SetActive(true);
        }
        else if (this.CurrentPage == this.MaxPage)
        {
            this.LeftArrow.SetActive(true);
            this.RightArrow.SetActive(false);
        }
        else
        {
            this.LeftArrow.SetActive(true);
            this.RightArrow.SetActive(true);
        }
        this.PointsObj.SetActive(true);
    }

    public void Close()
    {
        TJGA.Event("Howtoplay_CloseX");
        AudioManager.PlaySound(1, false);
        // SceneManager closes the panel, which runs CloseScene and its fade-out.
        SceneManager.instance.CloseScene(SceneManager.SceneName.Explanation);
    }

    public void AddPage()
    {
        TJGA.Event("Howtoplay_Next");
        AudioManager.PlaySound(0, false);
        // Goes through the setter, so the old dot is cleared and the new page is drawn.
        CurrentPage++;
    }

    public void ReducePage()
    {
        TJGA.Event("Howtoplay_pre");
        AudioManager.PlaySound(0, false);
        CurrentPage--;
    }
}
