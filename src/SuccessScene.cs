/*
 * Drives the win screen shown after a level is cleared, branching between daily-challenge and
 * chapter play. In daily mode it raises the daily level, pays its gold and shows the daily panel.
 * In chapter mode CheckChapter moves saved progress and GameScene.CurrentLevel on to the next
 * level, fills a row of level items through SetLevelItems, and when a chapter is finished may fly
 * a shell to shellTarget and open the gold reward. Continue ignores taps until the 1.5-second
 * delay, the shell animation and the gift animation have all ended, then builds the next level.
 * The class also keeps a pool of LittleBubble objects from successLetters, which GetLittleBubble
 * hands out at random without repeats.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SuccessScene : SceneCtrl
{
    /// <summary>
    /// Set in Awake; OnLevelBuild reads littleBubbles through it.
    /// </summary>
    public static SuccessScene instance;
    public Transform Title;
    public Transform Tran_Tip;
    public Transform Tran_Title;
    public GameObject ChapterGift;
    public GameObject GiftObj;
    public GameObject GoldTipObj;
    public Animation Anim_Gift;
    public DailyData DD;
    public Image Img_Title;
    public Sprite Sp_Chapter;
    public Sprite Sp_Daily;
    int RewardGold;
    public Text Text_Reward;
    public Text Text_ChapterReward;
    public Text Text_Tip;
    public Text Text_GoldTip;
    public SuccessLetter[] successLetters;
    public List<LittleBubble> littleBubbles;
    /// <summary>
    /// Indices into littleBubbles not yet handed out by GetLittleBubble; OnLevelBuild refills it
    /// with 0 to Count-1.
    /// </summary>
    public List<int> bubbleIndex;
    bool Bo_OpenGift;
    public FreeGoldTipScene fgt;
    public Transform levelRoot;
    public LevelItem levelPrefab;
    public RectTransform shellTarget;
    public int extraBalls;
    /// <summary>
    /// False for the first 1.5 seconds of each showing so an early tap cannot skip the screen.
    /// </summary>
    bool canclose;
    public Text _chapterText;
    public RectTransform openShell;
    /// <summary>
    /// True while the shell animation started in CheckChapter runs; Continue ignores taps until its
    /// last callback clears it.
    /// </summary>
    bool needOpenReward;
    /// <summary>
    /// Keeps a repeated tap from building the next level twice; reset in OnDisable.
    /// </summary>
    bool ContinueClicked;

    List<LevelItem> levelItems = new List<LevelItem>();
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Appends every bubble of every letter in order without clearing the list first, so a second
    /// call adds duplicates.
    /// </summary>
    public void InitlittleBubbles()
    {
        for (int i = 0; i < successLetters.Length; i++)
        {
            for(int j = 0;j< successLetters[i].bubbles.Length;j++)
            {
                littleBubbles.Add(successLetters[i].bubbles[j]);
            }
        }
    }

    public void OnLevelBuild()
    {
        // Remainder of bubbles over answer letters, e.g. 26 bubbles and 5 letters give 1; a zero
        // answerLettersCount throws DivideByZeroException.
        extraBalls = instance.littleBubbles.Count % GameScene.CurrentGameData.answerLettersCount;
        bubbleIndex = new List<int>();
        for (int i = 0; i < littleBubbles.Count; i++)
        {
            bubbleIndex.Add(i);
        }
    }

    public LittleBubble GetLittleBubble()
    {
        // Integer Random.Range excludes its upper bound, so any remaining index can be picked;
        // removing it by value draws without replacement. Once all are taken, indexing the empty
        // list throws.
        int index = bubbleIndex[Random.Range(0, bubbleIndex.Count)];
        bubbleIndex.Remove(index);
        return littleBubbles[index];
    }

    void OnEnable()
    {
        canclose = false;
        for (int i = 0; i < successLetters.Length; i++)
        {
            successLetters[i].Init();
        }
        // canclose turns true again through the delayed callback after 1.5 seconds.
        StartCoroutine(MyFunction.DelayDo(() =>
       {
           canclose = true;
       }, 1.5f));
        // Cleared on each showing; the daily branch or CheckChapter may set a special title
        // sprite, and SetNativeSize below sizes the image to whichever sprite ends up in use.
        Img_Title.overrideSprite = null;
        if (DailyScene.Bo_DailyChallenge)
        {
            DateSetting.SetLocalPositionY(Title, 1.3f);
            // Raised before DailyReward so the first daily win uses level 1 and pays 20 gold;
            // above level 4 the daily title sprite is used.
            DailyScene.DailyLv++;
            DailyReward();
            DD.gameObject.SetActive(true);
            DD.transform.DOScale(ScreenHelper.size, 0.5f).ChangeStartValue(Vector3.zero).SetEase(Ease.OutBack).SetDelay(0.1f);
            DD.Check();
            if (DailyScene.DailyLv > 4)
            {
                Img_Title.overrideSprite = Sp_Daily;
            }
        }
        else
        {
            DateSetting.SetLocalPositionY(Title, 0);
            DD.gameObject.SetActive(false);
            // Turns music on when level 7_5 has just been cleared with chapter 7 progress stored
            // at 5, checked before CheckChapter raises that progress.
            if (PlayerPrefs.GetInt("Chapter7", 0) == 5 && GameScene.CurrentLevel.Equals("7_5"))
            {
                AudioManager.MusicSwitch = true;
            }
            CheckChapter();
        }
        AudioManager.PlaySound(SoundID.Win, false);
       
        Img_Title.SetNativeSize();
        Tran_Tip.DOScale(ScreenHelper.size, 0.5f).ChangeStartValue(Vector3.zero).SetEase(Ease.OutBack).SetDelay(0.1f);
        if (!GameManager.Bo_NoAdv)
        {
            // The interstitial check runs only for players without the no-ads purchase.
            HolaAbtConfig<InsertAbt>.Get("levelClear_int").CheckAndShow("LevelClear_inAD", null);
        }
    }

    /// <summary>
    /// Puts the screen back into its default state for the next showing and destroys the level
    /// items made by SetLevelItems.
    /// </summary>
    private void OnDisable()
    {
        Text_Tip.text = "Tap to continue";
        Bo_OpenGift = false;
        GiftObj.SetActive(true);
        ChapterGift.SetActive(false);
        GoldTipObj.SetActive(false);
        GoldTipObj.GetComponent<CanvasGroup>().alpha = 1;
        ContinueClicked = false;
        levelRoot.gameObject.SetActive(false);
        if (levelItems != null)
        {
            foreach (var item in levelItems)
            {
                Destroy(item.gameObject);
            }
            levelItems.Clear();
        }
    }

    /// <summary>
    /// Builds one item per level numbered from 1 and lights those below currentLevel, so passing 3
    /// lights levels 1 to 3.
    /// </summary>
    public void SetLevelItems(int _chapter, int levelCouunt, int currentLevel)
    {
        _chapterText.text = $"Chapter {_chapter}";
        levelRoot.gameObject.SetActive(true);
        for (int i = 0; i < levelCouunt; i++)
        {
            LevelItem levelItem = Instantiate(levelPrefab, levelRoot);
            levelItem.gameObject.SetActive(true);
            levelItems.Add(levelItem);

            levelItem.SetLevel(i + 1);
            levelItem.avtiveObj.SetActive(i < currentLevel);
            // Shell, current-level animation and openShell are set only when chapter 5 progress is
            // at least 4; at exactly 4 the last item's shell grows in after 0.7 seconds and then
            // plays its first child's particle system.
            if (PlayerPrefs.GetInt($"Chapter{5}", 0) >= 4)
            {
                if (PlayerPrefs.GetInt($"Chapter{5}", 0) == 4 && i == levelCouunt - 1)
                {
                    levelItem.shell.transform.localScale = Vector3.zero;
                    levelItem.shell.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.7f).OnComplete(() =>
                    {
                        levelItem.shell.transform.GetChild(0).gameObject.SetActive(true);
                        levelItem.shell.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                    });
                }

                if (i == currentLevel - 1)
                {
                    levelItem.PlayAni();
                }
                levelItem.shell.SetActive(i == levelCouunt - 1);
                if (i == levelCouunt - 1)
                {
                    // CheckChapter later tweens this shell to shellTarget when a chapter is
                    // completed.
                    openShell = (RectTransform)levelItem.shell.transform;
                }
            }
        }
    }
    void CheckChapter()
    {
        // CurrentLevel has the form chapter_level, e.g. "2_3"; both parts must parse as integers.
        string[] str = GameScene.CurrentLevel.Split('_');
        int chapter = int.Parse(str[0]);
        int level = int.Parse(str[1]);
        // Only when the cleared level equals the stored progress of its chapter, so replaying an
        // earlier level shows no progress row.
        if (level == PlayerPrefs.GetInt($"Chapter{chapter}", 0))
        {
            SetLevelItems(chapter, ChapterScene.instance.LvCount[chapter - 1], level);
        }
        if (chapter == 1 && level == 3 && !PlayerPrefs.HasKey("DailyReward"))
        {
            Text_Tip.text = string.Empty;
            SceneManager.instance.OpenScene(SceneManager.SceneName.GoldReward);
        }

        // The pre-increment turns level into the next one; progress is only raised, never lowered,
        // e.g. clearing 2_3 with 3 stored saves 4.
        if (PlayerPrefs.GetInt($"Chapter{chapter}", 0) < ++level)
        {
            PlayerPrefs.SetInt("Chapter" + chapter, level);
        }
        // Past the chapter's last level: with 10 levels in chapter 2, clearing 2_10 gives level
        // 11, so the target becomes 3_1 and the chapter title sprite is used.
        if (level > ChapterScene.instance.LvCount[chapter - 1])
        {
            Img_Title.overrideSprite = Sp_Chapter;
            DateSetting.SetLocalPositionY(Title, 1.3f);

            chapter++;
            level = 1;

            // On first reaching the next chapter, and only with chapter 5 progress above 4, the
            // shell flies to shellTarget after a 1-second delay, shakes, then opens GoldReward;
            // needOpenReward holds off Continue until then.
            if (PlayerPrefs.GetInt("Chapter" + chapter, 0) < level && PlayerPrefs.GetInt($"Chapter{5}", 0) > 4)
            {
                PlayerPrefs.SetInt("Chapter" + chapter, level);
                needOpenReward = true;
                openShell.DOSizeDelta(shellTarget.sizeDelta, 0.8f).SetDelay(1f);
                openShell.DOMove(shellTarget.position, 0.8f).SetDelay(1f);
                openShell.DORotate(Vector3.zero, 0.8f).SetDelay(1f).OnComplete(() =>
                 {
                     openShell.DOShakeScale(1f, 0.3f, 10).OnComplete(() =>
                     {
                         needOpenReward = false;
                         SceneManager.instance.OpenScene(SceneManager.SceneName.GoldReward);
                         openShell.gameObject.SetActive(false);
                     });
                 });
            }

            // After the final chapter there is no next chapter, so CurrentLevel is left unchanged.
            if (chapter > ChapterScene.instance.LvCount.Length)
            {
                return;
            }

            if (ChapterScene.CurrentChapter < chapter)
            {
                ChapterScene.CurrentChapter = chapter;
            }
        }
        GameScene.CurrentLevel = string.Format("{0}_{1}", chapter, level);
    }

    void DailyReward()
    {
        // Gold by daily level: 20, 30, 40, 60, 80 for levels 1 to 5; any other level keeps the
        // RewardGold from the previous call.
        switch (DailyScene.DailyLv)
        {
            case 1:
                RewardGold = 20;
                break;

            case 2:
                RewardGold = 30;
                break;

            case 3:
                RewardGold = 40;
                break;

            case 4:
                RewardGold = 60;
                break;

            case 5:
                RewardGold = 80;
                break;
        }
        GameManager.Gold += RewardGold;
        TJGA.T0G("Daily_Challenge_reward" + DailyScene.DailyLv, RewardGold, 0);
        Text_Reward.text = "+ " + RewardGold;
    }

    public void AddGold(int _num)
    {
    }

    /// <summary>
    /// Taps are ignored during the first 1.5 seconds, while the shell reward animation runs and
    /// while GiftAnim2 plays.
    /// </summary>
    public void Continue()
    {
        if (!canclose)
        {
            return;
        }

        if(needOpenReward)
        {
            return;
        }

        if (Anim_Gift.IsPlaying("GiftAnim2"))
            return;

        if (!DailyScene.Bo_DailyChallenge)
        {
            if (Bo_OpenGift)
            {
                TJGA.Event("ChapterCL_OpenBox");
                StartCoroutine(OpenGift());
            }
            else
            {
                // CurrentLevel was already advanced by CheckChapter, so a value such as "3_1"
                // reports the chapter-continue event.
                if (GameScene.CurrentLevel.EndsWith("1"))
                {
                    TJGA.Event("ChapterCL_Continue");
                }
                else
                {
                    TJGA.Event("LevelCL_TapToContinue");
                }

                if (!ContinueClicked)
                {
                    ContinueClicked = true;
                    GameScene.instance.Build(GameScene.CurrentLevel);
                    SceneManager.instance.CloseScene(SceneManager.SceneName.Success);
                }
            }
            Bo_OpenGift = false;
            Text_Tip.text = string.Empty;
        }
        else
        {
            // The double-coin offer opens before the branch below and is passed the gold paid by
            // DailyReward.
            if (HolaAbtConfig<RewardVideoAbt>.Get("doubleCoin_video").CheckTime() && AudioManager.VideoADs)
            {
                SceneManager.instance.OpenScene(SceneManager.SceneName.FreeGoldTip);
                fgt.SetDowble(RewardGold, false, true);
            }
            
            TJGA.Event("ChallengePlayCL_TapToContinue");
            // After the fifth daily level the player returns to the Daily scene; otherwise the
            // next daily game is built once.
            if (DailyScene.DailyLv > 4)
            {
                SceneManager.instance.ChangeTo(SceneManager.SceneName.Daily, null);
            }
            else
            {
                if (!ContinueClicked)
                {
                    ContinueClicked = true;
                    DailyScene.instance.BuildDailyGame();
                    SceneManager.instance.CloseScene(SceneManager.SceneName.Success);
                }
            }

        }

        // Reached by every tap that passes the early checks, in both modes.
        HolaAbtConfig<BannerAbt>.Get("menu_banner").CheckAndShow();
    }



    /// <summary>
    /// Plays the gift animation and opens GoldReward half a second later; Continue's IsPlaying
    /// check blocks taps while the animation runs.
    /// </summary>
    IEnumerator OpenGift()
    {
        Anim_Gift.Play("GiftAnim2");
        yield return new WaitForSeconds(0.5f);
        SceneManager.instance.OpenScene(SceneManager.SceneName.GoldReward);
    }
}
