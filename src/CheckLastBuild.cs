using UnityEngine;

/// <summary>
/// Tells whether this install is an update over an earlier build, i.e. the prefs already hold the
/// coins that build saved.
/// </summary>
public class CheckLastBuild : MonoBehaviour
{
    public static bool IsUpdate
    {
        get { return PlayerPrefs.HasKey("CashPref"); }
    }
}
