using System.Globalization;
using UnityEngine;

/// <summary>
/// Saves the player's pose and level so that Continue can resume there.
/// </summary>
public class SaveGameState : MonoBehaviour
{
    public static void SaveLastPosition(Transform playerTransform, int level)
    {
        PlayerPrefs.SetString("PlayerLastPosition", playerTransform.position.ToString());
        PlayerPrefs.SetString("PlayerLastRotation", playerTransform.eulerAngles.ToString());
        PlayerPrefs.SetInt("PlayerLastLevel", level);
    }

    /// <summary>
    /// Reads back the "(x, y, z)" text of Vector3.ToString. An empty text (nothing saved yet)
    /// gives Vector3.zero.
    /// </summary>
    public static Vector3 StringToVector3(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return Vector3.zero;
        }

        string[] parts = text.Trim('(', ')').Split(',');
        return new Vector3(
            float.Parse(parts[0], CultureInfo.InvariantCulture),
            float.Parse(parts[1], CultureInfo.InvariantCulture),
            float.Parse(parts[2], CultureInfo.InvariantCulture));
    }
}
