// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a local sign-in with no network.
// Init succeeds at once; login always succeeds as the local player named by FB.LocalPlayerName,
// whose id is derived from that name; graph requests for "me" and "me/picture" are answered from
// that player (the picture is a blank texture); shares succeed; the invite dialog "sends" to the
// ids in FB.FriendsToInvite. Every callback comes on a later step of the frame, after the call has
// returned, as the SDK's answers come some time after it is asked; each action is printed with the
// prefix "[facebook]".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        /// <summary>
        /// Only GET exists here; the SDK's HttpMethod also has POST and DELETE.
        /// </summary>
        GET,
    }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    /// <summary>
    /// These result interfaces lack the SDK's typed members: ILoginResult has no AccessToken,
    /// IShareResult no PostId, and IAppRequestResult no RequestID or To. Their values are only in
    /// ResultDictionary.
    /// </summary>
    public interface ILoginResult : IResult { }

    public interface IShareResult : IResult { }

    public interface IAppRequestResult : IResult { }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public class AccessToken
    {
        /// <summary>
        /// The SDK's AccessToken also carries the user id, expiry and granted permissions; here it
        /// holds just the token string.
        /// </summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }

        internal AccessToken(string tokenString)
        {
            TokenString = tokenString;
        }
    }

    public static class FB
    {
        /// <summary>Host setting: the name the local player signs in with ("First Last").</summary>
        public static string LocalPlayerName { get; set; } = "Player";

        /// <summary>Host setting: the friend ids the invite dialog sends to (empty: the dialog is closed unsent).</summary>
        public static List<string> FriendsToInvite { get; } = new List<string>();

        /// <summary>A numeric id derived from LocalPlayerName (same name, same id).</summary>
        public static string LocalPlayerId
        {
            get
            {
                uint hash = 2166136261;
                foreach (char c in LocalPlayerName ?? string.Empty)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return "10" + hash.ToString("D10");
            }
        }

        public static bool IsInitialized { get; private set; }

        /// <summary>The host's start of the game: the SDK is not initialised yet, and the player is signed in
        /// only when the SDK keeps a session from an earlier launch.</summary>
        public static void Launch(bool keptSession)
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = keptSession ? new AccessToken("standin-token-" + LocalPlayerId) : null;
        }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        static void Later(Action answer)
        {
            Engine.After(null, 0f, answer);
        }

        /// <summary>
        /// onHideUnity is never called here, while the SDK calls it when one of its dialogs hides
        /// or shows the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            Later(() =>
            {
                IsInitialized = true;
                Console.WriteLine("[facebook] initialised");
                onInitComplete?.Invoke();
            });
        }

        /// <summary>
        /// The permissions are ignored, and no login dialog is shown.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Later(() => LogIn(callback));
        }

        static void LogIn(FacebookDelegate<ILoginResult> callback)
        {
            AccessToken.CurrentAccessToken = new AccessToken("standin-token-" + LocalPlayerId);
            Console.WriteLine("[facebook] login as " + LocalPlayerName + " (id " + LocalPlayerId + ")");
            callback?.Invoke(new Result(new Dictionary<string, object>
            {
                { "user_id", LocalPlayerId },
                { "access_token", AccessToken.CurrentAccessToken.TokenString },
            }));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Later(() => Graph(query, method, callback));
        }

        static void Graph(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Console.WriteLine("[facebook] graph " + method + " " + query);
            if (callback == null)
            {
                return;
            }
            if (!IsLoggedIn)
            {
                callback(new Result("not logged in"));
                return;
            }

            string path = query.Split('?')[0].Trim('/');
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            if (query.Contains("?"))
            {
                foreach (string pair in query.Substring(query.IndexOf('?') + 1).Split('&'))
                {
                    string[] kv = pair.Split('=', 2);
                    parameters[kv[0]] = kv.Length > 1 ? kv[1] : string.Empty;
                }
            }

            if (path == "me")
            {
                string name = (LocalPlayerName ?? string.Empty).Trim();
                int space = name.IndexOf(' ');
                Dictionary<string, object> all = new Dictionary<string, object>
                {
                    { "id", LocalPlayerId },
                    { "name", name },
                    { "first_name", space < 0 ? name : name.Substring(0, space) },
                    { "last_name", space < 0 ? string.Empty : name.Substring(space + 1) },
                };
                string fields;
                if (!parameters.TryGetValue("fields", out fields))
                {
                    fields = "id,name";
                }
                Dictionary<string, object> answer = new Dictionary<string, object>();
                foreach (string field in fields.Split(','))
                {
                    if (all.ContainsKey(field))
                    {
                        answer[field] = all[field];
                    }
                }
                callback(new Result(answer));
            }
            else if (path == "me/picture")
            {
                int width = parameters.ContainsKey("width") ? int.Parse(parameters["width"]) : 50;
                int height = parameters.ContainsKey("height") ? int.Parse(parameters["height"]) : 50;
                callback(new Result(new Dictionary<string, object>()) { Texture = new Texture2D(width, height) });
            }
            else
            {
                callback(new Result("unsupported graph request: " + query));
            }
        }

        /// <summary>
        /// Only link is used. No dialog is shown, and toId, linkName, linkCaption, linkDescription,
        /// picture and mediaSource are ignored.
        /// </summary>
        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription,
            Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            Later(() => Share(link, callback));
        }

        static void Share(Uri link, FacebookDelegate<IShareResult> callback)
        {
            string postId = LocalPlayerId + "_" + DateTime.UtcNow.Ticks;
            Console.WriteLine("[facebook] " + LocalPlayerName + " shared " + link);
            callback?.Invoke(new Result(new Dictionary<string, object> { { "postId", postId } }));
        }

        /// <summary>
        /// No friend picker is shown, and to, filters, excludeIds, maxRecipients, data and title
        /// are ignored. The recipients are always FriendsToInvite.
        /// </summary>
        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters,
            IEnumerable<string> excludeIds, int? maxRecipients, string data, string title,
            FacebookDelegate<IAppRequestResult> callback)
        {
            Later(() => Invite(message, callback));
        }

        static void Invite(string message, FacebookDelegate<IAppRequestResult> callback)
        {
            List<string> friends = FriendsToInvite.ToList();
            if (friends.Count == 0)
            {
                Console.WriteLine("[facebook] invite \"" + message + "\" closed without picking friends");
                callback?.Invoke(new Result(new Dictionary<string, object> { { "cancelled", true } }) { Cancelled = true });
                return;
            }
            Console.WriteLine("[facebook] invite \"" + message + "\" sent to " + string.Join(",", friends));
            callback?.Invoke(new Result(new Dictionary<string, object>
            {
                { "request", "standin-request-" + DateTime.UtcNow.Ticks },
                { "to", string.Join(",", friends) },
            }));
        }

        sealed class Result : ILoginResult, IShareResult, IAppRequestResult, IGraphResult
        {
            public Result(Dictionary<string, object> answer)
            {
                ResultDictionary = answer;
                RawResult = JsonSerializer.Serialize(answer);
            }

            public Result(string error)
            {
                Error = error;
                ResultDictionary = new Dictionary<string, object>();
                RawResult = string.Empty;
                Console.WriteLine("[facebook] error: " + error);
            }

            public string Error { get; private set; }
            public IDictionary<string, object> ResultDictionary { get; private set; }
            public string RawResult { get; private set; }
            public bool Cancelled { get; set; }
            public Texture2D Texture { get; set; }
        }
    }
}
