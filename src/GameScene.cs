/*
 * Runs one level of a letter-tracing word puzzle. Build reads the level's GameData, lays out the
 * answer slots and a ring of letter buttons, and sets Bo_Playing. While the player traces,
 * CurrentWords changes and its setter redraws the letter preview above the board, and LateUpdate
 * draws a line through the spline points that AddCurvySplineSegment places. Setting
 * Bo_ConnectWords to false ends the trace: CheckAnswer reveals a matching slot, records a bonus
 * word or shakes the letters. CheckSuccess then finishes the level through IE_Success once
 * List_EmptyAnswer is empty or the daily target is met. Most state is static, so the static
 * members that reach instance need Awake to have run first.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class GameScene : SceneCtrl {
    #region Parameters
    /// <summary>
    /// True from the end of Build until IE_Success starts. Update adds frame time only while it is
    /// true, and the menu, shop, hint, shuffle and free-coin handlers return early while it is
    /// false.
    /// </summary>
    public static bool Bo_Playing = false;
    /// <summary>
    /// Backing field for Bo_ConnectWords. Writing it directly skips the answer check and the letter
    /// reset that the property setter performs.
    /// </summary>
    public static bool bo_connectwords = false;
    /// <summary>
    /// Setting this to false ends a trace in a fixed order: the traced word is judged, each letter
    /// is refreshed, and CurrentWords is emptied, which hides the preview. Emptying CurrentWords
    /// first would make CheckAnswer return at its empty-string check, so the word would never be
    /// scored.
    /// </summary>
    public static bool Bo_ConnectWords {
        get { return bo_connectwords; }
        set {
            if (!value) {
                CheckAnswer();
                // The loop stops only when Refresh takes the letter at index 0 out of
                // List_Btn_Letter, so each Refresh call must shrink the list.
                while (List_Btn_Letter.Count > 0) {
                    List_Btn_Letter[0].Refresh();
                }
                CurrentWords = string.Empty;
            }
            bo_connectwords = value;
        }
    }
    public ParticleSystem bubblePat;
    public GameObject mapRoot;
    /// <summary>
    /// Assigned in Awake. CheckAnswer, CheckSuccess and the CurrentWords setter are static and
    /// reach the scene through this field.
    /// </summary>
    public static GameScene instance;
    public ExtraWordsScene bonuswordsScene;
    public Camera UICam;
    /// <summary>
    /// Holds the letters that the Bo_ConnectWords setter refreshes after a trace and that
    /// CheckAnswer shakes on a miss. IE_Success and SkipGuide empty it.
    /// </summary>
    public static List<Letter> List_Btn_Letter = new List<Letter>();
    /// <summary>
    /// Maps a letter's text to the first button built with that text. A later duplicate letter is
    /// not added, so a word such as "BOOK" routes both O's through the same button. Build fills it
    /// only in early chapters, where CheckGuide uses it.
    /// </summary>
    public static Dictionary<string, Letter> dic_Btn_Letter = new Dictionary<string, Letter>();
    /// <summary>
    /// Holds the fixed control points of the traced line, one per AddCurvySplineSegment call.
    /// RemoveCurvySplineSegment pops the last point, and LateUpdate clears the list when the line
    /// stops drawing.
    /// </summary>
    public static List<CurvySplineSegment> List_Curvy = new List<CurvySplineSegment>();
    public static List<EmptyAnswer> List_EmptyAnswer = new List<EmptyAnswer>();
    /// <summary>
    /// Called by CloseScene when set. IE_Success and SkipGuide call it with no null check, so it
    /// must have a subscriber before a level ends.
    /// </summary>
    public static System.Action GameRecovery;
    public static LineRenderer LR_Finger;
    public EmptyAnswer Pref_EA;
    public Letter Pref_Letter;
    public ScrollRect SR_Answers;
    public VerticalLayoutGroup AnswerGroup;
    public HorizontalLayoutGroup HAnswerGroup;
    /// <summary>
    /// Holds up to three answer columns. SetAnswerGroup indexes it with 0, 1 and 2.
    /// </summary>
    public Transform[] Array_AnswerGroup;
    public Transform LettersGroup, Tran_Tip, Tran_Gold, Tran_GoldEffect, Tran_ScoreEffect;
    public CurvySpline curvySpline2;
    public GameObject DailyScoreObj, DailyTipObj;
    public Animation ComboAnim, TipAnim;
    public Sprite[] Sp_Combo;
    public Image Img_DailyScore;
    public Text Text_DailyScore, Text_CurrentLevel, Text_Tip;
    public static List<Vector3> List_LetterPos = new List<Vector3>();
    public static List<WordsRecord> List_WordsRecord = new List<WordsRecord>();
    public static CurvySpline curvySpline;
    public static GameData CurrentGameData;
    public GameObject gameMask, guide, FreeCoin;
    public GameGuide gameGuide;
    public Text hintText, hint3Text;
    /// <summary>
    /// Counts Build calls since the app started. The rating prompt waits until the second level
    /// built.
    /// </summary>
    private static int isFirst = 0;
    /// <summary>
    /// Blocks Reorder for 0.9 seconds after each shuffle, including the shuffle Build performs, so
    /// shuffles cannot overlap.
    /// </summary>
    public static bool Bo_isReorder = false;
    public static string currentwords;
    /// <summary>
    /// Every assignment calls instance.CheckCurrentWords, so the preview row always matches the
    /// traced letters. Assigning before Awake has set instance fails.
    /// </summary>
    public static string CurrentWords {
        get {
            return currentwords;
        }
        set {
            currentwords = value;
            instance.CheckCurrentWords();
        }
    }
    /// <summary>
    /// Stored as "chapter_level" and defaults to "1_1". The setter also raises MaxLevel when the
    /// new value is later, comparing chapter first and then level. For example, with MaxLevel
    /// "2_5", setting "2_7" or "3_1" replaces it and setting "1_9" leaves it. Both parts must parse
    /// as integers; otherwise int.Parse throws after CurrentLevel has already been saved.
    /// </summary>
    public static string CurrentLevel {
        get {
            return PlayerPrefs.GetString("CurrentLevel", "1_1");
        }
        set {
            PlayerPrefs.SetString("CurrentLevel", value);

            string[] _strArray = value.Split('_');
            int currentchapter = int.Parse(_strArray[0]);
            int currentlv = int.Parse(_strArray[1]);

            string _maxLevel = PlayerPrefs.GetString("MaxLevel", "1_1");
            string[] _strMArr = _maxLevel.Split('_');
            int maxchapter = int.Parse(_strMArr[0]);
            int maxlv = int.Parse(_strMArr[1]);

            if (maxchapter < currentchapter) {
                PlayerPrefs.SetString("MaxLevel", value);
            }
            else if (maxchapter == currentchapter && maxlv < currentlv) {
                PlayerPrefs.SetString("MaxLevel", value);
            }
        }
    }
    /// <summary>
    /// The last point of the spline. LateUpdate moves it to the pointer each frame, and each
    /// AddCurvySplineSegment call replaces it.
    /// </summary>
    private static CurvySplineSegment mouseSplineSegment;
    /// <summary>
    /// Called at the start of every Build when set.
    /// </summary>
    public static System.Action itemOpenAction;
    public GameObject hints3;
    #endregion

    public override void CloseScene() {
        if (GameRecovery != null) {
            GameRecovery();
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// When the app goes to the background, any trace in progress ends as if the finger were
    /// lifted, so the word traced so far is checked and the letters are reset.
    /// </summary>
    private void Awake() {
        instance = this;
        LR_Finger = GetComponent<LineRenderer>();
        TJAppReceiver.ApplicationDidEnterBackground += delegate {
            Bo_ConnectWords = false;
        };
    }

    /// <summary>
    /// Theme 0 shows the guide object and hides its background; every other theme does the reverse.
    /// The extra-word light and the free-coin button are refreshed on each enable.
    /// </summary>
    private void OnEnable() {
        gameGuide.gameObject.SetActive(GameManager.ThemeID == 0);
        gameGuide.Background.gameObject.SetActive(!(GameManager.ThemeID==0));
        CheckExtraWordsNum();
        CheckFreeCoin();
    }

    public void CheckFreeCoin() {
        FreeCoin.SetActive(AudioManager.VideoADs);
    }

    /// <summary>
    /// Kills the tip fade so it does not resume later, and zeroes alpha so the tip starts hidden
    /// the next time the scene opens.
    /// </summary>
    private void OnDisable() {
        ((CanvasGroup)Tran_Tip.GetComponent<CanvasGroup>()).DOKill();
        Tran_Tip.GetComponent<CanvasGroup>().alpha = 0;
    }

    /// <summary>
    /// Implements the combo window. ShowCombo sets _comboCD to 3, and once it has counted down to 0
    /// or below, _combo resets. A word found 2 seconds after the previous one therefore extends the
    /// streak, while one found after 4 seconds starts again at 1.
    /// </summary>
    private void Update() {
        if (_comboCD > 0) {
            _comboCD -= Time.deltaTime;
        }
        else if (_combo > 0) {
            _combo = 0;
        }

        //Time Count
        if (Bo_Playing) { TJGA._D += Time.deltaTime; }

        // A press hides the hand guide and cancels its timer; a release restarts the timer, so the
        // hint only returns after the player stops touching.
        if (Input.GetKeyDown(KeyCode.Mouse0)) {
            CloseGuide();
        }
        if (Input.GetKeyUp(KeyCode.Mouse0)) {
            StartGuide();
        }
    }

    /// <summary>
    /// Only while the stored Chapter3 value is at most 4. It adds a repeating timer named
    /// DelayGuide with interval 5 that runs CheckGuide; CloseGuide destroys it by the same name.
    /// </summary>
    void StartGuide() {
        if (PlayerPrefs.GetInt("Chapter3", 0) <= 4) {
            TimerManager.AddTimerRepeat("DelayGuide", 5, delegate (object[] args) {
                CheckGuide();
            });
        }
    }

    #region Guide

    /// <summary>
    /// Builds a path through the buttons that spell the first remaining answer. For "CAT", it takes
    /// the positions of the C, A and T buttons in that order. It does nothing when no slots remain.
    /// </summary>
    void CheckGuide() {
        if (List_EmptyAnswer == null || List_EmptyAnswer.Count == 0) { return; }
        char[] _chars = List_EmptyAnswer[0].Answer.ToCharArray();
        Vector3[] _v3 = new Vector3[_chars.Length];
        for (int i = 0; i < _chars.Length; i++) {
            // The key is the character turned into a string, matching the Content keys that Build
            // stores.
            if (dic_Btn_Letter.ContainsKey(_chars[i] + string.Empty)) {
                _v3[i] = dic_Btn_Letter[_chars[i] + string.Empty].transform.position;
            }

        }
        GuidePath(_v3);
    }

    /// <summary>
    /// Kept so CloseGuide can kill the move or the fade while either is still running.
    /// </summary>
    Tween guide1, guide2;
    /// <summary>
    /// Moves the hand along the points at 0.5 seconds per point, linearly, then fades it out over
    /// 0.2 seconds and hides it. Three points take 1.5 seconds.
    /// </summary>
    void GuidePath(Vector3[] path) {
        guide.SetActive(true);
        guide.GetComponent<Image>().DOFade(1, 0.2f);
        // Snaps the hand to the first point so it does not glide in from where it last stopped.
        guide.transform.position = path[0];
        guide1 = guide.transform.DOPath(path, path.Length * 0.5f, PathType.Linear).OnComplete(delegate {
            guide1 = null;
            guide2= guide.GetComponent<Image>().DOFade(0,0.2f).OnComplete(delegate {
                guide2 = null;
                guide.SetActive(false);
            });
        });
    }

    void CloseGuide() {
        TimerManager.Destroy("DelayGuide");
        guide.SetActive(false);
        if (guide1 != null) {
            guide1.Kill();
            guide1 = null;
        }
        if (guide2 != null) {
            guide2.Kill();
            guide2 = null;
        }
    }
    #endregion

    /// <summary>
    /// While a trace is active and Letter.Bo_UpCD is false, the trailing spline point follows the
    /// pointer in UICam world space, and the spline's sampled points are copied into the finger
    /// line. When tracing stops, the else branch runs once, because it clears positionCount, the
    /// spline and List_Curvy.
    /// </summary>
    void LateUpdate() {
        if (Bo_ConnectWords && !Letter.Bo_UpCD) {
            Vector3 s = UICam.ScreenToWorldPoint(Input.mousePosition);
            // A fixed z of -0.1, the same depth AddScoreEffect uses.
            s.z = -0.1f;
            if (mouseSplineSegment != null) {
                mouseSplineSegment.transform.position = s;
            }
            // The spline is found by the object name "SplineOuter" on first use, the same lookup
            // AddCurvySplineSegment performs.
            if (curvySpline == null) {
                curvySpline = GameObject.Find("SplineOuter").GetComponent<CurvySpline>();
            }
            Points = curvySpline.GetApproximation();

            LR_Finger.positionCount = Points.Length;
            for (int i = 0; i < Points.Length; i++) {
                LR_Finger.SetPosition(i, Points[i]);
            }
        }

        else if (LR_Finger.positionCount > 0) {
            LR_Finger.positionCount = 0;
            curvySpline.Clear();
            List_Curvy.Clear();
        }
    }

    Vector3[] Points;

    /// <summary>
    /// The id of the level being played, passed to the level start, finish and hint calls.
    /// </summary>
    public static string BuildLvid;

    /// <summary>
    /// Builds the level after a 0.3 second wait. Deactivating this object before then stops the
    /// coroutine, so the build never happens.
    /// </summary>
    public void DelayBuild(string _lvid) {
        StartCoroutine(_DelayBuild(_lvid));
    }

    IEnumerator _DelayBuild(string _lvid) {
        yield return new WaitForSeconds(0.3f);
        Build(_lvid);
    }

    /// <summary>
    /// Takes an id of the form "chapter_level". For "3_12", chapterid is 3, lvid is 12 and the
    /// label reads "3-12". The order matters: level data loads first, then the reward flag, then
    /// the answer slots that read it, then the letter ring and shuffle, and finally the guide
    /// timers and the rating prompt.
    /// </summary>
    public void Build(string _lvid) {
        AnswerGroup.transform.localScale = Vector3.one;
        hints3.SetActive(!DailyScene.Bo_DailyChallenge);
        if (itemOpenAction != null) {
            itemOpenAction();
        }
        // The key is "Chapter16". While that stored value is at most 12, the hint labels show 120
        // and 230; after that they show 80 and 150. These are the same prices Tip and Show3Tips
        // charge.
        if (PlayerPrefs.GetInt("Chapter" + 16, 0) <= 12) {
            hintText.text = "120";
            hint3Text.text = "230";
        } else {
            hintText.text = "80";
            hint3Text.text = "150";
        }
        reorderCount = 0;
        print(_lvid);
        BuildLvid = _lvid;
        TJGA.GameCount += 1;
        TJGA._D = 0;
        TJGA._C = 0;
        TJGA.StartLevel(BuildLvid);
        // List_WordsRecord is kept only when CurrentWords equals the level id; any other value,
        // including an empty one, clears it.
        if (string.IsNullOrEmpty(CurrentWords) || CurrentWords != _lvid) {
            List_WordsRecord.Clear();
        }

        _combo = 0;

        // info
        int chapterid = int.Parse(_lvid.Split('_')[0]);
        int lvid = int.Parse(_lvid.Split('_')[1]);

        if (DailyScene.Bo_DailyChallenge) {
            // DailyLv counts from zero, so DailyLv 0 shows "1/5".
            Text_CurrentLevel.text = (DailyScene.DailyLv + 1) + "/5";
        }
        else {
            Text_CurrentLevel.text = chapterid + "-" + lvid;
        }

        CurrentGameData = DataManager.GetGameData(_lvid);
        InitFindedWords();

        if (!DailyScene.Bo_DailyChallenge) {
            SuccessScene.instance.OnLevelBuild();
        }

        // With no data, Build stops after setting the label and loading found words. No slots or
        // letters are made, and Bo_Playing keeps its old value.
        if (CurrentGameData == null) {
            return;
        }
        DailyScoreObj.SetActive(DailyScene.Bo_DailyChallenge);
        DailyTipObj.SetActive(false);
        if (DailyScene.Bo_DailyChallenge) {
            DailyInit();
        }
        else {
            // Only normal levels are saved, so daily challenges never move MaxLevel.
            CurrentLevel = _lvid;
        }

        // Must run before any slot is created, because SetAnswerGroup and the daily loop both read
        // and consume Bo_LevelReward.
        JudgeReward();

        if (!DailyScene.Bo_DailyChallenge) {

            int _j = 0;
            #region Clear
            List_EmptyAnswer.Clear();
            // The answer columns stay at zero scale until waitEndofFrame sets their final size.
            HAnswerGroup.transform.localScale = Vector3.zero;
            foreach (Transform _Tran in Array_AnswerGroup) {
                _Tran.gameObject.SetActive(false);
            }
            #endregion

            #region 生成答案
            float _scale = 0;
            // Splits the answers into columns. Up to 4 answers use one column. From 5 to 16,
            // column 0 takes the rounded-up half, so 7 becomes 4 and 3. Above 16, columns 0 and 1
            // each take the rounded-up third, so 20 becomes 7, 7 and 6. _j ends as the size of the
            // tallest column.
            if (CurrentGameData.Answers.Length <= 4) {
                SetAnswerGroup(0, CurrentGameData.Answers.Length);
                _j = CurrentGameData.Answers.Length;
            }
            else if (CurrentGameData.Answers.Length <= 16) {
                int _j2 = Mathf.CeilToInt(CurrentGameData.Answers.Length / 2f);
                SetAnswerGroup(0, _j2);
                SetAnswerGroup(1, CurrentGameData.Answers.Length - _j2);
                _j = _j2;
            }
            else {
                int _j3 = Mathf.CeilToInt(CurrentGameData.Answers.Length / 3f);
                SetAnswerGroup(0, _j3);
                SetAnswerGroup(1, _j3);
                SetAnswerGroup(2, CurrentGameData.Answers.Length - _j3 * 2);
                _j = _j3;
            }
            // The tallest column picks the base scale: 4 rows give 0.7 and 8 rows give 0.35.
            switch (_j) {
                case 1:
                case 2:
                case 3:
                    _scale = 0.9f;
                    break;
                case 4:
                    _scale = 0.7f;
                    break;
                case 5:
                    _scale = 0.55f;
                    break;
                case 6:
                    _scale = 0.46f;
                    break;
                case 7:
                    _scale = 0.39f;
                    break;
                case 8:
                    _scale = 0.35f;
                    break;
                case 9:
                    _scale = 0.31f;
                    break;
                case 10:
                    _scale = 0.28f;
                    break;
                case 11:
                    _scale = 0.25f;
                    break;
                case 12:
                    _scale = 0.23f;
                    break;
            }

            // Column spacing is picked at random between 0.9 and 1.1 on each build.
            HAnswerGroup.spacing = 1 + Random.Range(-0.1f, 0.1f);
            StartCoroutine(waitEndofFrame(_scale));

            #endregion
        }

        #region 生成字母表
        int _len = CurrentGameData.Letters.Length;

        if (DailyScene.Bo_DailyChallenge) {
            //控制每行大小
            AnswerGroup.spacing = Mathf.Lerp(1.35f, 1, (_len - 2) / 4.0f);

            // In a daily challenge every slot goes into AnswerGroup. The SetActive call below
            // passes false in this branch, so the slots are created hidden.
            List_EmptyAnswer.Clear();
            foreach (string _str in CurrentGameData.Answers) {
                EmptyAnswer _EA = Instantiate(Pref_EA, AnswerGroup.transform.position, Quaternion.identity);
                _EA.transform.parent = AnswerGroup.transform;
                // The first slot whose answer uses every letter becomes the reward slot, flagged
                // only on non-zero themes. The flag is cleared afterwards either way, so at most
                // one slot per level is considered.
                if (_str.Length == _len && Bo_LevelReward) {
                    if (GameManager.ThemeID != 0) {
                        _EA.Set(_str, _len, true);
                    }else {
                        _EA.Set(_str, _len);
                    }
                    
                    Bo_LevelReward = false;
                }
                else {
                    _EA.Set(_str, _len);
                }
                _EA.gameObject.SetActive(!DailyScene.Bo_DailyChallenge);
            }
        }

        // Letters sit on a circle starting at the top (angle π/2) and stepping counter-clockwise
        // by 2π/n. The radius grows from 1.5 at 3 letters to 1.8 at 7 and is clamped outside that
        // range. With 4 letters the radius is 1.575, and the buttons land at the top, left, bottom
        // and right.
        int _i = 0;
        float _angle = Mathf.PI * 2 / _len;
        float _distance = Mathf.Lerp(1.5f, 1.8f, (_len - 3) / 4.0f);

        dic_Btn_Letter.Clear();

        foreach (string _str in CurrentGameData.Letters) {
            Letter _btn = Instantiate(Pref_Letter, LettersGroup.position + new Vector3(Mathf.Cos(Mathf.PI / 2 + _angle * _i), Mathf.Sin(Mathf.PI / 2 + _angle * _i), 0) * _distance, Quaternion.identity);
            _btn.transform.SetParent(LettersGroup);
            // Zeroes the button's local Z rotation after parenting, so it starts upright within
            // the letter ring.
            DateSetting.SetLocalEulerAnglesZ(_btn.transform, 0);
            _btn.Set(_str);
            _i++;

            // The guide lookup is filled only while CheckGuide can still run, under the same
            // stored Chapter3 limit as StartGuide.
            if (PlayerPrefs.GetInt("Chapter3", 0) <= 4) {
                if (!dic_Btn_Letter.ContainsKey(_btn.Content)) {
                    dic_Btn_Letter.Add(_btn.Content, _btn);
                }
            }
        }
        // Starts the same shuffle sequence as Reorder, without the sound or spin. Act_Reorder is
        // called with no null check, so it needs a subscriber before Build runs.
        List_LetterPos.Clear();
        Bo_isReorder = true;
        StartCoroutine(MyFunction.DelayDo(delegate {
            Bo_isReorder = false;
        }, 0.9f));
        Act_Reorder();
        DateSetting.SetLocalPositionY(AnswerGroup.transform, -100);
        #endregion

        Bo_Playing = true;
        TJGA.T08();

        //额外单词
        bonuswordsScene.OnLevelCreat(CurrentGameData);

        // The hand and timer of the level before stop; the timer starts again only while allowed.
        CloseGuide();
        StartGuide();

        // While the stored Chapter1 value is below 4, the hand guide plays once 0.5 seconds after
        // the build, without waiting for the first touch.
        if(PlayerPrefs.GetInt("Chapter1", 0) < 4)
            StartCoroutine(SetGuide());

        b_firstFreeTip = true;

        // The rating scene opens when this is at least the second build since the app started,
        // HasRate and NeedCheck are both 0, and Chapter8 is at least 4. NeedCheck is then set to
        // 1, so the prompt opens only once.
        isFirst += 1;
        if (isFirst>=2 && PlayerPrefs.GetInt("HasRate") == 0 && PlayerPrefs.GetInt("NeedCheck") == 0 && PlayerPrefs.GetInt("Chapter8", 0) >= 4) {
            PlayerPrefs.SetInt("NeedCheck", 1);
            SceneManager.instance.OpenScene(SceneManager.SceneName.RateUs);
        }
    }
    private IEnumerator SetGuide()
    {
        yield return new WaitForSeconds(0.5f);
        CheckGuide();
    }

    /// <summary>
    /// Hides the columns, forces a horizontal layout, waits 0.2 seconds and fades them in over 0.2
    /// seconds. After the frame ends, it caps the scale so the laid-out width fits 6 units. For a
    /// base of 0.7 and a width of 12, min(0.7, 0.5) gives 0.5, which is then multiplied by
    /// ScreenHelper.size.x and 1.1. A width of 0 gives infinity in float division, so the base
    /// scale is kept.
    /// </summary>
    IEnumerator waitEndofFrame(float _scale) {
        HAnswerGroup.GetComponent<CanvasGroup>().alpha = 0;
        HAnswerGroup.SetLayoutHorizontal();
        yield return new WaitForSeconds(0.2f);
        HAnswerGroup.GetComponent<CanvasGroup>().DOFade(1, 0.2f);
        //Wait for one frame, in which the layout gets fully initialized.
        yield return new WaitForEndOfFrame();
        _scale = Mathf.Min(_scale, 6 / HAnswerGroup.GetComponent<RectTransform>().sizeDelta.x);
        HAnswerGroup.transform.localScale = Vector3.one * _scale * ScreenHelper.size.x * 1.1f;
    }


    /// <summary>
    /// Answer counts per column from the last SetAnswerGroup calls, used to find where each column
    /// starts in Answers.
    /// </summary>
    int[] GroupCount = new int[3];
    /// <summary>
    /// Columns must be filled in order 0, 1, 2, because each start index adds the earlier counts.
    /// With 7 answers split 4 and 3, column 0 gets indexes 0–3 and column 1 gets 4–6.
    /// </summary>
    void SetAnswerGroup(int _id, int _count) {
        Array_AnswerGroup[_id].gameObject.SetActive(true);

        GroupCount[_id] = _count;
        int _i;
        if (_id == 0) {
            _i = 0;
        }
        else if (_id == 1) {
            _i = GroupCount[0];
        }
        else {
            _i = GroupCount[0] + GroupCount[1];
        }
        for (int j = _i; j < _i + _count; j++) {
            EmptyAnswer _EA = Instantiate(Pref_EA, AnswerGroup.transform.position, Quaternion.identity);
            _EA.transform.SetParent(Array_AnswerGroup[_id]);
            if (CurrentGameData.Answers[j].Length == CurrentGameData.Letters.Length && Bo_LevelReward) {
                if (GameManager.ThemeID != 0) {
                    _EA.Set(CurrentGameData.Answers[j], CurrentGameData.Letters.Length, true);
                } else {
                    _EA.Set(CurrentGameData.Answers[j], CurrentGameData.Letters.Length);
                }
                Bo_LevelReward = false;
            }
            else {
                _EA.Set(CurrentGameData.Answers[j], CurrentGameData.Letters.Length);
            }

            // Slots appear 0.2 seconds after creation. The null check skips a slot destroyed
            // during that delay, using Unity's destroyed-object comparison.
            StartCoroutine(MyFunction.DelayDo(delegate {
                if(_EA!=null)
                _EA.gameObject.SetActive((!DailyScene.Bo_DailyChallenge));
            }, 0.2f));
        }
        StartCoroutine(ResetMapRoot());
    }

    /// <summary>
    /// After one frame and the end of the next, mapRoot is switched off and on again, so its
    /// OnDisable and OnEnable handlers run once the new slots exist.
    /// </summary>
    IEnumerator ResetMapRoot() {
        yield return 1;
        yield return new WaitForEndOfFrame();
        mapRoot.SetActive(false);
        mapRoot.SetActive(true);
    }

    #region Reward ?-? && ?-2||4||6||8

    /// <summary>
    /// True while the level's reward slot has not yet been assigned. JudgeReward sets it, and slot
    /// creation clears it at the first full-length answer.
    /// </summary>
    bool Bo_LevelReward;

    /// <summary>
    /// Only even-numbered levels without a stored "LevelReward" key qualify. "2_4" with no
    /// "LevelReward2_4" key sets the flag; "2_5" never does. It reads CurrentLevel, which Build has
    /// just saved.
    /// </summary>
    void JudgeReward() {
        if (DailyScene.Bo_DailyChallenge) {
            Bo_LevelReward = false;
            return;
        }
        string[] _slvid = CurrentLevel.Split('_');
        int curLv = int.Parse(_slvid[1]);
        if (curLv % 2 == 0 && !PlayerPrefs.HasKey("LevelReward" + CurrentLevel)) {
            Bo_LevelReward = true;
        }
        else {
            Bo_LevelReward = false;
        }
    }
    #endregion

    /// <summary>
    /// Checks the word in a fixed order: real answers, then bonus words, then a miss. Bonus words
    /// found for the first time count toward ExtraWordsScene.CurrentNum and the combo, while a
    /// repeat only shows a tip.
    /// </summary>
    public static void CheckAnswer() {

        // A single letter is treated as a tap, not a word; with no letters traced there is nothing
        // to check.
        if (string.IsNullOrEmpty(CurrentWords) || CurrentWords.Length == 1) {
            print("cancel");
            return;
        }

        // Type "B" levels outside the daily challenge use the level's own Bonuswords, with a flag
        // stored per level and word, such as "ExtraConnectLevel2_4CAT". Other levels use a global
        // "Extra" key whose presence marks a bonus word: 0 means unclaimed and 1 means claimed.
        if (!CurrentGameData.Answers.Contains(CurrentWords)) {
            if (DataManager.LevelType.Equals("B")
                && !DailyScene.Bo_DailyChallenge
                ) {
                // On a type "B" level, a word missing from Bonuswords does not try the global
                // "Extra" keys; it falls straight to the miss handling below.
                if (CurrentGameData.Bonuswords.Contains(CurrentWords)) {
                    if (PlayerPrefs.GetInt("ExtraConnectLevel" + CurrentLevel + CurrentWords, 0) == 0) {
                        ExtraWordsScene.CurrentNum += 1;//添加完额外单词总数+1
                        PlayerPrefs.SetInt("ExtraConnectLevel" + CurrentLevel + CurrentWords, 1);
                        instance.bonuswordsScene.AddWord(CurrentWords);
                        //加连击
                        instance.ShowCombo();
                        instance.CollectExtraWords();
                        AudioManager.PlaySound(9, false);
                    }
                    else {
                        print("Extra repeat");
                        instance.ShowTip("You've already discovered this bonus word!");
                        AudioManager.PlaySound(11, false);
                    }
                    return;
                }
            }
            else if (PlayerPrefs.HasKey("Extra" + CurrentWords)) {
                if (PlayerPrefs.GetInt("Extra" + CurrentWords) == 0) {
                    ExtraWordsScene.CurrentNum += 1;//添加完额外单词总数+1
                    PlayerPrefs.SetInt("Extra" + CurrentWords, 1);
                    //加连击
                    instance.ShowCombo();
                    instance.CollectExtraWords();
                    AudioManager.PlaySound(9, false);
                }
                else {
                    print("Extra repeat");
                    instance.ShowTip("You've already discovered this bonus word!");
                    AudioManager.PlaySound(11, false);
                }
                return;
            }

            // A miss breaks the streak and shakes the current letters.
            instance._combo = 0;

            foreach (Letter l in List_Btn_Letter) {
                l.Shake();
            }
            AudioManager.PlaySound(11, false);
            return;
        }

        // Reveals the first remaining slot with this answer. When no remaining slot matches, only
        // a log line is written, with no sound and no combo change.
        foreach (EmptyAnswer ea in List_EmptyAnswer) {
            if (CurrentWords == ea.Answer) {
                if (DailyScene.Bo_DailyChallenge && instance.DailyTipObj.activeSelf) {
                    instance.DailyTipObj.SetActive(false);
                }
                ea.ShowAnswer(true);
                instance.ShowCombo();

                // ShowCombo has already counted this word. A reward slot gets its own sound,
                // streaks below 4 get the normal sound, and longer streaks get another. On theme 0
                // ShowCombo returns early, so _combo stays 0 and the normal sound plays.
                if (ea.Bo_Reward) {
                    AudioManager.PlaySound(9, false);
                }
                else if (instance._combo < 4) {
                    AudioManager.PlaySound(3, false);
                }
                else {
                    AudioManager.PlaySound(12, false);
                }
                return;
            }
        }
        print("repeat");
    }

    /// <summary>
    /// A daily level ends when the score reaches the target. A normal level ends when no answer
    /// slots remain, and its saved found words are deleted first.
    /// </summary>
    public static void CheckSuccess() {
        if (DailyScene.Bo_DailyChallenge) {
            if (DailyScene.DailyScore >= DailyScene.DailyTargetScore)
                instance.StartCoroutine(instance.IE_Success());
        }
        else {
            if (List_EmptyAnswer.Count == 0) {
                instance.ClearFindedWords();
                instance.StartCoroutine(instance.IE_Success());
            }
        }
    }

    public System.Action succrssAction;
    public Image ConnectWordsImg, Img_ConnectLetter;
    public Sprite[] ConnectBoardSp;
    private int _combo;
    private float _comboCD;
    public Image Img_ComboBoard, Img_Combo;
    public Transform Tran_ExtraWordsLight;

    /// <summary>
    /// Clones the preview board with the bonus sprite, lifts it to local y 4, and shrinks it to 0.8
    /// with an ease-in over 0.3 seconds. It then grows back over 0.6 seconds, follows curvySpline2
    /// for 0.6 seconds while shrinking to zero, and is destroyed.
    /// </summary>
    void CollectExtraWords() {
        Image _c = (Image)Instantiate(ConnectWordsImg, ConnectWordsImg.transform.position, Quaternion.identity);
        _c.overrideSprite = ConnectBoardSp[3];
        _c.transform.SetParent(transform);
        _c.transform.DOLocalMoveY(4, 0.3f);

        _c.transform.DOScale((new Vector3(1,1,1)) * 0.8f, 0.3f).SetEase(Ease.InCirc).OnComplete(() =>
        {
            _c.transform.DOScale((new Vector3(1, 1, 1)) * 1f, 0.6f).OnComplete(() =>
            {
                _c.transform.DOPath(curvySpline2.GetApproximation(), 0.6f, PathType.Linear);
                _c.transform.DOScale(Vector3.zero, 0.6f).OnComplete(() =>
                {
                    Destroy(_c.gameObject);
                });
            });
        });
    }

    /// <summary>
    /// Marks the level finished at once, so the buttons stop responding, then waits 1.2 seconds
    /// before tearing down. Once the stored Chapter5 value is at least 3, the Success scene opens;
    /// before that, the guide's level-over step runs after 0.5 seconds.
    /// </summary>
    IEnumerator IE_Success() {
        TJGA.T09();
        //关掉跳过按钮
        gameGuide.skipBtn.SetActive(false);
        TJGA.FinishLevel(BuildLvid);

        Bo_Playing = false;
        yield return new WaitForSeconds(1.2f);
        //通关前关闭加金币场景
        if(succrssAction != null)
        {
            succrssAction();
        }
        GameRecovery();
        bonuswordsScene.ClearWords();
        List_Btn_Letter.Clear();
        List_EmptyAnswer.Clear();

        if (PlayerPrefs.GetInt("Chapter5", 0) >= 3) {
            yield return new WaitForSeconds(0.01f);
            SceneManager.instance.OpenScene(SceneManager.SceneName.Success);//->Gold Board
        }
        else {
            yield return new WaitForSeconds(.5f);
            gameGuide.OnLevel1Over();
        }
    }

    /// <summary>
    /// Performs the same teardown as IE_Success, but without the finish calls or any change to
    /// Bo_Playing, then hands control to the guide.
    /// </summary>
    public void SkipGuide()
    {
        //通关前关闭加金币场景
        if (succrssAction != null)
        {
            succrssAction();
        }
        GameRecovery();
        bonuswordsScene.ClearWords();
        List_Btn_Letter.Clear();
        List_EmptyAnswer.Clear();
        gameGuide.Skip();
    }

    /// <summary>
    /// A pool of letter images for the preview. It grows to fit the longest word so far and never
    /// shrinks; unused images are hidden.
    /// </summary>
    List<Image> List_ConnectLetter = new List<Image>();

    /// <summary>
    /// An empty word hides the board and drops its colour sprite. Otherwise images are added until
    /// the pool covers the word: a pool of 3 with a 5-letter word gains 2, and a later 2-letter
    /// word shows 2 and hides 3. When the pool is already large enough, _newLen is zero or negative
    /// and nothing is added.
    /// </summary>
    public void CheckCurrentWords() {
        if (CurrentWords.Length == 0) {
            ConnectWordsImg.gameObject.SetActive(false);
            ConnectWordsImg.overrideSprite = null;
        }
        else {
            int _newLen = CurrentWords.Length - List_ConnectLetter.Count;
            for (int k = 0; k < _newLen; k++) {
                Image _i = (Image)Instantiate(Img_ConnectLetter, ConnectWordsImg.transform.position, Quaternion.identity);
                _i.transform.SetParent(ConnectWordsImg.transform);
                List_ConnectLetter.Add(_i);
            }
            for (int l =0; l < List_ConnectLetter.Count; l++) {
                if (l < CurrentWords.Length) {
                    // The sprite path combines the theme id and the letter, such as
                    // "Theme2/Letters/A.png".
                    List_ConnectLetter[l].sprite = SpriteManager.Load(string.Format("Theme{0}/Letters/{1}.png",GameManager.ThemeID, CurrentWords.Substring(l, 1)));
                    List_ConnectLetter[l].gameObject.SetActive(true);

                    // On theme 0, letters are white for levels 1 and 2 of a chapter and black from
                    // level 3 on.
                    if (GameManager.ThemeID == 0) {
                        string[] _strs = CurrentLevel.Split('_');
                        if (int.Parse(_strs[1]) > 2) {
                            List_ConnectLetter[l].color = Color.black;
                        } else {
                            List_ConnectLetter[l].color = Color.white;
                        }
                    }
                    else {
                        List_ConnectLetter[l].color = Color.white;
                    }
                }
                else {
                    List_ConnectLetter[l].gameObject.SetActive(false);
                }
            }

            ConnectWordsImg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Classifies the word the same way CheckAnswer does, but only recolours the board and shows
    /// tips, changing no progress. ConnectBoardSp index 0 marks a new answer, 1 a non-word, 2 an
    /// answer already found and 3 a bonus word. Colours change only on non-zero themes. Words of 0
    /// or 1 letters return at once, and a too-short word gets a tip but is still classified.
    /// </summary>
    public void CheckCurrentWordsImg() {
        if (CurrentWords.Length <= 1)
            return;

        if (CurrentWords.Length < CurrentGameData.MinLength) {
            ShowTip("Please find the words which match the required word length!");
        }
        if (!CurrentGameData.Answers.Contains(CurrentWords)) {
            if (DataManager.LevelType.Equals("B")
                && !DailyScene.Bo_DailyChallenge
                ) {
                if(CurrentGameData.Bonuswords.Contains(CurrentWords)) {
                    if (PlayerPrefs.GetInt("ExtraConnectLevel" + CurrentLevel + CurrentWords, 0) == 0) {
                        if (GameManager.ThemeID != 0) {
                            ConnectWordsImg.overrideSprite = ConnectBoardSp[3];
                        }
                    } else {
                        if (GameManager.ThemeID != 0) {
                            ConnectWordsImg.overrideSprite = ConnectBoardSp[3];
                        }
                        ShowTip("You've already discovered this bonus word!");
                    }
                }
                else {
                    if (GameManager.ThemeID != 0) {
                        ConnectWordsImg.overrideSprite = ConnectBoardSp[1];
                    }
                }
            }
            else if (PlayerPrefs.HasKey("Extra" + CurrentWords)) {
                if (PlayerPrefs.GetInt("Extra" + CurrentWords) == 0) {
                    if (GameManager.ThemeID != 0) {
                        ConnectWordsImg.overrideSprite = ConnectBoardSp[3];
                    }
                } else {
                    if (GameManager.ThemeID != 0) {
                        ConnectWordsImg.overrideSprite = ConnectBoardSp[3];
                    }
                    ShowTip("You've already discovered this bonus word!");
                }
            }
            else {
                if (GameManager.ThemeID != 0) {
                    ConnectWordsImg.overrideSprite = ConnectBoardSp[1];
                }
            }

            return;
        }

        foreach (EmptyAnswer ea in List_EmptyAnswer) {
            if (CurrentWords == ea.Answer) {
                if (GameManager.ThemeID != 0) {
                    ConnectWordsImg.overrideSprite = ConnectBoardSp[0];
                }
                return;
            }
        }
        ShowTip("You've found this word already!");
        if (GameManager.ThemeID != 0) {
            ConnectWordsImg.overrideSprite = ConnectBoardSp[2];
        }
    }

    /// <summary>
    /// Theme 0 never shows tips. Otherwise any running fade is killed and alpha reset, the text
    /// fades in over 0.5 seconds, holds for 0.8 seconds and fades out over 0.5 seconds.
    /// </summary>
    public void ShowTip(string _str) {
        if (GameManager.ThemeID == 0) { return; }
        ((CanvasGroup)Tran_Tip.GetComponent<CanvasGroup>()).DOKill();
        Tran_Tip.GetComponent<CanvasGroup>().alpha = 0;
        Text_Tip.text = _str;
        ((CanvasGroup)Tran_Tip.GetComponent<CanvasGroup>()).DOFade(1, 0.5f).OnComplete(() =>
        {
            ((CanvasGroup)Tran_Tip.GetComponent<CanvasGroup>()).DOFade(0, 0.5f).SetDelay(0.8f);
        });
    }


    void DailyInit() {
        DailyScene.DailyScore = 0;
        DailyTipObj.SetActive(true);
        CheckDailyScore();
    }

    /// <summary>
    /// Caps the displayed score at the target: 23 of 20 shows "20/20" with a full bar, and 5 of 20
    /// shows "5/20" with the bar at 0.25. The float cast keeps the division from rounding down to
    /// zero.
    /// </summary>
    public void CheckDailyScore() {
        //1/20
        Text_DailyScore.text = Mathf.Min(DailyScene.DailyScore, DailyScene.DailyTargetScore) + "/" + DailyScene.DailyTargetScore;

        Img_DailyScore.DOFillAmount(Mathf.Min(1, (float)DailyScene.DailyScore / DailyScene.DailyTargetScore), 0.3f);
    }

    /// <summary>
    /// Theme 0 never counts streaks. The first word sets _combo to 1 and shows nothing. A streak of
    /// 2–3 shows without the board and 4 or more shows with it. The sprite index is _combo minus 2
    /// clamped to 0–3, so streaks 2, 3, 4 and 5+ use sprites 0–3, and Sp_Combo needs at least four
    /// entries.
    /// </summary>
    void ShowCombo() {
        if (GameManager.ThemeID == 0) {
            return;
        }
        _comboCD = 3;
        _combo++;

        if (_combo < 2)
            return;

        if (_combo < 4) {
            Img_ComboBoard.enabled = false;
        }
        else {
            Img_ComboBoard.enabled = true;
        }
        Img_Combo.sprite = Sp_Combo[Mathf.Clamp(_combo - 2, 0, 3)];
        Img_Combo.SetNativeSize();
        ComboAnim.Stop();
        ComboAnim.Play();
    }


    /// <summary>
    /// Pops a coin in from zero scale with an overshoot over 0.5 seconds. After 0.2 seconds it
    /// flies to the gold counter, where it adds 5 gold and is destroyed, so the balance rises only
    /// on arrival.
    /// </summary>
    public void GetGoldEffect(Vector3 _pos) {
        Transform _t = (Transform)Instantiate(Tran_Gold, _pos, Quaternion.identity);
        _t.SetParent(Tran_GoldEffect);
        _t.DOScale(Vector3.one, 0.5f).ChangeStartValue(Vector3.zero, -1).SetEase(Ease.OutBack).OnComplete(() =>
        {
            _t.DOMove(Tran_Gold.position, 0.5f).OnComplete(() =>
            {
                GameManager.Gold += 5;
                Destroy(_t.gameObject);
            }).SetDelay(0.2f);
        });
    }

    /// <summary>
    /// Plays the particle effect and moves it to local position (0, 5.3). The daily score display
    /// refreshes only when it arrives, so the bar lags the score by 0.5 seconds.
    /// </summary>
    public void AddScoreEffect(Vector3 _pos) {
        _pos.z = -0.1f;
        Transform _t = (Transform)Instantiate(Tran_ScoreEffect, _pos, Quaternion.identity);
        _t.SetParent(Tran_GoldEffect);
        _t.GetComponent<ParticleSystem>().Play();

        _t.DOLocalMove(new Vector3(0, 5.3f, -.1f), 0.5f).OnComplete(() =>
        {
            CheckDailyScore();
            Destroy(_t.gameObject);
        });
    }

    public void CheckExtraWordsNum() {
        // The extra-words light shows from 10 collected words upward.
        Tran_ExtraWordsLight.gameObject.SetActive(ExtraWordsScene.CurrentNum >= 10);
    }

    public void OpenFreeGold() {
        // Like the other buttons below, this ignores taps once no slots remain or play has
        // stopped, which covers the 1.2 second success delay.
        if (List_EmptyAnswer.Count == 0 || !Bo_Playing) {
            return;
        }
        AudioManager.PlaySound(5, false);
        if (!HolaAbtConfig<RewardVideoAbt>.Get("freeCoin_video").CheckTime()) {
            ShowTip("No more free coins today.");
            return;
        }
        SceneManager.instance.OpenScene(SceneManager.SceneName.FreeGoldTip);
    }

    public void OpenMenu() {
        if (List_EmptyAnswer.Count == 0 || !Bo_Playing) {
            return;
        }

        if (DailyScene.Bo_DailyChallenge) {
            TJGA.Event("ChallengePlay_SettingButton");
        }
        else {
            TJGA.Event("Level_SettingButton");
        }

        AudioManager.PlaySound(5, false);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Menu);
    }

    public void OpenShop() {
        if (List_EmptyAnswer.Count == 0 || !Bo_Playing) {
            return;
        }

        if (DailyScene.Bo_DailyChallenge) {
            TJGA.Event("ChallengePlay_Shop");
            TJGA.T0C("Game_ShopButton");
        }
        else {
            TJGA.Event("Level_Shop");
            TJGA.T0C("Game_ShopButton");
        }

        AudioManager.PlaySound(5, false);
        SceneManager.instance.OpenScene(SceneManager.SceneName.Shop);
    }

    public void OpenExtraWords() {
        if (List_EmptyAnswer.Count == 0 || !Bo_Playing) {
            return;
        }

        TJGA.Event("Level_PrizeBox");

        AudioManager.PlaySound(5, false);//open sound
        SceneManager.instance.OpenScene(SceneManager.SceneName.ExtraWords);
    }

    /// <summary>
    /// Reveals part of the first remaining answer. It costs 120 while the stored Chapter16 value is
    /// at most 12, and 80 after. When isFree is true, the gold check and the charge are skipped,
    /// but the hint-consume call still receives needCoin.
    /// </summary>
    public void Tip(bool isFree = false) {
        if (List_EmptyAnswer.Count == 0 || !Bo_Playing) {
            return;
        }

        int needCoin = 0;
        if (PlayerPrefs.GetInt("Chapter" + 16, 0) <= 12)
        {
            needCoin = 120;
        }
        else
        {
            needCoin = 80;
        }
        if (DailyScene.Bo_DailyChallenge) {
            TJGA.Event("ChallengePlay_Hint");
        }
        else {
            TJGA.Event("Level_Hint");
        }

        // Short of gold: b_TipOpen is set only when b_firstFreeTip is set, and the shop opens only
        // once the stored Chapter4 value is above 1.
        if (GameManager.Gold < needCoin && !isFree) {
            TJGA.Event("Hint_ToShop");

            if (!DailyScene.Bo_DailyChallenge) {
                TJGA.T0C("Game_HintButton");
            } else
            {
                TJGA.T0C("DailyChallenge_HintButton");
            }

            AudioManager.PlaySound(5, false);
            if(b_firstFreeTip)
                b_TipOpen = true;

            if(PlayerPrefs.GetInt("Chapter"+4, 0)>1)
                SceneManager.instance.OpenScene(SceneManager.SceneName.Shop);
        }
        else {
            TJGA.TipCount++;

            TipAnim.Stop();
            TipAnim.Play();

            GameManager.Gold -= isFree ? 0 : needCoin;
            if (DailyScene.Bo_DailyChallenge) {
                TJGA.T0G("DailyChallenge_HintConsume", needCoin, 1);
            } else {
                TJGA.T0G("Game_HintConsume", needCoin, 1);
            }
            TJGA._C += isFree ? 0 : needCoin;

            AudioManager.PlaySound(2, false);
            if (DailyScene.Bo_DailyChallenge && DailyTipObj.activeSelf) {
                DailyTipObj.SetActive(false);
            }
            TJGA.T0U(BuildLvid, "0");
            List_EmptyAnswer[0].ShowTip();
        }
    }

    /// <summary>
    /// Counts shuffles since Build. Only the third one can offer the video coin scene.
    /// </summary>
    int reorderCount;
    /// <summary>
    /// Refused during the 0.9 second cooldown, when play has stopped, or while a word is being
    /// traced.
    /// </summary>
    public void Reorder() {
        if (Bo_isReorder || !Bo_Playing || !string.IsNullOrEmpty(CurrentWords)) {
            return;
        }

        if (DailyScene.Bo_DailyChallenge) {
            TJGA.Event("ChallengePlay_Shuffle");
        }
        else {
            TJGA.Event("Level_Shuffle");
        }
        AudioManager.PlaySound(7, false);
        List_LetterPos.Clear();
        Bo_isReorder = true;
        StartCoroutine(MyFunction.DelayDo(delegate {
            Bo_isReorder = false;
        }, 0.9f));
        Act_Reorder();

        float _rotate = 0;
        // Tweens a value from 0 to 1 over 0.5 seconds and sets the ring's Z angle to -360 times
        // that value, spinning the letters one full turn clockwise.
        DOTween.To(() => _rotate, x => _rotate = x, 1f, 0.5f).OnUpdate(delegate {
            DateSetting.SetLocalEulerAnglesZ(LettersGroup, _rotate * -360f);
        });

        reorderCount++;
        // The offer needs the third shuffle exactly, both video checks, and AudioManager.VideoADs.
        // Checkdwnld picks between the two coin scenes.
        if (reorderCount == 3 && HolaAbtConfig<RewardVideoAbt>.Get("dwnldFreeCoin_video").CheckdwnldMaxTimes() && AudioManager.VideoADs) {
            if (HolaAbtConfig<RewardVideoAbt>.Get("dwnldFreeCoin_video").Checkdwnld()) {
                SceneManager.instance.OpenScene(SceneManager.SceneName.ClickGoldTip);
            } else {
                FreeGoldTipScene.isdwnld = true;
                SceneManager.instance.OpenScene(SceneManager.SceneName.FreeGoldTip);
            }
        }
    }

    /// <summary>
    /// Each call destroys the old trailing point, adds a fixed point at the given position, then
    /// adds a new trailing point at the same spot. The spline therefore always ends with every
    /// fixed point followed by one trailing point that LateUpdate moves.
    /// </summary>
    public static void AddCurvySplineSegment(Vector3 position) {
        if (curvySpline == null) {
            curvySpline = GameObject.Find("SplineOuter").GetComponent<CurvySpline>();
        }
        if (mouseSplineSegment != null) {
            Destroy(mouseSplineSegment.gameObject);
        }
        CurvySplineSegment _c = curvySpline.Add();
        _c.transform.SetParent(curvySpline.transform);
        _c.transform.position = position;
        List_Curvy.Add(_c);
        mouseSplineSegment = curvySpline.Add();
        mouseSplineSegment.transform.SetParent(curvySpline.transform);
        mouseSplineSegment.transform.position = position;
    }

    /// <summary>
    /// Removes only the newest fixed point; the trailing point stays. An empty list returns at
    /// once.
    /// </summary>
    public static void RemoveCurvySplineSegment() {
        if (List_Curvy.Count == 0) return;
        if (List_Curvy[List_Curvy.Count - 1].gameObject != null) {
            Destroy(List_Curvy[List_Curvy.Count - 1].gameObject);
            List_Curvy.RemoveAt(List_Curvy.Count - 1);
        }
    }

    List<string> findedWords;
    public bool b_firstFreeTip = false;
    public bool b_TipOpen = false;
    public static System.Action Act_Reorder;

    /// <summary>
    /// Found words are stored per level id, separated by semicolons. "CAT;ACT" loads two entries; a
    /// missing or empty value loads none.
    /// </summary>
    void InitFindedWords() {
        findedWords = new List<string>();

        string tmpStr = PlayerPrefs.GetString("FindedWords" + CurrentGameData.LvID);
        if (!string.IsNullOrEmpty(tmpStr))
        {
            string[] strs = tmpStr.Split(';');
            for (int i = 0; i < strs.Length; i++)
            {
                findedWords.Add(strs[i]);
            }
        }
    }

    /// <summary>
    /// Does not check for duplicates, and rewrites the whole stored list on every call.
    /// </summary>
    public void AddFindedWords(string _word)
    {
        findedWords.Add(_word);
        SaveFindedWords();
    }

    void ClearFindedWords()
    {
        findedWords.Clear();
        PlayerPrefs.DeleteKey("FindedWords" + CurrentGameData.LvID);
    }

    public bool CheckInFindedWords(string _word) {
        return findedWords.Contains(_word);
    }

    /// <summary>
    /// Joins the list with semicolons: ["CAT", "ACT"] becomes "CAT;ACT".
    /// </summary>
    void SaveFindedWords()
    {
        string tmpStr = string.Empty;
        foreach (string str in findedWords)
        {
            if (string.IsNullOrEmpty(tmpStr))
            {
                tmpStr += str;
            }
            else
            {
                tmpStr = tmpStr + ";" + str;
            }
        }
        PlayerPrefs.SetString("FindedWords" + CurrentGameData.LvID, tmpStr);
    }

    /// <summary>
    /// Reveals up to three hidden cells across all remaining slots. It costs 230 while the stored
    /// Chapter16 value is at most 12, and 150 after; the initial 150 is always overwritten. It has
    /// no free path.
    /// </summary>
    public void Show3Tips() {
        if (List_EmptyAnswer.Count == 0 || !Bo_Playing) {
            return;
        }

        int needCoin = 150;
        if (PlayerPrefs.GetInt("Chapter" + 16, 0) <= 12) {
            needCoin = 230;
        }
        else
        {
            needCoin = 150;
        }

        TJGA.Event("Level_3Hint");

        if (GameManager.Gold < needCoin) {
            TJGA.Event("3Hint_ToShop");
            TJGA.T0C("Game_3HintButton");

            AudioManager.PlaySound(5, false);
            if (b_firstFreeTip)
                b_TipOpen = true;

            if (PlayerPrefs.GetInt("Chapter" + 4, 0) > 1)
                SceneManager.instance.OpenScene(SceneManager.SceneName.Shop);
        }
        else {
            GameManager.Gold -= needCoin;

            TJGA.TipCount++;
            List<Empty> _withOutAnswerLetterList = new List<Empty>();

            foreach (EmptyAnswer ea in List_EmptyAnswer) {
                for (int i = 0; i < ea.List_Empty.Count; i++) {
                    if (!ea.List_Empty[i].Img_Word.enabled)
                        _withOutAnswerLetterList.Add(ea.List_Empty[i]);
                }
            }
            // With 3 or fewer hidden cells, all of them are revealed, saved and checked for a
            // completed answer.
            if (_withOutAnswerLetterList.Count <= 3) {
                foreach (Empty e in _withOutAnswerLetterList) {
                    e.ShowTip();
                    e.emptyAnswer.SaveTip(e);
                    e.emptyAnswer.CheckShowAnswer();
                }
            }
            else {
                // Otherwise three distinct cells are chosen at random. Each chosen index is
                // removed from the index list, so none repeats. With 10 hidden cells, the list
                // starts at 0–9 and drops one index per pick.
                List<int> _indexList = new List<int>();
                for (int i = 0; i < (_withOutAnswerLetterList.Count); i++) {
                    _indexList.Add(i);
                }
                for (int j = 0; j < 3; j++) {
                    int _index = _indexList[Random.Range(0, _indexList.Count)];
                    _indexList.Remove(_index);
                    _withOutAnswerLetterList[_index].ShowTip();
                    _withOutAnswerLetterList[_index].emptyAnswer.SaveTip(_withOutAnswerLetterList[_index]);
                    _withOutAnswerLetterList[_index].emptyAnswer.CheckShowAnswer();
                }
            }
        }
    }

    /// <summary>
    /// Counts the active children of AnswerGroup, adds one, and tweens the scale over 0.2 seconds.
    /// With 4 active children the count is 5, giving 0.62. A count above 8 leaves the scale
    /// unchanged.
    /// </summary>
    public void FitAnswerGroup(){
        int answerLength = 0;
        for (int i = 0; i < AnswerGroup.transform.childCount; i++)
        {
            if (AnswerGroup.transform.GetChild(i).gameObject.active)
            {
                answerLength++;
            }
        }
        answerLength ++;

        if (answerLength <= 3)
        {
            AnswerGroup.transform.DOScale(Vector3.one,0.2f);
        }
        else if (answerLength == 4)
        {
            AnswerGroup.transform.DOScale(Vector3.one *0.8f, 0.2f);
        }
        else if (answerLength == 5)
        {
            AnswerGroup.transform.DOScale(Vector3.one * 0.62f, 0.2f);
        }
        else if (answerLength == 6)
        {
            AnswerGroup.transform.DOScale(Vector3.one * 0.52f, 0.2f);
        }
        else if (answerLength == 7)
        {
            AnswerGroup.transform.DOScale(Vector3.one * 0.42f, 0.2f);
        }
        else if (answerLength == 8)
        {
            AnswerGroup.transform.DOScale(Vector3.one * 0.35f, 0.2f);
        }
    }
}
