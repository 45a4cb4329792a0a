// Stand-in for the GameAnalytics SDK: the members src/ calls (GameAnalytics.NewDesignEvent and the
// GA_Wrapper calls of src/GameAnalyticsSDK/Events/GA_Progression.cs). Nothing is sent: each event
// is logged and kept in GameAnalytics.Events.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public abstract record GAEvent;

    public sealed record GADesignEvent(string EventName, float Value) : GAEvent;

    // Score is null for an event sent without one; unused levels are null.
    public sealed record GAProgressionEvent(GAProgressionStatus Status, string Progression01, string Progression02,
        string Progression03, int? Score, IDictionary<string, object> Fields) : GAEvent;

    public static class GameAnalytics
    {
        // Every event sent, oldest first.
        public static readonly List<GAEvent> Events = new List<GAEvent>();

        public static void NewDesignEvent(string eventName, float eventValue)
            => Add(new GADesignEvent(eventName, eventValue));

        internal static void Add(GAEvent e)
        {
            Events.Add(e);
            Debug.Log("GameAnalytics " + e);
        }
    }
}

namespace GameAnalyticsSDK.Wrapper
{
    public static class GA_Wrapper
    {
        public static void AddProgressionEvent(GAProgressionStatus progressionStatus, string progression01,
            string progression02, string progression03, IDictionary<string, object> fields)
        {
            GameAnalytics.Add(new GAProgressionEvent(progressionStatus, progression01, progression02,
                progression03, null, fields));
        }

        public static void AddProgressionEventWithScore(GAProgressionStatus progressionStatus, string progression01,
            string progression02, string progression03, int score, IDictionary<string, object> fields)
        {
            GameAnalytics.Add(new GAProgressionEvent(progressionStatus, progression01, progression02,
                progression03, score, fields));
        }
    }
}
