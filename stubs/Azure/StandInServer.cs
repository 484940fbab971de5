// Stand-in for the game's server, behind the stand-in of its client (Unity3dAzure.AppServices): it runs in
// this process at MobileServiceClient.ServerAddress and keeps, in memory, the tables the game writes (rows
// as JSON, per table name). It answers table requests by evaluating their OData options on those rows, and
// the game's custom APIs by computing their answers from the Highscores table. Nothing is canned.
//
// What the real server did is known only from the game's client code; where it had to be guessed, the
// simplest reading of that code is taken, and the comment says so:
// - the leaderboard periods: the client counts down one day from the last daily run, seven days from the
//   last weekly run and thirty days from the last all-time run, so the server closes its periods at those
//   intervals (starting from the current UTC day, the current week's Monday and the current month's first
//   day). Closing a period gives places one to three an achievement worth that place's prize, and resets
//   the period's score; the all-time score is never reset (its name), only its winners are set.
// - the prizes: the client shows three prizes per board ("for first, second and third",
//   src/RewardsValue.cs), so the server pays places one to three, and the amounts are the game's own
//   defaults from that file, as the server's prize table is not in the repository.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Unity3dAzure.AppServices
{
    internal sealed class ServerAnswer
    {
        public HttpStatusCode Status;
        public JsonNode Body;
        public string Message;

        public static ServerAnswer Ok(JsonNode body)
        {
            return new ServerAnswer { Status = HttpStatusCode.OK, Body = body };
        }

        public static ServerAnswer Error(HttpStatusCode status, string message)
        {
            return new ServerAnswer { Status = status, Message = message, Body = new JsonObject { ["error"] = message } };
        }
    }

    internal static class StandInServer
    {
        const string HighscoresTable = "Highscores";
        const string AchievementsTable = "PlayerAchivements";

        /// <summary>A server answers at most this many rows a request (the SDK's documented maximum).</summary>
        const int PageSize = 50;

        sealed class Period
        {
            public string Type;
            public string Title;
            public string ScoreColumn;
            public TimeSpan Length;
            public bool ResetsScore;
            public int[] Prizes;
            public DateTime LastRun;
        }

        internal static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
        };

        static readonly object gate = new object();
        static readonly Dictionary<string, List<JsonObject>> tables = new Dictionary<string, List<JsonObject>>(StringComparer.OrdinalIgnoreCase);
        static Period daily;
        static Period weekly;
        static Period allTime;

        internal static void Reset()
        {
            lock (gate)
            {
                tables.Clear();
                daily = null;
                weekly = null;
                allTime = null;
            }
        }

        internal static JsonNode ToNode<T>(T value)
        {
            return value == null ? null : JsonSerializer.SerializeToNode(value, Json);
        }

        internal static string IdOf(JsonNode row)
        {
            JsonObject obj = row as JsonObject;
            return obj == null ? null : ValueOf(obj["id"]) as string;
        }

        /// <summary>
        /// One request: waits a frame, has the server answer it, reads the answer's JSON as T and calls back.
        /// </summary>
        internal static IEnumerator Request<T>(Method method, string path, Action<IRestResponse<T>> callback, Func<ServerAnswer> work)
        {
            yield return null;
            ServerAnswer answer;
            lock (gate)
            {
                try
                {
                    RunDuePeriods();
                    answer = work();
                }
                catch (Exception e)
                {
                    answer = ServerAnswer.Error(HttpStatusCode.InternalServerError, e.Message);
                }
            }
            RestResponse<T> response = new RestResponse<T>
            {
                Url = MobileServiceClient.ServerAddress.TrimEnd('/') + path,
                StatusCode = answer.Status,
                IsError = (int)answer.Status >= 400,
                ErrorMessage = answer.Message,
                Content = answer.Body == null ? string.Empty : answer.Body.ToJsonString(),
            };
            if (!response.IsError && answer.Body != null)
            {
                try
                {
                    response.Data = answer.Body.Deserialize<T>(Json);
                }
                catch (JsonException e)
                {
                    response.IsError = true;
                    response.ErrorMessage = "the answer is not a " + typeof(T).Name + ": " + e.Message;
                }
            }
            Console.WriteLine("[server] " + method + " " + response.Url + " -> " + (int)answer.Status + " " + answer.Status
                + (answer.Message == null ? string.Empty : " (" + answer.Message + ")"));
            callback?.Invoke(response);
        }

        // ---- tables ----

        static List<JsonObject> Table(string name)
        {
            List<JsonObject> rows;
            if (!tables.TryGetValue(name, out rows))
            {
                rows = new List<JsonObject>();
                tables[name] = rows;
            }
            return rows;
        }

        static JsonObject FindRow(string table, string id)
        {
            return Table(table).FirstOrDefault(r => IdOf(r) == id);
        }

        internal static ServerAnswer Insert(string table, JsonNode item)
        {
            JsonObject row = item as JsonObject;
            if (row == null)
            {
                return ServerAnswer.Error(HttpStatusCode.BadRequest, "the body is not a row");
            }
            // Rows keep only the fields sent, plus an id when none came. No createdAt, updatedAt,
            // version or deleted columns are added, unlike an Azure Mobile Apps table.
            row = (JsonObject)row.DeepClone();
            string id = IdOf(row);
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString();
                row["id"] = id;
            }
            else if (FindRow(table, id) != null)
            {
                return ServerAnswer.Error(HttpStatusCode.Conflict, "a row with id " + id + " already exists");
            }
            Table(table).Add(row);
            return ServerAnswer.Ok(row.DeepClone());
        }

        internal static ServerAnswer Update(string table, JsonNode item)
        {
            JsonObject patch = item as JsonObject;
            string id = IdOf(patch);
            if (string.IsNullOrEmpty(id))
            {
                return ServerAnswer.Error(HttpStatusCode.BadRequest, "the row has no id");
            }
            JsonObject row = FindRow(table, id);
            if (row == null)
            {
                return ServerAnswer.Error(HttpStatusCode.NotFound, "no row with id " + id);
            }
            // Fields are overwritten without checking a version field or an If-Match header,
            // whereas Azure Mobile Apps answers 412 when the row's version has moved on.
            foreach (KeyValuePair<string, JsonNode> field in patch)
            {
                row[field.Key] = field.Value == null ? null : field.Value.DeepClone();
            }
            return ServerAnswer.Ok(row.DeepClone());
        }

        /// <summary>
        /// $filter, then $orderby, then $skip and $top (at most a page), then $select; withCount wraps the
        /// page as {count, results}, count being the number of rows that passed the filter.
        /// </summary>
        internal static ServerAnswer Query(string table, CustomQuery query, bool withCount)
        {
            IEnumerable<JsonObject> rows = Table(table);
            if (query != null && !string.IsNullOrWhiteSpace(query.Filter))
            {
                Func<JsonObject, bool> filter;
                try
                {
                    // Only comparisons joined by "and" are read here. Or, not, arithmetic,
                    // functions such as startswith and typed literals such as datetime'...' end in
                    // a 400, though OData on Azure Mobile Apps accepts them. For example, "score
                    // gt 5 or score lt 1" parses up to "score gt 5", then fails at "or" as an
                    // unexpected token.
                    filter = new FilterParser(query.Filter).Parse();
                }
                catch (FormatException e)
                {
                    return ServerAnswer.Error(HttpStatusCode.BadRequest, "$filter: " + e.Message);
                }
                rows = rows.Where(filter);
            }
            List<JsonObject> matched = rows.ToList();
            if (query != null && !string.IsNullOrWhiteSpace(query.OrderBy))
            {
                IOrderedEnumerable<JsonObject> ordered = null;
                foreach (string part in query.OrderBy.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    string[] words = part.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    string field = words[0];
                    bool descending = words.Length > 1 && words[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
                    if (words.Length > 2 || (words.Length == 2 && !descending && !words[1].Equals("asc", StringComparison.OrdinalIgnoreCase)))
                    {
                        return ServerAnswer.Error(HttpStatusCode.BadRequest, "$orderby: cannot read \"" + part + "\"");
                    }
                    Func<JsonObject, object> key = r => ValueOf(Field(r, field));
                    IComparer<object> comparer = Comparer<object>.Create(CompareForOrder);
                    if (ordered == null)
                    {
                        ordered = descending ? matched.OrderByDescending(key, comparer) : matched.OrderBy(key, comparer);
                    }
                    else
                    {
                        ordered = descending ? ordered.ThenByDescending(key, comparer) : ordered.ThenBy(key, comparer);
                    }
                }
                if (ordered != null)
                {
                    matched = ordered.ToList();
                }
            }
            int skip = query == null ? 0 : (int)Math.Min(query.Skip, int.MaxValue);
            int top = query == null || query.Top == 0 ? PageSize : (int)Math.Min(query.Top, PageSize);
            string[] select = query == null || string.IsNullOrWhiteSpace(query.Select) ? null
                : query.Select.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            JsonArray page = new JsonArray();
            foreach (JsonObject row in matched.Skip(skip).Take(top))
            {
                JsonObject copy = new JsonObject();
                foreach (KeyValuePair<string, JsonNode> field in row)
                {
                    if (select == null || select.Contains(field.Key, StringComparer.OrdinalIgnoreCase))
                    {
                        copy[field.Key] = field.Value == null ? null : field.Value.DeepClone();
                    }
                }
                page.Add(copy);
            }
            if (!withCount)
            {
                return ServerAnswer.Ok(page);
            }
            return ServerAnswer.Ok(new JsonObject { ["count"] = matched.Count, ["results"] = page });
        }

        static JsonNode Field(JsonObject row, string name)
        {
            JsonNode value;
            if (row.TryGetPropertyValue(name, out value))
            {
                return value;
            }
            KeyValuePair<string, JsonNode> match = row.FirstOrDefault(f => f.Key.Equals(name, StringComparison.OrdinalIgnoreCase));
            return match.Value;
        }

        /// <summary>A JSON value as null, double, string or bool (other JSON as its text).</summary>
        internal static object ValueOf(JsonNode node)
        {
            JsonValue value = node as JsonValue;
            if (value == null)
            {
                return node == null ? null : node.ToJsonString();
            }
            switch (value.GetValueKind())
            {
                case JsonValueKind.Number:
                    return double.Parse(value.ToJsonString(), CultureInfo.InvariantCulture);
                case JsonValueKind.String:
                    return value.GetValue<string>();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        static int CompareForOrder(object a, object b)
        {
            if (a == null || b == null)
            {
                return a == null ? (b == null ? 0 : -1) : 1;
            }
            if (a is double && b is double)
            {
                return ((double)a).CompareTo((double)b);
            }
            if (a is bool && b is bool)
            {
                return ((bool)a).CompareTo((bool)b);
            }
            return string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads an OData $filter made of comparisons (eq, ne, gt, ge, lt, le) between fields and literals
        /// (numbers, 'strings', true, false, null), joined with "and", with optional parentheses.
        /// </summary>
        sealed class FilterParser
        {
            readonly List<string> tokens = new List<string>();
            int next;

            public FilterParser(string text)
            {
                int i = 0;
                while (i < text.Length)
                {
                    char c = text[i];
                    if (char.IsWhiteSpace(c))
                    {
                        i++;
                    }
                    else if (c == '(' || c == ')')
                    {
                        tokens.Add(c.ToString());
                        i++;
                    }
                    else if (c == '\'')
                    {
                        int start = i++;
                        while (true)
                        {
                            if (i >= text.Length)
                            {
                                throw new FormatException("unterminated string");
                            }
                            if (text[i] == '\'')
                            {
                                if (i + 1 < text.Length && text[i + 1] == '\'')
                                {
                                    i += 2;
                                    continue;
                                }
                                i++;
                                break;
                            }
                            i++;
                        }
                        tokens.Add(text.Substring(start, i - start));
                    }
                    else
                    {
                        int start = i;
                        while (i < text.Length && !char.IsWhiteSpace(text[i]) && text[i] != '(' && text[i] != ')' && text[i] != '\'')
                        {
                            i++;
                        }
                        tokens.Add(text.Substring(start, i - start));
                    }
                }
            }

            public Func<JsonObject, bool> Parse()
            {
                Func<JsonObject, bool> result = ParseAnd();
                if (next < tokens.Count)
                {
                    throw new FormatException("unexpected \"" + tokens[next] + "\"");
                }
                return result;
            }

            string Take()
            {
                if (next >= tokens.Count)
                {
                    throw new FormatException("unexpected end");
                }
                return tokens[next++];
            }

            bool NextIs(string word)
            {
                return next < tokens.Count && tokens[next].Equals(word, StringComparison.OrdinalIgnoreCase);
            }

            Func<JsonObject, bool> ParseAnd()
            {
                Func<JsonObject, bool> left = ParseComparison();
                while (NextIs("and"))
                {
                    next++;
                    Func<JsonObject, bool> first = left;
                    Func<JsonObject, bool> second = ParseComparison();
                    left = r => first(r) && second(r);
                }
                return left;
            }

            Func<JsonObject, bool> ParseComparison()
            {
                if (NextIs("("))
                {
                    next++;
                    Func<JsonObject, bool> inner = ParseAnd();
                    if (Take() != ")")
                    {
                        throw new FormatException("missing )");
                    }
                    return inner;
                }
                Func<JsonObject, object> left = ParseOperand();
                string op = Take().ToLowerInvariant();
                Func<JsonObject, object> right = ParseOperand();
                switch (op)
                {
                    case "eq": return r => AreEqual(left(r), right(r));
                    case "ne": return r => !AreEqual(left(r), right(r));
                    case "gt": return r => Order(left(r), right(r)) > 0;
                    case "ge": return r => Order(left(r), right(r)) >= 0;
                    case "lt": return r => Order(left(r), right(r)) < 0;
                    case "le": return r => Order(left(r), right(r)) <= 0;
                    default: throw new FormatException("unknown operator \"" + op + "\"");
                }
            }

            Func<JsonObject, object> ParseOperand()
            {
                string token = Take();
                if (token.StartsWith("'"))
                {
                    string text = token.Substring(1, token.Length - 2).Replace("''", "'");
                    return r => text;
                }
                double number;
                if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return r => number;
                }
                switch (token)
                {
                    case "true": return r => true;
                    case "false": return r => false;
                    case "null": return r => null;
                }
                if (token == "(" || token == ")")
                {
                    throw new FormatException("unexpected \"" + token + "\"");
                }
                return r => ValueOf(Field(r, token));
            }

            static bool AreEqual(object a, object b)
            {
                return a == null ? b == null : a.Equals(b);
            }

            /// <summary>Sign of a compared with b; NaN (never true) when they cannot be ordered, as with null.</summary>
            static double Order(object a, object b)
            {
                if (a is double && b is double)
                {
                    return ((double)a).CompareTo((double)b);
                }
                if (a is string && b is string)
                {
                    return string.CompareOrdinal((string)a, (string)b);
                }
                return double.NaN;
            }
        }

        // ---- leaderboard periods ----

        static void RunDuePeriods()
        {
            DateTime now = MobileServiceClient.ServerClock();
            if (daily == null)
            {
                DateTime today = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, DateTimeKind.Utc);
                daily = new Period { Type = "daily", Title = "Daily Leaderboard", ScoreColumn = "dailyScore", Length = TimeSpan.FromDays(1),
                    ResetsScore = true, Prizes = new[] { 100000, 50000, 30000 }, LastRun = today };
                weekly = new Period { Type = "weekly", Title = "Weekly Leaderboard", ScoreColumn = "wealyScore", Length = TimeSpan.FromDays(7),
                    ResetsScore = true, Prizes = new[] { 200000, 100000, 50000 }, LastRun = today.AddDays(-(((int)today.DayOfWeek + 6) % 7)) };
                allTime = new Period { Type = "alltime", Title = "All Time Leaderboard", ScoreColumn = "allTimeScore", Length = TimeSpan.FromDays(30),
                    ResetsScore = false, Prizes = new[] { 400000, 200000, 100000 }, LastRun = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc) };
            }
            foreach (Period period in new[] { daily, weekly, allTime })
            {
                if (now >= period.LastRun + period.Length)
                {
                    long passed = (now - period.LastRun).Ticks / period.Length.Ticks;
                    period.LastRun += TimeSpan.FromTicks(period.Length.Ticks * passed);
                    ClosePeriod(period);
                }
            }
        }

        static int Score(JsonObject row, string column)
        {
            object value = ValueOf(Field(row, column));
            return value is double ? (int)(double)value : 0;
        }

        /// <summary>Places one to three (score above zero, highest first) each get an achievement worth their prize.</summary>
        static void ClosePeriod(Period period)
        {
            List<JsonObject> ranked = Table(HighscoresTable).Where(r => Score(r, period.ScoreColumn) > 0)
                .OrderByDescending(r => Score(r, period.ScoreColumn)).Take(period.Prizes.Length).ToList();
            for (int place = 1; place <= ranked.Count; place++)
            {
                JsonObject row = ranked[place - 1];
                int prize = period.Prizes[place - 1];
                Table(AchievementsTable).Add(new JsonObject
                {
                    ["id"] = Guid.NewGuid().ToString(),
                    ["userId"] = IdOf(row),
                    ["username"] = ValueOf(Field(row, "username")) as string,
                    ["prizeValue"] = prize,
                    ["title"] = period.Title,
                    ["description"] = "You finished number " + place + " in the " + period.Title + " with "
                        + Score(row, period.ScoreColumn) + " coins won!\nYour prize: " + prize + " coins",
                });
            }
            if (period.ResetsScore)
            {
                foreach (JsonObject row in Table(HighscoresTable))
                {
                    row[period.ScoreColumn] = 0;
                }
            }
            Console.WriteLine("[server] " + period.Title + " closed: " + ranked.Count + " winner(s)");
        }

        static JsonObject ServerDate(DateTime time)
        {
            return new JsonObject
            {
                ["year"] = time.Year,
                ["month"] = time.Month,
                ["day"] = time.Day,
                ["hour"] = time.Hour,
                ["minute"] = time.Minute,
                ["second"] = time.Second,
            };
        }

        // ---- custom APIs ----

        internal static ServerAnswer InvokeApi(string apiName, Dictionary<string, string> parameters, JsonNode body)
        {
            switch (apiName)
            {
                case "GetUserLeadearboardPostion":
                    return UserLeaderboardPosition(parameters, body);
                case "GetLeadearboardPrizesAndPlayerStats":
                    return PrizesAndPlayerStats(body);
                case "GetPlayerAchivements":
                    return PlayerAchievements(body);
                default:
                    return ServerAnswer.Error(HttpStatusCode.NotFound, "no API named " + apiName);
            }
        }

        /// <summary>
        /// The player's place on one board (parameter type: daily, weekly or alltime): one more than the number
        /// of players with a higher score of that period. A player with no row has place 0 and score 0.
        /// </summary>
        static ServerAnswer UserLeaderboardPosition(Dictionary<string, string> parameters, JsonNode body)
        {
            string type;
            parameters.TryGetValue("type", out type);
            Period period = new[] { daily, weekly, allTime }.FirstOrDefault(p => p.Type == type);
            if (period == null)
            {
                return ServerAnswer.Error(HttpStatusCode.BadRequest, "unknown leaderboard type \"" + type + "\"");
            }
            JsonObject row = FindRow(HighscoresTable, IdOf(body));
            if (row == null)
            {
                return ServerAnswer.Ok(new JsonObject
                {
                    ["playerPos"] = 0,
                    ["username"] = ValueOf(Field((JsonObject)body, "username")) as string,
                    ["score"] = 0,
                });
            }
            int score = Score(row, period.ScoreColumn);
            int higher = Table(HighscoresTable).Count(r => Score(r, period.ScoreColumn) > score);
            return ServerAnswer.Ok(new JsonObject
            {
                ["playerPos"] = 1 + higher,
                ["username"] = ValueOf(Field(row, "username")) as string,
                ["score"] = score,
            });
        }

        /// <summary>
        /// The body is the player's row with the coins won since the last answer as all three scores (the
        /// game forgets them once this answer arrives), so they are added to the player's row, which is made
        /// on first use. The answer: the prize tables, when each period last closed, the server's time and
        /// the player's row.
        /// </summary>
        static ServerAnswer PrizesAndPlayerStats(JsonNode body)
        {
            JsonObject sent = body as JsonObject;
            string id = IdOf(sent);
            if (string.IsNullOrEmpty(id))
            {
                return ServerAnswer.Error(HttpStatusCode.BadRequest, "the player has no id");
            }
            JsonObject row = FindRow(HighscoresTable, id);
            if (row == null)
            {
                row = new JsonObject { ["id"] = id, ["username"] = null, ["dailyScore"] = 0, ["wealyScore"] = 0, ["allTimeScore"] = 0 };
                Table(HighscoresTable).Add(row);
            }
            string username = ValueOf(Field(sent, "username")) as string;
            if (!string.IsNullOrEmpty(username))
            {
                row["username"] = username;
            }
            foreach (Period period in new[] { daily, weekly, allTime })
            {
                row[period.ScoreColumn] = Score(row, period.ScoreColumn) + Score(sent, period.ScoreColumn);
            }
            return ServerAnswer.Ok(new JsonObject
            {
                ["DailyPrizes"] = new JsonArray(daily.Prizes.Select(p => (JsonNode)p).ToArray()),
                ["AllTimePrizes"] = new JsonArray(allTime.Prizes.Select(p => (JsonNode)p).ToArray()),
                ["WeeklyPrizes"] = new JsonArray(weekly.Prizes.Select(p => (JsonNode)p).ToArray()),
                ["LasRunSetDailyWinners"] = ServerDate(daily.LastRun),
                ["LasRunSetWeeklyWinners"] = ServerDate(weekly.LastRun),
                ["LasRunSetAllTimeWinners"] = ServerDate(allTime.LastRun),
                ["ServerTime"] = ServerDate(MobileServiceClient.ServerClock()),
                ["highscore"] = row.DeepClone(),
            });
        }

        /// <summary>
        /// The achievements the player has not been given yet; each is given once (the game credits its prize
        /// when the player closes its message), so the answered ones leave the table.
        /// </summary>
        static ServerAnswer PlayerAchievements(JsonNode body)
        {
            string id = IdOf(body);
            List<JsonObject> rows = Table(AchievementsTable);
            List<JsonObject> mine = rows.Where(r => id != null && ValueOf(Field(r, "userId")) as string == id).ToList();
            rows.RemoveAll(mine.Contains);
            JsonArray list = new JsonArray();
            foreach (JsonObject row in mine)
            {
                list.Add(new JsonObject
                {
                    ["username"] = Field(row, "username")?.DeepClone(),
                    ["prizeValue"] = Field(row, "prizeValue")?.DeepClone(),
                    ["title"] = Field(row, "title")?.DeepClone(),
                    ["description"] = Field(row, "description")?.DeepClone(),
                });
            }
            return ServerAnswer.Ok(new JsonObject { ["playerAchivements"] = list });
        }
    }
}
