// Stand-in for the Facebook SDK example menu base (Facebook.Unity.Example.MenuBase): no GUI is drawn.
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        public string LastResponse = string.Empty;
        // There is no immediate-mode GUI: Press runs one GetGui pass in which the button with that
        // label is pressed; text fields keep their values.
        string pressed;

        public void Press(string buttonLabel)
        {
            pressed = buttonLabel;
            try
            {
                GetGui();
            }
            finally
            {
                pressed = null;
            }
        }

        protected abstract void GetGui();

        protected bool Button(string label)
        {
            return label == pressed;
        }

        protected void LabelAndTextField(string label, ref string text)
        {
        }

        protected void HandleResult(IResult result)
        {
            if (result == null)
            {
                LastResponse = "Null Response";
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                LastResponse = "Error Response: " + result.Error;
            }
            else if (result.Cancelled)
            {
                LastResponse = "Cancelled Response: " + result.RawResult;
            }
            else
            {
                LastResponse = "Success Response: " + result.RawResult;
            }
            Debug.Log(LastResponse);
        }
    }
}
