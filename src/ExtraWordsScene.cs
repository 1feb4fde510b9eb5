/*
 * Runs the Prize Box panel, which tracks how many extra words the player has found and pays 30
 * gold each time 10 are collected. The count lives in PlayerPrefs, and writing CurrentNum saves it
 * and tells GameScene and any FishState object to refresh. OnEnable and GetReward call
 * CheckProgress, which sets the collect button, the count text and a one-second progress tween.
 * OnLevelCreat fills the list with this level's bonus words that were already found, and AddWord
 * adds one more, showing AllFound once every bonus word is listed. Levels of type "A" skip all
 * list work.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ExtraWordsScene : SceneCtrl
{
    public GameObject openExtraWoed;
    /// <summary>
    /// Any write saves to PlayerPrefs at once and calls GameScene.instance, so that object must
    /// exist whenever the value is set.
    /// </summary>
    public static int CurrentNum
    {
        get
        {
            return PlayerPrefs.GetInt("ExtraWordsCollect", 0);
        }
        set
        {
            PlayerPrefs.SetInt("ExtraWordsCollect", value);
            GameScene.instance.CheckExtraWordsNum();
            // FishState is looked up by object name and updated only when that object is present.
            GameObject fishstate = GameObject.Find("FishState");

            if (fishstate != null)
            {
                fishstate.GetComponent<FishState>().SetFishState();
            }
        }
    }

    public Text Text_Progress, Text_GoldNum;

    public Slider Img_slider;
    public Image Img_Progress, Img_Collect;

    /// <summary>
    /// Words needed for one reward; GetReward subtracts a literal 10 rather than reading this
    /// field.
    /// </summary>
    public static int TargetNum = 10;

    public CanvasGroup GetGoldCG;
    public Button Btn_Collect;

    public Transform Tran_Board;

    public RewardEffect rewardeffect;

    public override void OpenScene()
    {
        Tran_Board.localScale = Vector3.zero;
        CG.DOKill();
        CG.alpha = 0;
        gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }

    private void OnEnable()
    {
        // Zeroing the bar first makes CheckProgress animate from empty on each opening.
        Img_Progress.fillAmount = 0;
        Img_slider.value = 0;
        CheckProgress();
    }

    private void OnDisable()
    {
        GetGoldCG.DOKill();
        GetGoldCG.transform.DOKill();
        // Kills the gold popup's tweens and hides it, so it does not linger when the panel next
        // opens.
        GetGoldCG.alpha = 0;
    }

    private void CheckProgress()
    {
        // Example: with 13 words, the button is enabled, the text reads "13/10" and the bar tweens
        // to its cap of 1.
        Btn_Collect.interactable = CurrentNum >= TargetNum;
        Text_Progress.text = CurrentNum.ToString() + "/" + TargetNum;
        // The tween starts from the slider's current value and writes both the bar and the slider
        // on each update, keeping them in step.
        float curfill = Img_slider.value;
        DOTween.To(() => { return curfill; }, x => { curfill = x; }, Mathf.Min(1, (float)CurrentNum / (float)TargetNum), 1).OnUpdate(() => {
            Img_Progress.fillAmount = curfill;
            Img_slider.value = curfill;
        });
        Text_GoldNum.text = "30";
    }

    public void Close()
    {
        TJGA.Event("PrizeBox_CloseX");
        AudioManager.PlaySound(1, false);
        SceneManager.instance.CloseScene(SceneManager.SceneName.ExtraWords);
    }

    public void Help()
    {
        TJGA.Event("PrizeBox_Help");
        AudioManager.PlaySound(0, false);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Explanation);
    }

    public void GetReward()
    {
        if (CurrentNum < TargetNum)
        {
            return;
        }

        TJGA.Event("PrizeBox_CoLLect");
        AudioManager.PlaySound(0, false);
        // Example: 13 words become 3, gold rises by 30, and CheckProgress tweens the bar from 1
        // down to 0.3.
        CurrentNum -= 10;
        rewardeffect.ShowAnim(30);
        GameManager.Gold += 30;
        CheckProgress();
    }

    public void OpenBonousWordPanel()
    {
    }

    List<GameObject> objs = new List<GameObject>();
    /// <summary>
    /// Number of bonus words in the current level. OnLevelCreat sets it, and AddWord compares the
    /// list size against it.
    /// </summary>
    int totleCount;
    public GameObject wordPrefab;
    public GameObject wordsContent;
    public GameObject AllFound;
    public GameObject noExtraWord;

    public void OnLevelCreat(GameData data)
    {
        if (DataManager.LevelType.Equals("A"))  
        {
            return;
        }
        ClearWords();
        if (data.Bonuswords == null || data.Bonuswords.Count == 0)
        {
            noExtraWord.SetActive(true);
            return;
        }
        noExtraWord.SetActive(false);
        totleCount = data.Bonuswords.Count;
        for (int i = 0; i < data.Bonuswords.Count; i++)
        {
            // A word counts as found when the PlayerPrefs key built from "ExtraConnectLevel", the
            // level id and the word holds 1.
            if (PlayerPrefs.GetInt("ExtraConnectLevel"+GameScene.CurrentLevel.ToString()+ data.Bonuswords[i],0) == 1)
            {
                AddWord(data.Bonuswords[i]);
            }
        }
    }

    public void AddWord(string word)
    {
        if (DataManager.LevelType.Equals("A"))
        {
            return;
        }
        GameObject obj = Instantiate(wordPrefab, wordsContent.transform);
        obj.SetActive(true);
        obj.GetComponentInChildren<Text>().text = word.ToUpper();
        objs.Add(obj);
        // AllFound shows only once the list size matches the level's bonus word count.
        AllFound.SetActive(objs.Count == totleCount);
    }

    public void ClearWords()
    {
        if (DataManager.LevelType.Equals("A"))
        {
            return;
        }
        AllFound.SetActive(false);
        if (objs != null)
        {
            // Destroys each listed word object before clearing the list, so none stays under
            // wordsContent.
            foreach (var obj in objs)
            {
                Destroy(obj);
            }
            objs.Clear();
        }
    }
}
