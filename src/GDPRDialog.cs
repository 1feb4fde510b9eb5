/*
 * Shows a consent dialog unless the player chose not to see it again, and fills a permission table
 * from a tab-separated text asset. Show picks the iOS or Android view, and Yes or No saves the
 * answer in PlayerPrefs. Close then saves the toggle, passes the stored result to callbacks added
 * through AddCallback, and destroys the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class GDPRDialog : MonoBehaviour
{
    public GameObject iosView;
    public GameObject androidView;
    public Toggle dontShowToggle;
    public GameObject rowPrefab;
    public Transform rowsContent;
    public TextAsset permissionFile;

    const string DontShowAgainStr = "GDPRDialog.DontShowAgain";
    const string ResultStr = "GDPRDialog.Result";

    System.Action<bool> callback;

    static bool DontShowAgain
    {
        // Stored as the text "True" or "False"; a missing key reads as false, so the dialog
        // appears the first time.
        get { return bool.Parse(PlayerPrefs.GetString(DontShowAgainStr, bool.FalseString)); }
        set { PlayerPrefs.SetString(DontShowAgainStr, value.ToString()); }
    }

    static bool Result
    {
        // With no saved answer, the result reads as true.
        get { return bool.Parse(PlayerPrefs.GetString(ResultStr, bool.TrueString)); }
        set { PlayerPrefs.SetString(ResultStr, value.ToString()); }
    }
    
    public void Show()
    {
        // When suppressed, Close still runs, so callbacks receive the previously saved result.
        if (DontShowAgain)
        {
            Close();
            return;
        }

        // The toggle starts checked the first time and otherwise shows the last saved choice.
        if (PlayerPrefs.HasKey(DontShowAgainStr)) dontShowToggle.isOn = DontShowAgain;
        else dontShowToggle.isOn = true;

        iosView.SetActive(false);
        androidView.SetActive(false);

        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                iosView.SetActive(true);
                break;
            case RuntimePlatform.Android:
                androidView.SetActive(true);
                break;
            // In the Windows editor, one of the two views is picked at random.
            case RuntimePlatform.WindowsEditor:
                switch (UnityEngine.Random.Range(0, 2))
                {
                    case 0:
                        iosView.SetActive(true);
                        break;
                    case 1:
                        androidView.SetActive(true);
                        break;
                }
                break;
            default:
                Close();
                break;
        }

        if (permissionFile != null)
        {
            int index = 0;
            // Each line needs at least three tab-separated columns, and any extra columns are
            // ignored. "Camera\tPhotos\tOptional" yields one row, while a line with only two
            // columns is skipped.
            var lines = permissionFile.text.Trim().Split('\n');
            foreach (var permission in lines)
            {
                var columns = permission.Trim().Split('\t');
                if (columns == null || columns.Length <= 2) continue;

                PermissionRow row = GameObject.Instantiate(rowPrefab).GetComponent<PermissionRow>();
                row.Set(
                    Format(columns[0]), 
                    Format(columns[1]), 
                    Format(columns[2])
                    );
                row.transform.SetParent(rowsContent, false);
                // The running index keeps the rows in file order, ahead of any existing children.
                row.transform.SetSiblingIndex(index);
                row.gameObject.SetActive(true);
                index++;
            }
        }

        StartCoroutine(RefreshLayout()); // don't know why but I need to refresh this twice for it to work......
    }

    /// <summary>
    /// Waits about a frame and then for the end of the frame, hides the rows container, waits
    /// again, and re-enables it so its layout is recalculated.
    /// </summary>
    IEnumerator RefreshLayout()
    {
        yield return 1;
        yield return new WaitForEndOfFrame();
        rowsContent.gameObject.SetActive(false);
        yield return 1;
        yield return new WaitForEndOfFrame();
        rowsContent.gameObject.SetActive(true);
    }

    static string Format(string s)
    {
        // Strips surrounding double quotes and turns the two characters backslash-n into a line
        // break, so "\"A\\nB\"" becomes A and B on separate lines.
        return s.Trim('\"').Replace(@"\n", "\n");
    }

	public void AddCallback(System.Action<bool> cb)
	{
		callback += cb;
	}

    public void Yes()
    {
        Result = true;
        Close();
    }

    public void No()
    {
        Result = false;
        Close();
    }

    void Close()
    {
        DontShowAgain = dontShowToggle.isOn;
        if(callback != null) callback(Result);

        Destroy(gameObject);
    }
}
