using System.Collections.Generic;
using UnityEngine;

using GameAnalyticsSDK.Wrapper;

namespace GameAnalyticsSDK.Events {
    /// <summary>
    /// Use this class to register 'Progression' events. You will need to progression status and at least one progression
    /// status. You also have the option to add fields to your events.
    /// </summary>
    public static class GA_Progression {

        /// <summary>
        /// Create and send an event that displays progress post on the web portal.
        /// </summary>
        /// <param name="progressionStatus">The state of the player's journey through the game</param>
        /// <param name="progression01">The player's major progression</param>
        /// <param name="fields">A json dictionary of custom fields</param>
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, IDictionary<string, object> fields) {
            // Only the major level is sent. Both minor levels go through as null, and no score is
            // attached.
            CreateEvent(progressionStatus, progression01, null, null, null, fields);
        }

        /// <summary>
        /// Create and send an event that displays progress post on the web portal.
        /// </summary>
        /// <param name="progressionStatus">The state of the player's journey through the game</param>
        /// <param name="progression01">The player's major progression</param>
        /// <param name="progression02">The player's first minor progression</param>
        /// <param name="fields">A json dictionary of custom fields</param>
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, IDictionary<string, object> fields) {
            // The second minor level is passed as null. With no score, this uses the call without
            // a score.
            CreateEvent(progressionStatus, progression01, progression02, null, null, fields);
        }

        /// <summary>
        /// Create and send an event that displays progress post on the web portal.
        /// </summary>
        /// <param name="progressionStatus">The state of the player's journey through the game</param>
        /// <param name="progression01">The player's major progression</param>
        /// <param name="progression02">The player's first minor progression</param>
        /// <param name="progression03">The player's second minor progression</param>
        /// <param name="fields">A json dictionary of custom fields</param>
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, IDictionary<string, object> fields) {
            // All three levels are set, and the score stays null, so the call without a score is
            // used.
            CreateEvent(progressionStatus, progression01, progression02, progression03, null, fields);
        }

        /// <summary>
        /// Create and send an event that displays progress post on the web portal.
        /// </summary>
        /// <param name="progressionStatus">The state of the player's journey through the game</param>
        /// <param name="progression01">The player's major progression</param>
        /// <param name="score">A score to pass through with the progressional event can be animal name/birds caught in golf/donuts smashed etc.</param>
        /// <param name="fields">A json dictionary of custom fields</param>
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, int score, IDictionary<string, object> fields) {
            // The int becomes an int? here, so every score reaches the with-score call, including
            // 0 and negative values.
            CreateEvent(progressionStatus, progression01, null, null, score, fields);
        }

        /// <summary>
        /// Create and send an event that displays progress post on the web portal.
        /// </summary>
        /// <param name="progressionStatus">The state of the player's journey through the game</param>
        /// <param name="progression01">The player's major progression</param>
        /// <param name="progression02">The player's first minor progression</param>
        /// <param name="score">A score to pass through with the progressional event can be animal name/birds caught in golf/donuts smashed etc.</param>
        /// <param name="fields">A json dictionary of custom fields</param>
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score, IDictionary<string, object> fields) {
            // The second minor level is null, and the score is always sent.
            CreateEvent(progressionStatus, progression01, progression02, null, score, fields);
        }

        /// <summary>
        /// Create and send an event that displays progress post on the web portal.
        /// </summary>
        /// <param name="progressionStatus">The state of the player's journey through the game</param>
        /// <param name="progression01">The player's major progression</param>
        /// <param name="progression02">The player's first minor progression</param>
        /// <param name="progression03">The player's second minor progression</param>
        /// <param name="score">A score to pass through with the progressional event can be animal name/birds caught in golf/donuts smashed etc.</param>
        /// <param name="fields">A json dictionary of custom fields</param>
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score, IDictionary<string, object> fields) {
            // All three levels and the score are passed through unchanged.
            CreateEvent(progressionStatus, progression01, progression02, progression03, score, fields);
        }


        /// <summary>
        /// Private method for the creation of progression events.
        /// </summary>
        /// <param name="progressionStatus">The state of the player's journey through the game</param>
        /// <param name="progression01">The player's major progression</param>
        /// <param name="progression02">The player's first minor progression</param>
        /// <param name="progression03">The player's second minor progression</param>
        /// <param name="score">A score to pass through with the progressional event can be animal name/birds caught in golf/donuts smashed etc.</param>
        /// <param name="fields">A json dictionary of custom fields</param>
        static void CreateEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int? score, IDictionary<string, object> fields) {
            // Only a null score selects the call without a score. A score of 0 is still reported
            // as a score. The overloads that take no int are the only callers that pass null.
            if (score == null) {
                GA_Wrapper.AddProgressionEvent(progressionStatus, progression01, progression02, progression03, fields);
            } else {
                // The cast cannot throw here because the null case is handled in the branch above.
                GA_Wrapper.AddProgressionEventWithScore(progressionStatus, progression01, progression02, progression03, (int)score, fields);
            }
        }
    }
}
