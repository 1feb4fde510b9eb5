// Stand-in for the Facebook SDK (Facebook.Unity.FB): no Facebook app and nobody logged in; every dialog is cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IShareResult : IResult
    {
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IPayResult : IResult
    {
    }

    // The one answer the stand-in gives: no error, cancelled by the user (unless a test sets FB.Cancel false or FB.Error).
    internal class CancelledResult : IShareResult, ILoginResult, IPayResult
    {
        public string Error { get { return FB.Error; } }
        public string RawResult { get { return "{\"cancelled\":" + (Cancelled ? "true}" : "false}"); } }
        public bool Cancelled { get { return FB.Cancel; } }
    }

    public sealed class FB
    {
        // Test-only switch: the player cancels every dialog.
        public static bool Cancel = true;
        // Test-only switch: every dialog fails with this error.
        public static string Error;

        public static void Init()
        {
        }

        public static void ShareLink(Uri url = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("FB.ShareLink " + url + ": cancelled");
            if (callback != null)
            {
                callback(new CancelledResult());
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (callback != null)
            {
                callback(new CancelledResult());
            }
        }

        public sealed class Canvas
        {
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null)
            {
                if (callback != null)
                {
                    callback(new CancelledResult());
                }
            }
        }
    }
}

// Pay.cs imports this namespace; nothing from it is used.
namespace Facebook.Unity.Canvas
{
}
