/*
 * Loads levels from an XML TextAsset and hands them to LevelCreater one at a time. Start parses
 * every level element with the semicolon-format LevelData constructor and builds the level at
 * index. The coroutine then steps through the remaining levels, waiting the time field's seconds
 * between them. The input field shows the level number counted from 1 and can set it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using UnityEngine.UI;

public class TestCross : MonoBehaviour
{
    public LevelCreater levelCreater;
    public TextAsset textAsset;
    public int index;
    public InputField input;
    public InputField time;
    List<LevelData> datas = new List<LevelData>();
    private int waittime;
    // Use this for initialization
    void Start()
    {
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
    
        xml.LoadXml(textAsset.text);
        XmlNodeList nodeList = xml.SelectSingleNode("objects").ChildNodes;
        input.text = (index + 1).ToString();
        waittime = int.Parse(time.text);
        string level;
        string letters;
        string anwsers;
        foreach (XmlElement obj in nodeList)
        {
            level = obj.GetAttribute("id");
            letters = obj.GetAttribute("letters");
            anwsers = obj.GetAttribute("answers");
            datas.Add(new LevelData(level, letters, anwsers));
        }
       
        CreatLevel();

        

    }

    /// <summary>
    /// Builds levels from the current index to the end, one every waittime seconds; index stays
    /// where it stopped.
    /// </summary>
    IEnumerator StartLevel()
    {
        while (index< datas.Count)
        {
            input.text = (index + 1).ToString();
            CreatLevel();
            index++;
            yield return new WaitForSeconds(waittime);
        }
       
    }


    public void CreatLevel()
    {

        levelCreater.Create(datas[index]);

    }
    public void CreatLevelBySecond()
    {
        // The coroutine is started by name so that StopCreat can stop it with the same string.
        StartCoroutine("StartLevel");
    }

    public void StopCreat()
    {
        StopCoroutine("StartLevel");
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The argument is not used; the field text is parsed again, and int.Parse throws if it is not
    /// a number.
    /// </summary>
    public void SetIndex(string s)
    {
        index = int.Parse(input.text) - 1;
    }

    public void SetTime(string s)
    {
        waittime = int.Parse(time.text);
    }
}
