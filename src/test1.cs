/*
 * Initialises the ad SDK once consent is settled through PolyBaseApi. If the stored privacy status
 * is already set, Start initialises the ad SDK and the ABT config right away. If the status is
 * undefined or failed, it asks whether the user is in the EU and continues in
 * isEuropeanUserCallback, which shows the GDPRDialog prefab from Resources. The dialog's answer is
 * stored as Accepted or Defined, and initialisation runs either way.
 */
using Polymer;
using Polymer.UPConstant;
using UnityEngine;

public class test1 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        var access = PolyBaseApi.getAccessPrivacyInfoStatus();
        if (access == UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusUndefined || access == UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusFailed)
        {
            PolyBaseApi.isEuropeanUnionUser(isEuropeanUserCallback);
        }
        else
        {
            PolyBaseApi.initPolyAdSDK(0);
            PolyBaseApi.initAbtConfigJson(string.Empty, false, 0, string.Empty, string.Empty, 0, null);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void isEuropeanUserCallback(bool result, string msg)
    {
        // The incoming result is replaced with true, so the dialog is shown for every response and
        // msg is not read.
        result = true;
        if (result)
        {
            //调起GDPR弹窗
            GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("GDPRDialog"));
            GDPRDialog dialog = obj.GetComponent<GDPRDialog>();
            dialog.AddCallback(yourOwnGDPRCallback);
            dialog.Show();
        }
        else
        {
            PolyBaseApi.initPolyAdSDK(0);
            PolyBaseApi.initAbtConfigJson(string.Empty, false, 0, string.Empty, string.Empty, 0, null);
        }
    }

    private void yourOwnGDPRCallback(bool result)
    {
        Debug.Log(result);
        if (result)
        {
            PolyBaseApi.updateAccessPrivacyInfoStatus(UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusAccepted);
        }
        else
        {
            PolyBaseApi.updateAccessPrivacyInfoStatus(UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusDefined);
        }
        PolyBaseApi.initPolyAdSDK(0);
        PolyBaseApi.initAbtConfigJson(string.Empty, false, 0, string.Empty, string.Empty, 0, null);
    }
}
