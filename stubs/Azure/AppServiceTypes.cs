// Stand-in for the game's server client (the Unity3dAzure.AppServices SDK) and, behind it, the game's
// server: these are the SDK's small types as the game uses them (responses, the signed-in user, query
// options, request parameters). Nothing here goes on the network; see StandInServer.cs.
using System;
using System.Net;

namespace Unity3dAzure.AppServices
{
    public enum Method
    {
        GET,
        POST,
        PATCH,
        DELETE
    }

    public enum MobileServiceAuthenticationProvider
    {
        MicrosoftAccount = 0,
        Google = 1,
        Twitter = 2,
        Facebook = 3,
        WindowsAzureActiveDirectory = 4
    }

    [Flags]
    public enum MobileServiceSystemProperty
    {
        nil = 0x0,
        createdAt = 0x1,
        updatedAt = 0x2,
        version = 0x4,
        deleted = 0x8
    }

    /// <summary>The answer to one request: its status, the JSON it carried and that JSON read as T.</summary>
    public interface IRestResponse<T>
    {
        bool IsError { get; }

        string ErrorMessage { get; }

        string Url { get; }

        HttpStatusCode StatusCode { get; }

        string Content { get; }

        T Data { get; }
    }

    internal sealed class RestResponse<T> : IRestResponse<T>
    {
        public bool IsError { get; internal set; }
        public string ErrorMessage { get; internal set; }
        public string Url { get; internal set; }
        public HttpStatusCode StatusCode { get; internal set; }
        public string Content { get; internal set; }
        public T Data { get; internal set; }
    }

    [Serializable]
    public class User
    {
        public string userId;
    }

    /// <summary>The signed-in player: the server's token for the session and the server's user id.</summary>
    [Serializable]
    public class MobileServiceUser
    {
        public string authenticationToken;
        public User user;
    }

    /// <summary>One page of a query with the number of rows that matched before paging.</summary>
    [Serializable]
    public sealed class NestedResults<T>
    {
        public uint count;
        public T[] results;
    }

    /// <summary>A custom API's query string parameter (name=value).</summary>
    public class RequestParameters
    {
        internal string Key { get; private set; }
        internal string Value { get; private set; }

        public RequestParameters(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }

    /// <summary>
    /// The OData options of a table query: $filter, $orderby, $top, $skip, $select. As in the SDK, a
    /// query answered as NestedResults always carries the total count ($inlinecount=allpages), and the
    /// last argument asks for soft-deleted rows, which the stand-in server never keeps.
    /// </summary>
    public class CustomQuery
    {
        internal string Filter { get; private set; }
        internal string OrderBy { get; private set; }
        internal uint Top { get; private set; }
        internal uint Skip { get; private set; }
        internal string Select { get; private set; }

        public CustomQuery(string filter, string orderBy = null, uint top = 0, uint skip = 0, string select = null,
            MobileServiceSystemProperty systemProperties = MobileServiceSystemProperty.nil, bool includeDeleted = false)
        {
            Filter = filter;
            OrderBy = orderBy;
            Top = top;
            Skip = skip;
            Select = select;
        }

        public override string ToString()
        {
            string query = string.Empty;
            string separator = "?";
            if (!string.IsNullOrEmpty(Filter))
            {
                query += separator + "$filter=(" + Filter.Trim() + ")";
                separator = "&";
            }
            if (!string.IsNullOrEmpty(OrderBy))
            {
                query += separator + "$orderby=" + OrderBy.Trim();
                separator = "&";
            }
            if (Top > 0)
            {
                query += separator + "$top=" + Top;
                separator = "&";
            }
            if (Skip > 0)
            {
                query += separator + "$skip=" + Skip;
                separator = "&";
            }
            if (!string.IsNullOrEmpty(Select))
            {
                query += separator + "$select=" + Select.Replace(" ", string.Empty);
            }
            return query;
        }
    }
}
