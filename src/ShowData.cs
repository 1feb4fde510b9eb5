/*
 * Shows a game value in the Text on the same GameObject, once on enable and again on every
 * GameManager.CheckDataEvent; only the Gold case writes anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowData : MonoBehaviour
{
    private Text _showtext;

    private Text ShowText
    {
        get
        {
            // The Text lookup is cached, so GetComponent runs only on first use.
            if (_showtext == null)
            {
                _showtext = GetComponent<Text>();
            }

            return _showtext;
        }
    }

    public GameManager.DataType Type;

    private void OnEnable()
    {
        CheckData(Type);
        GameManager.CheckDataEvent += CheckData;
    }

    private void OnDisable()
    {
        GameManager.CheckDataEvent -= CheckData;
    }

    private void CheckData(GameManager.DataType _dt)
    {
        switch (_dt)
        {
            case GameManager.DataType.Gold:
                ShowText.text = GameManager.Gold.ToString();
                break;
        }
    }
}
