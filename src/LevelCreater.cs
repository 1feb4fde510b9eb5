/*
 * Lays out a level's answer words as a crossword on an integer grid and spawns one UI letter tile
 * per cell. Create builds a Words entry for each answer in the static words list, anchors the
 * longest one horizontally at the origin, then lets each remaining word try to cross a word that
 * is already placed. CheckBind, CheckHaveDuplicate and CheckInOthers all read that shared list.
 * Tiles are created, and the level is kept in canCrossData for CreateXML to write out, only when
 * every word got a place. LevelData parses the letters, answers and bonus words strings and joins
 * them back into text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.IO;
using System.Linq;

public class LevelCreater : MonoBehaviour
{
    public GameObject prefab;


    /// <summary>
    /// Tiles spawned by CreatGameobjs; Create destroys them before it lays out the next level.
    /// </summary>
    public List<GameObject> level = new List<GameObject>();

    /// <summary>
    /// Levels whose words were all placed, each added at most once by reference; CreateXML writes
    /// this list.
    /// </summary>
    public List<LevelData> canCrossData = new List<LevelData>();

    /// <summary>
    /// Static and shared by every Words instance for the overlap checks, so it holds one layout at
    /// a time and Create clears it first.
    /// </summary>
    public static List<Words> words = new List<Words>();

    /// <summary>
    /// One answer on the grid. startPos is its first cell in whole grid units, ish true means it
    /// runs along +x and false along -y, and binded maps one of its letter indexes to the word that
    /// crosses it there.
    /// </summary>
    public class Words
    {
        public string letters;
        public Vector2 startPos = Vector2.zero;
        public Dictionary<int, Words> binded;
        public bool inited = false;
        public bool ish;
        public Words(string s)
        {
            letters = s;
            binded = new Dictionary<int, Words>();
            inited = false;
        }

        /// <summary>
        /// Succeeds only against a placed target that has fewer than two crossings, on a matching
        /// letter whose target index and both neighbours are still free. This word takes the
        /// opposite orientation. If the result overlaps another word, the bindings are rolled back
        /// and the search goes on; on the first clean fit the word is marked placed. After a false
        /// return, startPos and ish may still hold values from a rejected try.
        /// </summary>
        public bool CheckBind(Words target)
        {
            if (target.binded.Count >= 2) return false;
            if (!target.inited)
                return false;
            for (int j = 0; j < target.letters.Length; j++)
            {
                for (int i = 0; i < letters.Length; i++)
                {
                    if (letters[i].Equals(target.letters[j]) && !target.binded.ContainsKey(j) &&
                        !target.binded.ContainsKey(j - 1) && !target.binded.ContainsKey(j + 1) &&
                        target.binded.Count < target.letters.Length
                        )
                    {
                        ish = !target.ish;
                        if (ish)
                        {
                            if (target.ish)
                            {
                                startPos = target.startPos + Vector2.right * j - Vector2.right * i;
                            }
                            else
                            {
                                // The target is vertical here, so the shared cell is
                                // target.startPos + down*j and this word starts i cells to its
                                // left; a target at (0,0) with j=2 and i=1 gives (-1,-2).
                                startPos = target.startPos + Vector2.down * j - Vector2.right * i;
                            }
                        }
                        else
                        {
                            if (target.ish)
                            {
                                // The target is horizontal here, so the shared cell is
                                // target.startPos + right*j and this word starts i cells above it;
                                // a target at (0,0) with j=3 and i=2 gives (3,2).
                                startPos = target.startPos + Vector2.right * j - Vector2.down * i;
                            }
                            else
                            {
                                startPos = target.startPos + Vector2.down * j - Vector2.down * i;
                            }
                        }
                        // The bindings are added before the overlap test so that CheckInOthers
                        // skips the target through its binded values and does not count the shared
                        // cell as a clash.
                        target.binded.Add(j, this);
                        binded.Add(i, target);

                        if (CheckHaveDuplicate())
                        {
                            target.binded.Remove(j);
                            binded.Remove(i);
                        }
                        else
                        {
                            inited = true;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when any cell of this word lands exactly on a cell of a placed word that
        /// does not list this word as a crossing. Cells are whole-number vectors, so the exact
        /// Vector2 comparison holds.
        /// </summary>
        public bool CheckHaveDuplicate()
        {
            for (int i = 0; i < words.Count; i++)
            {
                if (words[i].inited)
                    for (int j = 0; j < letters.Length; j++)
                    {
                        if (ish)
                        {
                            if (CheckInOthers(startPos + Vector2.right * j, words[i])) return true;
                        }
                        else
                        {
                            if (CheckInOthers(startPos + Vector2.down * j, words[i])) return true;
                        }
                    }
            }
            return false;
        }

        /// <summary>
        /// Tells whether v2 is one of target's cells, walking right or down from target.startPos;
        /// it returns false at once when target is already bound to this word.
        /// </summary>
        public bool CheckInOthers(Vector2 v2, Words target)
        {
            if (!target.binded.ContainsValue(this))
                for (int i = 0; i < target.letters.Length; i++)
                {
                    if (target.ish)
                    {
                        if ((target.startPos + Vector2.right * i).Equals(v2)) return true;
                    }
                    else
                    {
                        if ((target.startPos + Vector2.down * i).Equals(v2)) return true;

                    }
                }
            return false;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Create(LevelData data)
    {
        foreach (var item in level)
        {
            Destroy(item);
        }
        // The shared list is cleared so that the overlap checks see only the words of this level.
        words.Clear();
        //创建每一个单词
        for (int i = 0; i < data.answers.Count; i++)
        {
            words.Add(new Words(data.answers[i]));
        }

        int length = 0;
        Words init = null;
        //首先找出来最长的初始单词
        foreach (var word in words)
        {
            // The strict comparison keeps the first of several equally long words. data.answers
            // must not be empty, because init is used right after this loop.
            if(length < word.letters.Length)
            {
                init = word;
                length = word.letters.Length;
            }
        }
        //设置最长的起始为(0,0)
        init.inited = true;
        init.startPos = Vector2.zero;
        init.ish = true;

            // This is a single pass in list order, and each unplaced word takes the first other
            // word that accepts it. A word whose only possible partner is placed later in the same
            // pass stays unplaced, and then no tiles are built.
            for (int i = 0; i < words.Count; i++)
            {
                if (words[i].inited) continue;
                //再找到其他的跟这个单词匹配
                for (int j = 0; j < words.Count; j++)
                {
                    if (words[i] == words[j]) continue;
                    if (words[i].CheckBind(words[j]))
                    {
                        break;
                    }
                }
            }
        //检查是否全部设置坐标完成
        bool s = true;
        for (int i = 0; i < words.Count; i++)
        {
            s &= words[i].inited;
        }
        //生成字母预制体
        if (s)
        {
            CreatGameobjs();
            // LevelData defines no Equals of its own, so Contains compares references here.
            if (!canCrossData.Contains(data)) canCrossData.Add(data);
        }
    }

    public void CreateXML()
    {
        // The file is rewritten only when test2.xml already exists under Application.dataPath;
        // otherwise nothing is written.
        var urlstr = Application.dataPath + "/test2.xml";
        if (File.Exists(urlstr))
        {
            XmlDocument xml = new XmlDocument();
            XmlElement root = xml.CreateElement("objects");
           

            // Each level gets 0–4 added once before ordering, which roughly keeps level order while
            // jittering nearby levels.
            canCrossData = canCrossData.OrderBy(x => int.Parse(x.level) + Random.Range(0, 5)).ToList();
            // The id is the 1-based position in the shuffled order, not the level field.
            int index = 1;
            foreach (var obj in canCrossData)
            {
                XmlElement item = xml.CreateElement("level");
                item.SetAttribute("id", index.ToString());
                // AppendChild on a node that is already in the tree moves it, so the repeated
                // calls below still leave a single level element.
                root.AppendChild(item);

                item.SetAttribute("letters", obj.BuildLettersInfo());
                root.AppendChild(item);
           
                item.SetAttribute("answers", obj.BuildAnswersInfo());
                root.AppendChild(item);

                item.SetAttribute("bonuswords", obj.BuildBonuswordsInfo());
                root.AppendChild(item);
                index++;

            }

            xml.AppendChild(root);
            // The result is an objects root holding one level element per entry, with id, letters,
            // answers and bonuswords attributes, and it overwrites the file.
            xml.Save(urlstr);

        }

    }

    /// <summary>
    /// Creates a tile for each letter of each word, so every crossing cell gets two tiles on top of
    /// each other. A tile sits at its grid cell times 40: a horizontal word at (-1,-2) puts letter
    /// 2 at (40,-80). The prefab must have a RectTransform root and a child Text.
    /// </summary>
    public void CreatGameobjs()
    {
        for (int i = 0; i < words.Count; i++)
        {
            for (int j = 0; j < words[i].letters.Length; j++)
            {
                GameObject g = Instantiate(prefab, transform);
                level.Add(g);
                g.GetComponentInChildren<Text>().text = words[i].letters[j] + string.Empty;
                g.SetActive(true);
                if (words[i].ish)
                {
                    (g.transform as RectTransform).anchoredPosition = (words[i].startPos + Vector2.right * j) * 40;
                }
                else
                    (g.transform as RectTransform).anchoredPosition = (words[i].startPos + Vector2.down * j) * 40;
            }
        }
    }
}

public class LevelData
{
    public string level;
    public char[] letters;
    public List<string> answers;
    public List<string> bonuswords;
    public string levelTotleInfo;


    public static List<string> needRemove = new List<string>();



    /// <summary>
    /// Reads the semicolon format that the Build methods write. Empty answer pieces are skipped.
    /// Each letter piece gives its first char, and an empty piece leaves '\0': "a;;b" gives
    /// {'a','\0','b'}. bonuswords stays null.
    /// </summary>
    public LevelData(string _level, string _letters, string _answers)
    {
        string[] s = _answers.Split(';');
        answers = new List<string>();
        for (int i = 0; i < s.Length; i++)
        {
            if (string.IsNullOrEmpty(s[i])) continue;
         
            answers.Add(s[i]);
        }
             s = _letters.Split(';');
        letters = new char[s.Length];
        for (int i = 0; i < s.Length; i++)
        {
            if (string.IsNullOrEmpty(s[i])) continue;
            letters[i] = s[i][0];
        }


        level = _level;
    }

    /// <summary>
    /// Runs only when four arguments are passed, since a three-argument call binds to the other
    /// constructor. Answers end at any of the digits 1 to 4, and the text after the last digit is
    /// dropped: "CAT1DOG2" keeps CAT and DOG, while "CAT1DOG" keeps only CAT. Spaces are removed
    /// from the bonus words before they are split the same way.
    /// </summary>
    public LevelData(string _level, string _letters, string _answers,string _bonuswords = "")
    {
        level = _level;
        letters = _letters.ToCharArray();
        string[] s = _answers.Split("1234".ToCharArray());
        answers = new List<string>();
        for (int i = 0; i < s.Length-1; i++)
        {
            if (string.IsNullOrEmpty(s[i])) continue;
            answers.Add(s[i]);
        }
        if (!string.IsNullOrEmpty(_bonuswords))
        {
            s = _bonuswords.Replace(" ", string.Empty).Split("1234".ToCharArray());
            bonuswords = new List<string>();
            for (int i = 0; i < s.Length - 1; i++)
            {
                if (string.IsNullOrEmpty(s[i])) continue;
                bonuswords.Add(s[i]);
            }
        }
    }

    /// <summary>
    /// Joins the letters with ';' so that the semicolon constructor can read them back: {'a','b'}
    /// gives "a;b".
    /// </summary>
    public string BuildLettersInfo()
    {
        string i = string.Empty;
        for (int a = 0; a < letters.Length; a++)
        {
            if (string.IsNullOrEmpty(i))
                i += letters[a].ToString();
            else
            {
                i = i + ";" + letters[a].ToString();
            }
        }

        return i;
    }

    public string BuildAnswersInfo()
    {
        string i = string.Empty;
        for (int a = 0; a < answers.Count; a++)
        {
            if (string.IsNullOrEmpty(i))
                i += answers[a];
            else
            {
                i = i + ";" + answers[a];
            }
        }

        return i;
    }

    /// <summary>
    /// Returns an empty string when there are no bonus words, which gives an empty attribute in
    /// CreateXML.
    /// </summary>
    public string BuildBonuswordsInfo()
    {
        string i = string.Empty;
        if (bonuswords == null || bonuswords.Count == 0)
            return i;
        for (int a = 0; a < bonuswords.Count; a++)
        {
            if (string.IsNullOrEmpty(i))
                i += bonuswords[a];
            else
            {
                i = i + ";" + bonuswords[a];
            }
        }

        return i;
    }


}
