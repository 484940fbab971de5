// Stand-in for the game's server client (Unity3dAzure.AppServices.MobileServiceTable) and its server:
// the table requests (insert, update, read, query) are answered by the in-process stand-in server
// (StandInServer.cs) from the rows it keeps in memory for the table's name. Nothing is sent anywhere.
using System;
using System.Collections;
using System.Text.Json.Nodes;

namespace Unity3dAzure.AppServices
{
    public class MobileServiceTable<E>
    {
        readonly string name;

        public MobileServiceTable(string tableName, MobileServiceClient client)
        {
            name = tableName;
        }

        /// <summary>Adds the item as a new row; the server gives it an id when it has none.</summary>
        public IEnumerator Insert<T>(T item, Action<IRestResponse<T>> callback = null) where T : new()
        {
            JsonNode row = StandInServer.ToNode(item);
            return StandInServer.Request(Method.POST, "/tables/" + name, callback,
                () => StandInServer.Insert(name, row));
        }

        /// <summary>Writes the item's fields over the row with the item's id.</summary>
        public IEnumerator Update<T>(T item, Action<IRestResponse<T>> callback = null) where T : new()
        {
            JsonNode row = StandInServer.ToNode(item);
            return StandInServer.Request(Method.PATCH, "/tables/" + name + "/" + StandInServer.IdOf(row), callback,
                () => StandInServer.Update(name, row));
        }

        /// <summary>Reads the table's rows (one page).</summary>
        public IEnumerator Read<T>(Action<IRestResponse<T[]>> callback = null) where T : new()
        {
            return StandInServer.Request(Method.GET, "/tables/" + name, callback,
                () => StandInServer.Query(name, null, false));
        }

        /// <summary>The rows that the query selects, as an array.</summary>
        public IEnumerator Query<T>(CustomQuery query, Action<IRestResponse<T[]>> callback = null) where T : new()
        {
            return StandInServer.Request(Method.GET, "/tables/" + name + query, callback,
                () => StandInServer.Query(name, query, false));
        }

        /// <summary>The rows that the query selects, with the number of rows that matched before paging.</summary>
        public IEnumerator Query<T>(CustomQuery query, Action<IRestResponse<NestedResults<T>>> callback = null) where T : new()
        {
            string queryString = query.ToString();
            string path = "/tables/" + name + queryString + (queryString.Length == 0 ? "?" : "&") + "$inlinecount=allpages";
            return StandInServer.Request(Method.GET, path, callback,
                () => StandInServer.Query(name, query, true));
        }
    }
}
