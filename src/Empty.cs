/*
 * Controls one letter slot of an answer word. EmptyAnswer calls Set with the letter, a reward flag
 * and a keyword flag. Set picks the background sprite and adds a star image for reward slots;
 * outside the daily challenge it also subscribes OnSuccess to GameScene.succrssAction and works
 * out how many little bubbles the slot will send out. ShowTip reveals the letter half transparent
 * with a hint animation, and ShowAnswer reveals it fully with a bounce. CheckTheme picks sprites
 * and colours from ThemeID, saved chapter progress and the current level, and runs again whenever
 * GameManager.CheckTheme fires.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Empty : MonoBehaviour
{    
    string Answer;
    public Image Img_Word;
    /// <summary>
    /// This image is created only for reward slots; ShowAnswer and ShowTip hide it.
    /// </summary>
    Image Img_star;
    bool Bo_Reward;    
    public ParticleSystem Ef_Star;
    public Animation Anim;
    int bubbleCount;    
    bool keyword;
    public Image bubble;
    public Image line;
    Image activeImg = null;
    public Image EmpthBG;
    public EmptyAnswer emptyAnswer;

    GameObject _img;

    public void Set(EmptyAnswer _emptyAnswer, string _answer, bool _reward = false, bool _keyword = false)
    {
        keyword = _keyword;
        Answer = _answer;
        emptyAnswer = _emptyAnswer;
        // Reward slots stay off until the saved progress for chapter 7 is above 1.
        if (PlayerPrefs.GetInt("Chapter7", 0) <= 1)
        {
            Bo_Reward = false;
        }
        else
        {
            Bo_Reward = _reward;
        }

        if (Bo_Reward)
        {
            EmpthBG.sprite = SpriteManager.Load(string.Format("Theme{0}/Empty_Reward.png", GameManager.ThemeID));
            // The star is a copy of Img_Word placed first among its siblings, so it draws behind
            // the letter.
            Img_star = Instantiate(Img_Word, Img_Word.transform.position, Quaternion.identity);
            Img_star.sprite = SpriteManager.Load("Empty_Star.png");
            Img_star.transform.SetParent(transform);
            Img_star.transform.localPosition = Vector3.zero;
            Img_star.transform.SetAsFirstSibling();
            Img_star.SetNativeSize();
            Img_star.enabled = true;
        }
        else
        {
            EmpthBG.sprite = SpriteManager.Load(string.Format("Theme{0}/Empty.png", GameManager.ThemeID));
        }

        if (!DailyScene.Bo_DailyChallenge)
        {
            GameScene.instance.succrssAction += OnSuccess;
            // The success scene's bubble pool is split across letters by integer division; e.g. 20
            // bubbles and 6 letters give 3 each. Each slot that still finds extraBalls above zero
            // takes one more and lowers the count.
            bubbleCount = (int)(SuccessScene.instance.littleBubbles.Count / GameScene.CurrentGameData.answerLettersCount);

            if (SuccessScene.instance.extraBalls > 0)
            {
                bubbleCount++;
                SuccessScene.instance.extraBalls--;
            }

            if (keyword)
            {
                // Keyword slots get a blinking marker: a line while chapter 5 progress is 1 or
                // less, and a bubble after that. activeImg remembers which one, and ShowAnswer
                // copies it.
                if (PlayerPrefs.GetInt("Chapter5", 0) <= 1)
                {
                    activeImg = line;
                    bubble.gameObject.SetActive(false);
                    line.gameObject.SetActive(true);
                    line.DOFade(0, 0.8f).SetLoops(-1, LoopType.Yoyo);
                }
                else
                {
                    activeImg = bubble;
                    line.gameObject.SetActive(false);
                    bubble.gameObject.SetActive(true);
                    bubble.DOFade(0, 0.8f).SetLoops(-1, LoopType.Yoyo);
                }
            }
        }
    }

    /// <summary>
    /// Runs only once, because it unsubscribes itself at the end. With a non-zero theme it fades
    /// and scales the slot out and sends bubbleCount bubbles from it; with theme 0 it only fades.
    /// </summary>
    void OnSuccess()
    {
        if (GameManager.ThemeID != 0)
        {
            Img_Word.DOFade(0, 0.2f);
            Img_Word.transform.DOScale(1.6f, 0.2f);
            if (activeImg != null)
            {
                activeImg.DOKill();
                activeImg.DOFade(0, 0.4f);
                if (_img != null)
                {
                    _img.GetComponent<Image>().DOFade(0, 0.4f);
                }
            }
            EmpthBG.DOFade(0, 0.4f);
            transform.DOScale(1.2f, 0.4f);
            for (int i = 0; i < bubbleCount; i++)
            {
                var _l = SuccessScene.instance.GetLittleBubble();
                _l.SetFrom(transform);
            }
        }
        else
        {
            EmpthBG.DOFade(0, 0.4f);
            Img_Word.DOFade(0, 0.4f);
        }
        GameScene.instance.succrssAction -= OnSuccess;
    }

    void OnDestroy()
    {
        // Unsubscribing here also covers slots that are destroyed before success fires.
        GameScene.instance.succrssAction -= OnSuccess;
    }

    void OnEnable()
    {
        // The slot stays subscribed while enabled so that theme changes restyle it.
        GameManager.CheckTheme += CheckTheme;
        CheckTheme();        
        Anim.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        GameManager.CheckTheme -= CheckTheme;
    }

    public void ShowAnswer()
    {
        if (Img_star != null)
        {
            Img_star.gameObject.SetActive(false);
            GameScene.instance.GetGoldEffect(transform.position);
        }
        if (DailyScene.Bo_DailyChallenge)
        {
            GameScene.instance.AddScoreEffect(transform.position);
        }
        // The scale starts at zero, and the chain below goes to 0.3, 0.3, 1.1, 0.8 and back to 1
        // over about 0.57 seconds.
        Img_Word.color = Color.white;
        Img_Word.transform.localScale = Vector3.zero;
        CheckTheme();
        Img_Word.enabled = true;
        // This stops any scale tween still running, such as one from ShowTip, before the bounce
        // begins.
        Img_Word.transform.DOKill();
        if (GameManager.ThemeID != 0)
        {
            Ef_Star.Play();
        }        
        Anim.gameObject.SetActive(false);
        if (PlayerPrefs.GetInt("Chapter5", 0) > 1)
        {
            EmpthBG.transform.DOShakeScale(1, 0.2f, 10, 90, true).OnComplete(() =>
            {
                EmpthBG.transform.localScale = Vector3.one;
            });
        }
        if (activeImg != null)
        {
            // The copy of the marker stays visible in white after the original fades; OnSuccess
            // fades the copy as well.
            _img = Instantiate(activeImg.gameObject, transform);
            _img.GetComponent<Image>().color = Color.white;
        }
        Img_Word.transform.DOScale(Vector3.one * 0.3f, .05f).SetEase(Ease.OutQuart).OnComplete(() =>
        {
            Img_Word.transform.DOScale(Vector3.one * 0.3f, .07f).SetEase(Ease.OutQuart).OnComplete(() =>
            {
                Img_Word.transform.DOScale(Vector3.one * 1.1f, .25f).SetEase(Ease.OutQuart).OnComplete(() =>
                {
                    Img_Word.transform.DOScale(Vector3.one * 0.8f, .1f).OnComplete(() =>
                    {
                        Img_Word.transform.DOScale(Vector3.one * 1.0f, .1f);
                    });
                });
            });
        });
    }

    public void ShowTip()
    {
        if (Img_star != null)
        {
            Img_star.gameObject.SetActive(false);
        }
        // Half alpha marks a hinted letter, and CheckTheme keeps this alpha when it sets the
        // colour.
        Img_Word.color = new Color(1, 1, 1, 0.5f);
        Img_Word.transform.localScale = Vector3.zero;
        CheckTheme();
        Img_Word.enabled = true;
        // The hint animation is skipped in the daily challenge, and Update plays it only while its
        // object is active.
        Img_Word.transform.DOScale(Vector3.one * 1.2f, 0.3f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            if (!DailyScene.Bo_DailyChallenge)
            {
                Anim.gameObject.SetActive(true);
                Anim.Play();
            }
            Img_Word.transform.DOScale(Vector3.one * 0.9f, 0.1f).SetEase(Ease.OutBack);
        });
    }

    private void CheckTheme()
    {
        int id = 0;

        // Themes 0 and 1 share letter sprites and switch folder once chapter 5 progress is above
        // 2; other themes use their own Letters2 folder.
        if (GameManager.ThemeID == 1 || GameManager.ThemeID == 0)
        {
            if (PlayerPrefs.GetInt("Chapter5", 0) <= 2)
            {
                Img_Word.sprite = SpriteManager.Load(string.Format("Theme0/Letters/{0}.png", Answer));
            }
            else
            {
                Img_Word.sprite = SpriteManager.Load(string.Format("Theme1/Letters3/{0}.png", Answer));
            }
        }
        else
        {
            Img_Word.sprite = SpriteManager.Load(string.Format("Theme{0}/Letters2/{1}.png", GameManager.ThemeID, Answer));
        }

        // The background ignores ThemeID and uses theme 0 or theme 1 art, chosen by chapter 5
        // progress.
        if (PlayerPrefs.GetInt("Chapter5", 0) <= 1)
        {
            id = 0;
        }
        else
        {
            id = 1;
        }
        if (Bo_Reward)
        {
            EmpthBG.sprite = SpriteManager.Load(string.Format("Theme{0}/Empty_Reward.png", id));
        }
        else
        {
            EmpthBG.sprite = SpriteManager.Load(string.Format("Theme{0}/Empty.png", id));
        }        

        if (GameManager.ThemeID == 0)
        {
            // CurrentLevel is split on '_', and the number after it decides the colours. In theme
            // 0, "1_3" draws the letter and background black while "1_2" draws them white;
            // int.Parse throws if there is no part after '_'.
            var str = GameScene.CurrentLevel.Split('_');
            if (int.Parse(str[1]) > 2)
            {
                Img_Word.color = new Color(0, 0, 0, Img_Word.color.a);
                EmpthBG.color = Color.black;
            }
            else
            {
                Img_Word.color = new Color(1, 1, 1, Img_Word.color.a);
                EmpthBG.color = Color.white;
            }
        }
        else
        {
            Img_Word.color = new Color(1, 1, 1, Img_Word.color.a);
            EmpthBG.color = Color.white;
        }
    }

    /// <summary>
    /// While no popup is open (LastScene is none) the hint animation plays whenever its object is
    /// active; while a popup is open it is stopped.
    /// </summary>
    void Update()
    {
        if (!Anim.isPlaying && SceneManager.LastScene == SceneManager.SceneName.none && Anim.gameObject.activeSelf)
        {
            Anim.Play();
        }
        if (Anim.isPlaying && SceneManager.LastScene != SceneManager.SceneName.none)
        {
            Anim.Stop();
        }
    }
}
