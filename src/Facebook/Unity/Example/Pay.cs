/*
 * Example menu screen where the user types a product and sends it to the Canvas Pay call; the
 * menu's shared handler receives the result.
 */
using Facebook.Unity.Canvas;
using UnityEngine;

namespace Facebook.Unity.Example
{
    internal class Pay : MenuBase
    {
        private string payProduct = string.Empty;
        public Pay()
        {
        }

        protected override void GetGui()
        {
            this.LabelAndTextField("Product: ", ref this.payProduct);
            if (this.Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10f);
        }

        private void CallFBPay()
        {
			// The quantity is fixed at 1 and every optional argument is null.
			FB.Canvas.Pay(
				this.payProduct,
				"purchaseitem",
				1,
				null,
				null,
				null,
				null,
				null,
				this.HandleResult);
        }
    }
}
