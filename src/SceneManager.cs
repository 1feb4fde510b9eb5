/*
 * Shows and hides UI screens, each a SceneCtrl child of MainCanvas named after a SceneName value,
 * and tracks open screens in a static stack, SceneList, whose last entry is CurrentScene.
 * OpenScene pushes a screen, orders it in depth and hierarchy, and blocks input for 0.2 seconds
 * through a transparent overlay; CloseScene and CloseAll remove entries. ChangeTo closes every
 * open screen and opens one after a half-second delay, with a water transition when a theme is
 * set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneManager : MonoBehaviour {
    public enum SceneName
    {
        Game, Home, Daily, Success, Menu, Chapter, Shop, Settings,
        Theme,ExtraWords,GoldReward, Package, Explanation, FreeGoldTip, FreeTipTip, ThemeTip,DailyTip,TryOutOfDate,RateUs,
        ClickGoldTip, ThemeBuyTip, ThemeBuyTipNoSale,ItemTip
        , none
    }
    public static SceneManager instance;
    public Animation ChangeAnim;
    public WaterAni WaterAni;
    public Transform MainCanvas;
    [HideInInspector]
    public SceneCtrl[] Scenes;
    private GameObject ForbidClickObj;
    public static SceneName CurrentScene
    {
        get
        {
           if(SceneList.Count == 0)
           {
                return SceneName.none;
            }
            return SceneList[SceneList.Count - 1];
        }
    }
    public static SceneName LastScene
    {
        get
        {
            if (SceneList.Count <= 1)
            {
                return SceneName.none;
            }
            return SceneList[SceneList.Count - 2];
        }
    }
    public static List<SceneName> SceneList = new List<SceneName>();
    public static SceneName NextScene;
    public static SceneName LastChangeScene;
    void Awake()
    {
        instance = this;

        // none is the last value, so its number is the count of real screens; every value before
        // it needs a child with exactly that name, or the lookup fails.
        int SceneNum = (int)SceneName.none;
        Scenes = new SceneCtrl[SceneNum];
        for (int i = 0; i < SceneNum; i++)
        {
            Scenes[i] = MainCanvas.Find(((SceneName)i).ToString()).GetComponent<SceneCtrl>();
        }

        ForbidClickObj = new GameObject();
        ForbidClickObj.name = "ForbidClick";
        // Fully transparent white keeps the image invisible while it still catches raycasts.
        ForbidClickObj.AddComponent<UnityEngine.UI.Image>().color = Color.white * 0;
        ForbidClickObj.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height) / 100;
        ForbidClickObj.transform.SetParent(MainCanvas);
        ForbidClickObj.transform.SetAsLastSibling();
        DateSetting.SetLocalPositionZ(ForbidClickObj.transform, -9.5f);
        ForbidClickObj.SetActive(false);
    }

    public void ChangeTo(SceneName scenename, System.Action _action = null)
    {
        StartCoroutine(IE_ChangeScene(scenename, _action));
    }

    IEnumerator IE_ChangeScene(SceneName scenename, System.Action _action = null)
    {
        if(GameManager.ThemeID != 0)
        {
            WaterAni.Play();
            AudioManager.PlaySound(13);
        }
        yield return new WaitForSeconds(0.5f);
        // Recorded before CloseAll empties the stack.
        LastChangeScene = CurrentScene;
        CloseAll();
        OpenScene(scenename);
        if (_action != null)
            _action();

        yield return new WaitForSeconds(0.33f);
    }

    public void OpenScene(SceneName scenename)
    {
        SceneList.Add(scenename);
        // Each new screen sits 2 units nearer in z than the one before it: the first at 0, the
        // second at -2, the third at -4.
        DateSetting.SetPositionZ(Scenes[(int)scenename].transform, (-SceneList.Count) * 2+2);
        // childCount - 2 puts the screen just below the last child, which Awake made the click
        // blocker.
        Scenes[(int)scenename].transform.SetSiblingIndex(MainCanvas.childCount-2);
        StartCoroutine(CantClick(0.2f));
        Scenes[(int)scenename].OpenScene();
    }

    IEnumerator CantClick(float t)
    {
        ForbidClick(true);
        yield return new WaitForSeconds(t);
        ForbidClick(false);
    }

    public void ForbidClick(bool isforbid)
    {
        ForbidClickObj.SetActive(isforbid);
    }

    public void CloseScene(SceneName scenename)
    {
        if (!SceneList.Contains(scenename))
            return;
        Scenes[(int)scenename].CloseScene();
        // Remove drops only the first matching entry, and OpenScene does not check for duplicates.
        SceneList.Remove(scenename);
    }

    public void CloseAll()
    {
        foreach(SceneName name in SceneList)
        {
            Scenes[(int)name].CloseScene();
        }
        SceneList.Clear();
    }
}
