/*
 * Rating panel with a star picker board and a follow-up board. OpenScene saves that the prompt was
 * shown, scales in the o1 board, finds the star children by name and clears the selection.
 * SelectStar lights stars up to the chosen index and enables the submit button. Submit1 then
 * either calls TJAPP.ReviewApp for a five-star pick or swaps to the o3 board. SetEmail opens the
 * o3 board directly, and CallMail launches an Android email intent before closing. Tran_Board
 * tracks the board currently shown, which is the one CloseScene shrinks.
 */
using DG.Tweening;
using UnityEngine;

public class RateUsScene : SceneCtrl
{
    public Transform Tran_Board;
    public UnityEngine.UI.Button rateBtn;
    public UnityEngine.UI.Text rateText;


    public GameObject ani;

    /// <summary>
    /// Selected star index, from 0 to 4, or -1 before any pick. Submit1 treats only 4 as a top
    /// rating.
    /// </summary>
    int startCount;
    public GameObject starsRoot;
    public GameObject starsBGRoot;
    GameObject[] stars;
    GameObject[] starsBGs;

    public GameObject o1;
    public GameObject o2;
    public GameObject o3;

    public override void OpenScene()
    {
        ani.SetActive(true);
        // RateUs is saved as soon as the panel opens, whether or not the player rates.
        PlayerPrefs.SetInt("RateUs", 1);

        
        
        // Every open starts from the o1 board, using the o1 reference held before the name lookups
        // below.
        Tran_Board = o1.transform;
        Tran_Board.gameObject.SetActive(true);

        Tran_Board.localScale = Vector3.zero;
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        DOTween.Kill(CG);
        CG.alpha = 0;
        gameObject.SetActive(true);

        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);

        // Submit stays disabled until SelectStar runs, so a star must be picked first.
        rateBtn.interactable = false;

        stars = new GameObject[5];
        starsBGs = new GameObject[5];
        starsRoot = gameObject.FindChild("Stars");
        starsBGRoot = gameObject.FindChild("StarsBG");


        o1 = gameObject.FindChild("o1");
        o2 = gameObject.FindChild("o2");
        o3 = gameObject.FindChild("o3");

        // Both roots need at least five children in star order, since GetChild throws for an index
        // out of range. The stars are hidden, while their backgrounds stay visible.
        for (int i = 0; i < 5; i++)
        {
            stars[i] = starsRoot.transform.GetChild(i).gameObject;
            stars[i].SetActive(false);

            starsBGs[i] = starsBGRoot.transform.GetChild(i).gameObject;
        }

        startCount = -1;
    }

    public override void CloseScene()
    {
        Tran_Board.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
        CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    void OnEnable()
    {
        
    }

    public void Close()
    {
        AudioManager.PlaySound(1);
        SceneManager.instance.CloseScene(SceneManager.SceneName.RateUs);
    }

    public void Go()
    {
        AudioManager.PlaySound(5);
        TJAPP.ReviewApp();
        SceneManager.instance.CloseScene(SceneManager.SceneName.RateUs);
    }

    public void SelectStar(int index)
    {
        rateBtn.interactable = true;
        ani.gameObject.SetActive(false);
        AudioManager.PlaySound(5);
        startCount = index;
        // Lights every star up to and including the chosen one. For example, index 2 shows stars
        // 0, 1 and 2 and hides 3 and 4.
        for (int i = 0; i < 5; i++)
        {
            stars[i].SetActive(index >= i);
        }
    }

    public void Submit1()
    {
        AudioManager.PlaySound(5);
        // HasRate is saved for every star count, not only five.
        PlayerPrefs.SetInt("HasRate", 1);
        // Only index 4 calls the review and closes. Any lower pick hides the current board and
        // scales in the o3 board instead.
        if (startCount == 4)
        {
            TJAPP.ReviewApp();
            SceneManager.instance.CloseScene(SceneManager.SceneName.RateUs);
        }
        else
        {
            Tran_Board.gameObject.SetActive(false);
            Tran_Board = o3.transform;
            Tran_Board.gameObject.SetActive(true);

            Tran_Board.localScale = Vector3.zero;
            Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        }

        SceneManager.instance.CloseScene(SceneManager.SceneName.ThemeTip);
    }

    public void SetEmail()
    {
        // The null check lets SetEmail run even when no board has been set yet.
        // SettingsScene.ConnectUs calls it right after requesting this scene.
        if (Tran_Board != null)
        {
            Tran_Board.gameObject.SetActive(false);
        }


        Tran_Board = o3.transform;
        Tran_Board.gameObject.SetActive(true);

        Tran_Board.localScale = Vector3.zero;
        Tran_Board.DOScale(ScreenHelper.size, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public void RateUS()
    {
        AudioManager.PlaySound(5);
        TJAPP.ReviewApp();
        SceneManager.instance.CloseScene(SceneManager.SceneName.RateUs);
    }


    public void CallMail()
    {
        // Builds an ACTION_SENDTO intent through Unity's Java bridge, so this works only in an
        // Android player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObj = new AndroidJavaObject("android.content.Intent");
        intentObj.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SENDTO"));

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObj = uriClass.CallStatic<AndroidJavaObject>("parse", "mailto:support@wordgame.example");

        intentObj.Call<AndroidJavaObject>("setData", uriObj);

        string title = "PackageName:com.example.wordgame\n";

        // The subject holds the app version, device name and device type, one per line after the
        // title line.
        string systemInfo = title + $"Version:{Application.version}\n" +
            $"DeviceName:{SystemInfo.deviceName}\n" +
            $"DeviceType{SystemInfo.deviceType}";

        intentObj.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), systemInfo);
        intentObj.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "We will get your suggestion!");   


        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // startActivity hands the intent to the system, which chooses a mail app.
        currentActivity.Call("startActivity", intentObj);


        SceneManager.instance.CloseScene(SceneManager.SceneName.RateUs);
    }
}
