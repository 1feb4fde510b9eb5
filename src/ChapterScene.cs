/*
 * Shows the chapter list as a recycling scroll view and lets the player leave it for the home or
 * game screen. Awake builds an object pool from the list's own Chapter child and hands the scroll
 * view spawn, fill and despawn callbacks. OnEnable then waits half a second and scrolls to the
 * stored chapter, which lives in PlayerPrefs behind a static property.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ChapterScene : SceneCtrl
{
    public static ChapterScene instance;
    public static Action Check;
    public ScrollRect SR_Chapter;
    public static int ShowChapter = 0;
    public LoopScrollRect LSR_Chapter;
    [Header("关卡设置")]
    public int[] LvCount;
    public Chapter Pref_Chapter;
    public Transform ChapterGroup;
    public static Chapter lastChapter;

    public static List<Chapter> List_Chapter = new List<Chapter>();

    /// <summary>
    /// The length of LvCount sets how many cells the scroll view holds.
    /// </summary>
    public int ChapterCount
    {
        get { return LvCount.Length; }
    }

    /// <summary>
    /// The stored value is 1-based and defaults to 1, so a new player starts at the first chapter.
    /// </summary>
    public static int CurrentChapter
    {
        set { PlayerPrefs.SetInt("Chapter", value); }
        get { return PlayerPrefs.GetInt("Chapter", 1); }
    }

    void Awake()
    {
        instance = this;
		PoolManagerUtils.CreatePrefabPool(PoolManagerUtils.PoolKey.ImageRoot, LSR_Chapter.gameObject.FindChild("Chapter"));
        InitLoopPool();
    }

    void OnEnable()
    {
        ShowChapter = 0;
        Debug.Log("ShowChapter:" + ShowChapter);
        StartCoroutine(IEBuildChapter());
    }

    void InitLoopPool()
    {
        LoopScrollManager.Start(LSR_Chapter, ChapterCount, callBack: (obj, index) =>
        {
            obj.transform.AttachTo(LSR_Chapter.content.transform, true);
            var spawn = obj.GetComponent<Chapter>();
            // Cell indexes start at 0 and chapter numbers at 1, so cell 0 shows chapter 1.
            spawn.Set(index + 1);
        }, despawnCall: (item, index) =>
        {
            Chapter temp = item.GetComponent<Chapter>();
            temp.RecoveryLevelImmediately();
            PoolManagerUtils.PushPrefab( PoolManagerUtils.PoolKey.ImageRoot, item.gameObject);
        },spawnCall:()=>
		{
			return PoolManagerUtils.PopPrefab(PoolManagerUtils.PoolKey.ImageRoot);
		});
    }

    IEnumerator IEBuildChapter()
    {
        yield return new WaitForSeconds(0.5f);
        // Converts back to a 0-based cell index, so stored chapter 3 fills from cell 2.
        LSR_Chapter.RefillCells(CurrentChapter - 1);
    }

    public void Home()
    {
        TJGA.Event("Chapter_Home");
        AudioManager.PlaySound(0);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Home, null);
    }
    public void Back()
    {
        TJGA.Event("Chapter_Resume");
        AudioManager.PlaySound(1, false);
        SceneManager.instance.ChangeTo(SceneManager.SceneName.Game, () => {
            GameScene.instance.Build(GameScene.CurrentLevel);
        });
    }
}
