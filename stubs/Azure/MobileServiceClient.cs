// Stand-in for the game's server client (Unity3dAzure.AppServices.MobileServiceClient) and its server.
// The game passes its own server URL, which is never contacted: the server is this machine, named by
// the setting MobileServiceClient.ServerAddress, and it runs in this process (StandInServer.cs), so no
// socket is opened. Each request is a coroutine that waits one frame, is then answered by the
// stand-in server from the rows it keeps in memory, and hands the answer to the callback.
// Every request is printed with the prefix "[server]".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Unity3dAzure.AppServices
{
    public class MobileServiceClient
    {
        /// <summary>Setting: the address of the machine that serves the game (this one).</summary>
        public static string ServerAddress = "http://127.0.0.1";

        /// <summary>Setting: the server's clock (UTC); the daily, weekly and all-time periods close by it.</summary>
        public static Func<DateTime> ServerClock = () => DateTime.UtcNow;

        /// <summary>Empties the server's tables and restarts its periods, as a freshly started server.</summary>
        public static void ResetServer()
        {
            StandInServer.Reset();
        }

        public MobileServiceUser User { get; set; }

        /// <summary>appUrl is the server URL the game was built with; it is never contacted.</summary>
        public MobileServiceClient(string appUrl)
        {
        }

        public MobileServiceTable<E> GetTable<E>(string tableName) where E : class
        {
            return new MobileServiceTable<E>(tableName, this);
        }

        /// <summary>
        /// Client-directed sign-in: the provider's access token is exchanged for a server user. The user id
        /// is derived from the provider and the token, so the same token always signs in the same user.
        /// </summary>
        public IEnumerator Login(MobileServiceAuthenticationProvider provider, string token, Action<IRestResponse<MobileServiceUser>> callback = null)
        {
            string path = "/.auth/login/" + provider.ToString().ToLowerInvariant();
            return StandInServer.Request(Method.POST, path, callback, () =>
            {
                if (string.IsNullOrEmpty(token))
                {
                    return ServerAnswer.Error(System.Net.HttpStatusCode.Unauthorized, "missing access token");
                }
                string userId = "sid:" + Hash(provider + ":" + token).Substring(0, 32);
                MobileServiceUser user = new MobileServiceUser
                {
                    authenticationToken = Hash("session:" + userId + ":" + token),
                    user = new User { userId = userId },
                };
                return ServerAnswer.Ok(StandInServer.ToNode(user));
            });
        }

        /// <summary>Calls the server's custom API apiName with the parameters in the query string and body as JSON.</summary>
        public IEnumerator InvokeApi<T, B>(string apiName, List<RequestParameters> parameters, Method httpMethod, B body, Action<IRestResponse<T>> callback = null)
        {
            Dictionary<string, string> query = new Dictionary<string, string>();
            if (parameters != null)
            {
                foreach (RequestParameters p in parameters)
                {
                    query[p.Key] = p.Value;
                }
            }
            string path = "/api/" + apiName + (query.Count == 0 ? string.Empty
                : "?" + string.Join("&", query.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty))));
            JsonNode content = StandInServer.ToNode(body);
            return StandInServer.Request(httpMethod, path, callback,
                () => StandInServer.InvokeApi(apiName, query, content));
        }

        static string Hash(string text)
        {
            byte[] digest = SHA256.HashData(Encoding.UTF8.GetBytes(text));
            return Convert.ToHexString(digest).ToLowerInvariant();
        }
    }
}
