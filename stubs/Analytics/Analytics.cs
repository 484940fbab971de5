// Stand-in for Unity Analytics (UnityEngine.Analytics): nothing is sent anywhere. Each custom event
// is recorded in Analytics.RecordedEvents (name plus a copy of its data), printed as
// "[analytics] name {key=value,...}", and answered with AnalyticsResult.Ok.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
    }

    public static class Analytics
    {
        public sealed class RecordedEvent
        {
            internal RecordedEvent(string name, IDictionary<string, object> data)
            {
                Name = name;
                Data = data;
            }

            public string Name { get; private set; }
            public IDictionary<string, object> Data { get; private set; }
        }

        /// <summary>Every custom event so far, oldest first; clear it to start afresh.</summary>
        public static List<RecordedEvent> RecordedEvents { get; } = new List<RecordedEvent>();

        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return CustomEvent(customEventName, null);
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Dictionary<string, object> data = eventData == null
                ? new Dictionary<string, object>()
                : new Dictionary<string, object>(eventData);
            lock (RecordedEvents)
            {
                RecordedEvents.Add(new RecordedEvent(customEventName, data));
            }
            Console.WriteLine("[analytics] " + customEventName + " {" + string.Join(",", data.Select(kv => kv.Key + "=" + kv.Value)) + "}");
            return AnalyticsResult.Ok;
        }
    }
}
