/*
 * On enable, shows one letter icon for each letter in the current game's Letters minus ID, up to
 * six icons, and sets the matching points text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyScoreTip : MonoBehaviour
{
    public int ID;
    public GameObject[] LettersObj;
    public Text Text_Points;

    int LettersCount = 0;

    private void OnEnable()
    {
        // E.g. 7 letters and an ID of 2 give 5 icons and "+35 Points"; counts outside 2 to 6 keep
        // the old text. LettersObj needs six entries.
        LettersCount = GameScene.CurrentGameData.Letters.Length - ID;

        for (int i = 0; i < 6; i++)
        {
            LettersObj[i].SetActive(i < LettersCount);
        }

        switch (LettersCount)
        {
            case 2:
                Text_Points.text = "+15 Points";
                break;
            case 3:
                Text_Points.text = "+20 Points";
                break;
            case 4:
                Text_Points.text = "+25 Points";
                break;
            case 5:
                Text_Points.text = "+35 Points";
                break;
            case 6:
                Text_Points.text = "+55 Points";
                break;
        }
    }
}
