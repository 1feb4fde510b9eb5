/*
 * Builds and manages one answer word as a row of Empty slots. Set spawns one slot per letter,
 * registers the word in GameScene.List_EmptyAnswer and scales the row for the daily challenge. On
 * the level saved as MaxLevel, it also restores words already found and hints saved under "Tip" +
 * level + answer + index keys. ShowTip reveals the next hidden letter, and once every slot shows,
 * ShowAnswer scores or records the word, drops it from the list, marks it found and asks GameScene
 * to check for success. The row subscribes to GameScene.GameRecovery in Awake and shrinks away
 * when that event fires.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EmptyAnswer : MonoBehaviour
{
    public string Answer;
    public Empty Pref_Empty;
    public bool Bo_Reward;
    public List<Empty> List_Empty = new List<Empty>();

    /// <summary>
    /// Points depend on word length, matching DailyScoreTip; e.g. "CAT" adds 20, and lengths
    /// outside 2 to 6 add nothing.
    /// </summary>
    int DailyScore
    {
        get
        {
            switch (Answer.Length)
            {
                case 2:
                    return 15;
                case 3:
                    return 20;
                case 4:
                    return 25;
                case 5:
                    return 35;
                case 6:
                    return 55;
                default:
                    return 0;
            }
        }
    }

    void Awake()
    {
        GameScene.GameRecovery += Recovery;
    }

    /// <summary>
    /// Unsubscribes first so the row reacts to GameRecovery only once; the object is destroyed
    /// after the 0.5 second shrink.
    /// </summary>
    void Recovery()
    {
        GameScene.GameRecovery -= Recovery;
        transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    /// <summary>
    /// Destroys the row at once without the shrink, and unsubscribes as well so the event is not
    /// sent to a destroyed object.
    /// </summary>
    public void RecoveryImme()
    {
        GameScene.GameRecovery -= Recovery;
        Destroy(gameObject);
    }

    public void Set(string _answer, int _length, bool _reward = false)
    {
        Answer = _answer;
        Bo_Reward = _reward;
        bool bo_keyword = ItemLimit.CheckisKeyWord(Answer);
        for (int i = 0; i < _answer.Length; i++)
        {
            Empty _e = Instantiate(Pref_Empty, Pref_Empty.transform.position, Quaternion.identity);
            _e.transform.SetParent(transform);
            _e.Set(this, Answer.Substring(i, 1), _reward, bo_keyword);
            List_Empty.Add(_e);
        }

        GameScene.List_EmptyAnswer.Add(this);
        if (DailyScene.Bo_DailyChallenge)
        {
            // Longer words shrink the row using t = (_length - 2) / 4. Length 2 keeps scale 1 and
            // spacing 0.2, length 4 gives 0.875 and 0.15, and length 6 gives 0.75 and 0.1;
            // Mathf.Lerp clamps other lengths.
            transform.localScale = Vector3.one * Mathf.Lerp(1, 0.75f, (_length - 2) / 4.0f);
            GetComponent<HorizontalLayoutGroup>().spacing = Mathf.Lerp(0.2f, 0.1f, (_length - 2) / 4.0f);
        }
        else
        {
            Debug.Log("MaxLevel:" + PlayerPrefs.GetString("MaxLevel", "1_1"));
            Debug.Log("CurrentLevel:" + GameScene.CurrentLevel);
            // Saved progress is restored only when playing the furthest level reached.
            if (PlayerPrefs.GetString("MaxLevel", "1_1").Equals(GameScene.CurrentLevel))
            {

                if (GameScene.instance.CheckInFindedWords(Answer))
                {
                    // Passing false skips the success check while the level is still being built.
                    ShowAnswer(false);
                }

                for (int i = 0; i < List_Empty.Count; i++)
                {
                    Debug.Log(PlayerPrefs.GetInt("Tip" + GameScene.CurrentLevel + Answer + i));
                    // Shows each hint saved for this word again. For a word already found,
                    // ShowAnswer above has already deleted these keys, so nothing shows.
                    if (PlayerPrefs.GetInt("Tip" + GameScene.CurrentLevel + Answer + i) == 1)
                    {
                        List_Empty[i].ShowTip();
                    }
                }
            }
        }
    }

    public void ShowAnswer(bool checkSuccess = true)
    {
        if (DailyScene.Bo_DailyChallenge)
        {
            DailyScene.DailyScore += DailyScore;
            GameScene.instance.FitAnswerGroup();
        }
        else if (Bo_Reward)
        {
            PlayerPrefs.SetInt("LevelReward" + GameScene.CurrentLevel, 1);
        }
        if (!DailyScene.Bo_DailyChallenge)
        {
            // Once the whole word is found, by hints or by a swipe, its hint keys are removed.
            for (int i = 0; i < List_Empty.Count; i++)
            {
                PlayerPrefs.DeleteKey("Tip" + GameScene.CurrentLevel + Answer + i);
            }
        }

        gameObject.SetActive(true);

        StartCoroutine(IE_ShowAnswer());

        // The word leaves the list before CheckSuccess runs, so it is no longer there when success
        // is checked.
        GameScene.List_EmptyAnswer.Remove(this);
        GameScene.instance.AddFindedWords(Answer);
        if (checkSuccess)
        {
            GameScene.CheckSuccess();
        }
    }

    public void ShowTip()
    {
        gameObject.SetActive(true);
        // Hints only the first slot whose letter is still hidden. Empty.ShowTip enables Img_Word
        // at once, so hinting the last hidden letter lets CheckShowAnswer complete the word.
        for (int i = 0; i < List_Empty.Count; i++)
        {
            if (!List_Empty[i].Img_Word.enabled)
            {
                if (!DailyScene.Bo_DailyChallenge)
                {
                    PlayerPrefs.SetInt("Tip" + GameScene.CurrentLevel + Answer + i, 1);
                }
                CheckSR();
                List_Empty[i].ShowTip();
                break;
            }
        }
        CheckShowAnswer();
    }

    public void SaveTip(Empty empty)
    {

        if (!DailyScene.Bo_DailyChallenge)
        {
            int index = List_Empty.IndexOf(empty);
            PlayerPrefs.SetInt("Tip" + GameScene.CurrentLevel + Answer + index, 1);
        }
    }

    public void CheckShowAnswer()
    {
        int count = 0;
        for (int i = 0; i < List_Empty.Count; i++)
        {
            if (List_Empty[i].Img_Word.enabled)
            {
                count++;
            }
        }
        if (count == List_Empty.Count)
        {
            ShowAnswer();
        }
    }

    IEnumerator IE_ShowAnswer()
    {
        CheckSR();

        foreach (var _e in List_Empty)
        {
            _e.ShowAnswer();
        }
        yield return 0.01f;
    }

    void CheckSR()
    {
        // Outside the daily challenge this returns at once, so scrolling and the relayout happen
        // only inside it, where the scroll target ends as 0.
        if (!DailyScene.Bo_DailyChallenge)
        {
            return;
        }
        if (GameScene.CurrentGameData.Answers.Length > 3)
        {
            float value = GameScene.instance.SR_Answers.verticalNormalizedPosition;
            float target = 1 - transform.GetSiblingIndex() / (GameScene.CurrentGameData.Answers.Length - 1.0f);
            if (DailyScene.Bo_DailyChallenge)
            {
                target = 0;
            }
            // A local copy is tweened and written to the scroll rect on each update, because
            // verticalNormalizedPosition is a property rather than a tween target.
            DOTween.To(() => value, x => value = x, target, 0.2f).OnUpdate(() =>
            {
                GameScene.instance.SR_Answers.verticalNormalizedPosition = value;
            });
        }

        StartCoroutine(FitLeft2());
    }

    IEnumerator FitLeft2()
    {
        // Turning the object off and on at the end of the frame makes its components, such as the
        // layout group, run their enable logic again after this frame's changes.
        yield return new WaitForEndOfFrame();
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
