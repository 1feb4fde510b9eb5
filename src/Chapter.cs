/*
 * Drives one chapter entry in a chapter list. Set stores the chapter number, and Check styles the
 * entry as cleared, current or locked by comparing that number with ChapterScene.CurrentChapter
 * and the saved level progress. BuildLevel opens or closes the chapter, using the shared static
 * ChapterScene.lastChapter and ShowChapter so that opening one chapter first closes the one opened
 * before it. Opening spawns one Level per level count, one per frame. Closing destroys them newest
 * first, also over frames, while RecoveryLevelImmediately removes them all at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Chapter : MonoBehaviour
{    
    /// <summary>
    /// ID is 1-based because it indexes LvCount as ID - 1, so an ID of 0 would throw.
    /// </summary>
    int ID;
    public Text Title;
    public Text LvProgress;
    public Image Img_Red;
    public Level Pref_Level;

    List<Level> List_Level = new List<Level>();

    void OnDisable()
    {        
    }

    public void Set(int _id)
    {
        ID = _id;
        Check();
    }

    void Check()
    {
        Title.text = "Chapter " + ID;

        // Earlier chapters and the current chapter get alpha 1 and later ones get 0.5; BuildLevel
        // later reads this alpha to tell locked chapters apart.
        if (ID < ChapterScene.CurrentChapter)
        {
            GetComponent<CanvasGroup>().alpha = 1;
            LvProgress.text = "Clear";
            Img_Red.color = Color.white;
        }
        else if (ID == ChapterScene.CurrentChapter)
        {
            GetComponent<CanvasGroup>().alpha = 1;
            int value = PlayerPrefs.GetInt("Chapter" + ID, 0);
            // A saved value above the level count counts as clear; e.g. with 10 levels, a value of
            // 11 shows "Clear" while 10 shows "10/10".
            if (value > ChapterScene.instance.LvCount[ID - 1])
            {
                LvProgress.text = "Clear";
                Img_Red.color = Color.white;
            }
            else
            {
                LvProgress.text = PlayerPrefs.GetInt("Chapter" + ID) + "/" + ChapterScene.instance.LvCount[ID - 1];
                Img_Red.color = new Color32(200, 200, 200, 255);
            }
        }
        else
        {
            GetComponent<CanvasGroup>().alpha = 0.5f;
            LvProgress.text = "-/-";
            Img_Red.color = new Color32(200, 200, 200, 255);
        }
    }

    public void BuildLevel()
    {        
        // An alpha below 1, set by Check, marks a locked chapter, so clicks on it do nothing.
        if (GetComponent<CanvasGroup>().alpha < 1)
        {
            return;
        }

        // Clicking the chapter that is already shown closes it and resets ShowChapter to 0.
        // Clicking another chapter first closes the old one through lastChapter.
        if (ChapterScene.ShowChapter != ID)
        {
            if (ChapterScene.lastChapter != null)
            {                
                ChapterScene.lastChapter.RecoveryChapter();
            }
            ChapterScene.lastChapter = this;
            ChapterScene.ShowChapter = ID;
            OpenChapter();
        }
        else
        {
            ChapterScene.lastChapter = null;
            ChapterScene.ShowChapter = 0;
            RecoveryChapter();
        }
    }

    public void OpenChapter()
    {
        // The coroutine is started by name so that IERecoveryLevel can stop it with StopCoroutine
        // using the same string.
        StartCoroutine("IEShowLevel");
    }

    public void RecoveryChapter()
    {
        StartCoroutine("IERecoveryLevel");        
    }

    IEnumerator IEShowLevel()
    {
        for (int i = 1; i <= ChapterScene.instance.LvCount[ID - 1]; i++)
        {
            Level _c = Instantiate(Pref_Level, new Vector3(20, 20, 0), Quaternion.identity) as Level;
            _c.transform.SetParent(transform);
            _c.transform.localScale = Vector3.one;
            _c.Set(ID, i);
            List_Level.Add(_c);
            // Yielding here spreads instantiation over frames, so one level appears per frame.
            yield return 2;
        }

        // Width control is switched on only after every level exists.
        GetComponent<VerticalLayoutGroup>().childControlWidth = true;        
    }

    IEnumerator IERecoveryLevel()
    {
        // Stops a spawn that is still running, so no new levels are added while the list is being
        // emptied.
        StopCoroutine("IEShowLevel");        
        GetComponent<VerticalLayoutGroup>().childControlWidth = true;

        // Levels are removed from the end, and the null check skips entries that were already
        // destroyed elsewhere.
        while (List_Level.Count > 0)
        {
            var _l = List_Level[List_Level.Count - 1];
            List_Level.Remove(_l);
            if (_l != null)
            {
                Destroy(_l.gameObject);
            }
            yield return 2;
        }        
        GetComponent<VerticalLayoutGroup>().childControlWidth = false;
    }

    /// <summary>
    /// Destroys every spawned level in the same frame and clears the list; it leaves the layout
    /// flag as it is.
    /// </summary>
    public void RecoveryLevelImmediately()
    {
        if (List_Level == null || List_Level.Count == 0)
        {
            return;
        }        

        for (int i = 0; i < List_Level.Count; i++)
        {
            if (List_Level[i] != null)
            {
                Destroy(List_Level[i].gameObject);
            }
        }

        List_Level.Clear();
    }
}
