/*
 * Runs a day-by-day reward track kept in PlayerPrefs. On enable it records the first-launch date
 * once. After a one-second wait it grants every reward whose day has come, counting whole calendar
 * days since that date, and opens the bonus panel on the matching entry; each reward has its own
 * "..._Rewarded_Given" key so this path grants it once. GiveBonus is the button path: it checks
 * the same day thresholds against the entry's bonus type, disables the button, stores the claim
 * time and the next bonus number, and hides the panel two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonus : MonoBehaviour
{
    public GameObject dailyBonusUIObject; // object who will setActive true and false to show and hide daily bonus UI

    /// <summary>
    /// Filled in the Inspector. Array order is the bonus number used by SetupBonus, GiveBonus and
    /// the DAILY_BONUS_NUMBER pref, and every entry needs a bonusButton because ArrangeCurrentBonus
    /// touches each one.
    /// </summary>
    [SerializeField]
    public Bonus[] dailyBonuses;

    /// <summary>
    /// Index into dailyBonuses of the one entry left interactable; it is set only through
    /// SetupBonus.
    /// </summary>
    int currentBonus;

    /// <summary>
    /// GiveBonus switches on these, with day thresholds of 0 for Cash, 1 for LevelsUnlock, 2 for
    /// MonsterUnlock and 3 for RemoveAds.
    /// </summary>
    public enum BonusType
    {
        Cash,
        Gold,
        LevelsUnlock,
        MonsterUnlock,
        RemoveAds
    }




    /// <summary>
    /// SaveFirstTime must run first, because GiveAllMonsterReward reads Monster_First_TimeDate
    /// after its wait and does nothing while that key is missing.
    /// </summary>
    void OnEnable()
    {
        SaveFirstTime();
        StartCoroutine(GiveAllMonsterReward());
    }

    /// <summary>
    /// Decides from the saved claim state whether to show the panel. It does nothing while
    /// DONT_SHOW_AGAIN is 0, which GiveBonus sets. It shows entry 0 when no claim time is stored,
    /// the stored bonus number when Days is exactly 1, and resets the track when Minutes is above
    /// 1.
    /// </summary>
    IEnumerator StartTheProcess()
    {

        yield return new WaitForSeconds(1f);

        PrepareAllBonuses();

        if (PlayerPrefs.GetInt(TimeManagement.DONT_SHOW_AGAIN, 1) == 1)
        {
            if (PlayerPrefs.HasKey(TimeManagement.DAILY_BONUS_LAST_TIME))
            {
                // Days above 0 and below 2 means exactly one day. With Days 3 and Minutes 5 the
                // reset branch runs; with Days 3 and Minutes 0 neither branch does.
                if (TimeManagement.instance.bonusTimeDifference.Days > 0 && TimeManagement.instance.bonusTimeDifference.Days < 2)
                    SetupBonus(PlayerPrefs.GetInt(TimeManagement.DAILY_BONUS_NUMBER, 0));
                else if (TimeManagement.instance.bonusTimeDifference.Minutes > 1)
                    ResetDailyBonus();
            }
            else
                SetupBonus(0);
        }
    }

    void SetupBonus(int bonusNumber)
    {
        currentBonus = bonusNumber;
        dailyBonusUIObject.SetActive(true);
        ArrangeCurrentBonus();
    }

    /// <summary>
    /// Puts the track back at entry 0 and drops the claim time, then reruns StartTheProcess, which
    /// now takes the no-key branch and shows entry 0.
    /// </summary>
    void ResetDailyBonus()
    {
        PlayerPrefs.SetInt(TimeManagement.DAILY_BONUS_NUMBER, 0);
        PlayerPrefs.DeleteKey(TimeManagement.DAILY_BONUS_LAST_TIME);
        StartCoroutine(StartTheProcess());
    }

    void PrepareAllBonuses()
    {
        for (int i = 0; i < dailyBonuses.Length; i++)
        {
        }
    }

    /// <summary>
    /// Highlights only currentBonus: its button is interactable and white, and every other button
    /// is disabled and tinted black at alpha 0.67. A currentBonus outside the array leaves all of
    /// them disabled.
    /// </summary>
    void ArrangeCurrentBonus()
    {
        Color c = Color.black;
        c.a = 0.67f;
        for (int i = 0; i < dailyBonuses.Length; i++)
        {
            dailyBonuses[i].bonusButton.interactable = (i == currentBonus);
            SetColor((i == currentBonus), i, (i == currentBonus) ? Color.white : c);
        }
    }

    void SetColor(bool isColor, int index, Color newColor)
    {
        dailyBonuses[index].bonusButton.GetComponent<Image>().color = newColor;
        // GetComponentsInChildren also returns the button's own Image, so the background and the
        // child icons end up with the same tint.
        Image[] childButtonImages = dailyBonuses[index].bonusButton.transform.GetComponentsInChildren<Image>();
        for (int i = 0; i < childButtonImages.Length; i++)
        {
            childButtonImages[i].color = newColor;
        }
    }

    #region BUTTON_FUNCTION

    /// <summary>
    /// Button handler for entry bonusID, which must be a valid index. Nothing happens, and the
    /// button stays enabled, until SaveFirstTime has stored the first-launch date.
    /// </summary>
    public void GiveBonus(int bonusID)
    {
        // Give the bonus
        if (PlayerPrefs.HasKey("Monster_First_TimeDate"))
        {
            DateTime firstLaunchDate;

            var firstLaunchText = PlayerPrefs.GetString("Monster_First_TimeDate");
            // SaveFirstTime writes the date in the invariant culture, so a change of the device's
            // region does not break it; a date that an earlier build wrote in the device's culture
            // is read in that culture.
            if (!DateTime.TryParse(firstLaunchText, CultureInfo.InvariantCulture, DateTimeStyles.None, out firstLaunchDate))
                firstLaunchDate = Convert.ToDateTime(firstLaunchText);

            // Counts calendar days, not elapsed hours. A first launch at 23:00 and a claim at
            // 00:10 the next day give diff 1.
            int diff = (DateTime.Now.Date - firstLaunchDate.Date).Days;

            // Each type needs diff at or above its threshold. Below it, nothing is granted, but
            // the steps after the switch still mark the entry claimed.
            switch (dailyBonuses[bonusID].bonusType)
            {
                case BonusType.Cash:
                    if (diff >= 0)
                    {

                    }
                    break;

                case BonusType.LevelsUnlock:
                    if (diff >= 1)
                    {
                        PlayerPrefs.SetInt("MissionOpen", 5);
                        PlayerPrefs.SetInt("Mission1LevelOpen", 5);
                        PlayerPrefs.SetInt("Mission2LevelOpen", 5);
                        PlayerPrefs.SetInt("Mission3LevelOpen", 5);
                        PlayerPrefs.SetInt("Mission4LevelOpen", 5);
                        PlayerPrefs.SetInt("Mission5LevelOpen", 5);
                        PlayerPrefs.SetInt("Mission" + MissionSelection.MissionSelect + "LevelOpen", 5);

                    }
                    break;

                case BonusType.MonsterUnlock:
                    if (diff >= 2)
                    {
                        PlayerPrefs.SetInt("Player1Buy", 1);
                        PlayerPrefs.SetInt("Player2Buy", 1);
                        PlayerPrefs.SetInt("Player3Buy", 1);
                        PlayerPrefs.SetInt("Player4Buy", 1);
                        PlayerPrefs.SetInt("Player5Buy", 1);
                        PlayerPrefs.SetInt("Player6Buy", 1);
                        PlayerPrefs.SetInt("Player7Buy", 1);
                        PlayerPrefs.SetInt("Player8Buy", 1);
                        PlayerPrefs.Save();
                    }
                    break;

                case BonusType.RemoveAds:
                    if (diff >= 3)
                    {
                    }
                    break;

            }

            dailyBonuses[bonusID].bonusButton.interactable = false;
            PlayerPrefs.SetInt(TimeManagement.DONT_SHOW_AGAIN, 0);
            // This is stored as a ToBinary value string, while the first-launch date is stored as
            // a date string; both in the invariant culture.
            PlayerPrefs.SetString(TimeManagement.DAILY_BONUS_LAST_TIME, DateTime.Now.ToBinary().ToString(CultureInfo.InvariantCulture));
            // Advances from the stored number, not from bonusID. With 4 entries, claiming index 3
            // deletes the claim time instead of incrementing.
            if (bonusID < dailyBonuses.Length - 1)
                PlayerPrefs.SetInt(TimeManagement.DAILY_BONUS_NUMBER, PlayerPrefs.GetInt(TimeManagement.DAILY_BONUS_NUMBER) + 1);
            else
                PlayerPrefs.DeleteKey(TimeManagement.DAILY_BONUS_LAST_TIME);
            // The wait uses scaled time, so a timeScale of 0 keeps the panel open.
            StartCoroutine(DailyBonusUIObject_delay(2f));
        }
    }

    public IEnumerator DailyBonusUIObject_delay(float delayTime)
    {


        yield return new WaitForSeconds(delayTime);


        dailyBonusUIObject.SetActive(false);
    }


    /// <summary>
    /// Writes the first-launch date only when it is missing, so later launches keep measuring from
    /// the first one. The LastBuild block likewise runs once per install, and on that run
    /// CheckLastBuild.IsUpdate decides whether the level and monster unlocks are granted up front.
    /// </summary>
    public void SaveFirstTime()
    {

        if (!PlayerPrefs.HasKey("Monster_First_TimeDate"))
        {
            PlayerPrefs.SetString("Monster_First_TimeDate", DateTime.Now.ToString(CultureInfo.InvariantCulture));
        }

        if (!PlayerPrefs.HasKey("LastBuild"))
        {
            PlayerPrefs.SetInt("LastBuild", 1);
            if (CheckLastBuild.IsUpdate)
            {
                giveAllRewardsLastBuild();
            }
        }
    }

    /// <summary>
    /// Catch-up path: every reward whose day has passed and whose given-key is missing is granted
    /// now. Several can pass in one run. For example, diff 3 on a fresh save runs all four blocks
    /// and calls SetupBonus with 0, 1, 2 and 3, so the panel ends on entry 3.
    /// </summary>
    public IEnumerator GiveAllMonsterReward()
    {


        yield return new WaitForSeconds(1f);
        if (PlayerPrefs.HasKey("Monster_First_TimeDate"))
        {
            DateTime firstLaunchDate;

            var firstLaunchText = PlayerPrefs.GetString("Monster_First_TimeDate");
            if (!DateTime.TryParse(firstLaunchText, CultureInfo.InvariantCulture, DateTimeStyles.None, out firstLaunchDate))
                firstLaunchDate = Convert.ToDateTime(firstLaunchText);

            int diff = (DateTime.Now.Date - firstLaunchDate.Date).Days;

            if (diff >= 0 && !PlayerPrefs.HasKey("Coins_Rewarded_Given"))
            {

                // GetInt returns 0 for a missing CashPref, so a fresh save ends at 200.
                PlayerPrefs.SetInt("CashPref", PlayerPrefs.GetInt("CashPref") + 200);
                PlayerPrefs.SetInt("Coins_Rewarded_Given", 1);
                SetupBonus(0);
            }

            if (diff >= 1 && !PlayerPrefs.HasKey("Levels_Rewarded_Given"))
            {
                PlayerPrefs.SetInt("MissionOpen", 5);
                PlayerPrefs.SetInt("Mission1LevelOpen", 5);
                PlayerPrefs.SetInt("Mission2LevelOpen", 5);
                PlayerPrefs.SetInt("Mission3LevelOpen", 5);
                PlayerPrefs.SetInt("Mission4LevelOpen", 5);
                PlayerPrefs.SetInt("Mission5LevelOpen", 5);
                PlayerPrefs.SetInt("Mission" + MissionSelection.MissionSelect + "LevelOpen", 5);
                PlayerPrefs.SetInt("Levels_Rewarded_Given", 1);

                SetupBonus(1);

            }

            if (diff >= 2 && !PlayerPrefs.HasKey("Monsters_Rewarded_Given"))
            {
                PlayerPrefs.SetInt("Player1Buy", 1);
                PlayerPrefs.SetInt("Player2Buy", 1);
                PlayerPrefs.SetInt("Player3Buy", 1);
                PlayerPrefs.SetInt("Player4Buy", 1);
                PlayerPrefs.SetInt("Player5Buy", 1);
                PlayerPrefs.SetInt("Player6Buy", 1);
                PlayerPrefs.SetInt("Player7Buy", 1);
                PlayerPrefs.SetInt("Player8Buy", 1);
                PlayerPrefs.Save();
                // This given-key is set after the Save call above, so only a later save writes it
                // to disk.
                PlayerPrefs.SetInt("Monsters_Rewarded_Given", 1);
                SetupBonus(2);

            }

            // Only the given-key is stored for this reward; the entry is then shown as current.
            if (diff >= 3 && !PlayerPrefs.HasKey("RemoveAds_Rewarded_Given"))
            {
                PlayerPrefs.SetInt("RemoveAds_Rewarded_Given", 1);
                SetupBonus(3);
            }
        }
    }

    /// <summary>
    /// Grants the same level and monster unlocks as days 1 and 2 at once without setting their
    /// given-keys. GiveAllMonsterReward therefore still shows those entries when their days come.
    /// </summary>
    void giveAllRewardsLastBuild()
    {
        Debug.Log("Giving all rewards for last build players");
        PlayerPrefs.SetInt("MissionOpen", 5);
        PlayerPrefs.SetInt("Mission1LevelOpen", 5);
        PlayerPrefs.SetInt("Mission2LevelOpen", 5);
        PlayerPrefs.SetInt("Mission3LevelOpen", 5);
        PlayerPrefs.SetInt("Mission4LevelOpen", 5);
        PlayerPrefs.SetInt("Mission5LevelOpen", 5);
        PlayerPrefs.SetInt("Mission" + MissionSelection.MissionSelect + "LevelOpen", 5);

        PlayerPrefs.SetInt("Player1Buy", 1);
        PlayerPrefs.SetInt("Player2Buy", 1);
        PlayerPrefs.SetInt("Player3Buy", 1);
        PlayerPrefs.SetInt("Player4Buy", 1);
        PlayerPrefs.SetInt("Player5Buy", 1);
        PlayerPrefs.SetInt("Player6Buy", 1);
        PlayerPrefs.SetInt("Player7Buy", 1);
        PlayerPrefs.SetInt("Player8Buy", 1);
        PlayerPrefs.Save();
    }

    #endregion

    /// <summary>
    /// Serializable so that the dailyBonuses array can be edited in the Inspector.
    /// </summary>
    [Serializable]
    public class Bonus
    {
        public BonusType bonusType;
        public int bonusAmount;
        [HideInInspector]
        public Text bonusAmountText;
        public Button bonusButton;
    }

}
