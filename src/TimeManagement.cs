using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Daily bonus pref keys, and the time passed since the last bonus was taken.
/// </summary>
public class TimeManagement : MonoBehaviour
{
    public const string DONT_SHOW_AGAIN = "DontShowAgain";
    public const string DAILY_BONUS_LAST_TIME = "DailyBonusLastTime";
    public const string DAILY_BONUS_NUMBER = "DailyBonusNumber";

    public static TimeManagement instance;

    public TimeSpan bonusTimeDifference;

    void Awake()
    {
        instance = this;
        if (PlayerPrefs.HasKey(DAILY_BONUS_LAST_TIME))
        {
            // DailyBonus stores the time as DateTime.ToBinary() text in the invariant culture.
            bonusTimeDifference = DateTime.Now - DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(DAILY_BONUS_LAST_TIME), CultureInfo.InvariantCulture));
        }
    }
}
