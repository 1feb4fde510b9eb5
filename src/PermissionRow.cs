/*
 * Holds the three text fields of one permission row and fills them in order from Set.
 */
using UnityEngine;
using UnityEngine.UI;
public class PermissionRow : MonoBehaviour
{
    public Text info1;
    public Text info2;
    public Text info3;

    public void Set(string s1, string s2, string s3)
    {
        info1.text = s1;
        info2.text = s2;
        info3.text = s3;
    }
}
