/*
 * Declares Unity callbacks and public video hooks whose bodies are all empty.
 */
using UnityEngine;

public class RewardedVideoTest : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void InitializeVideo()
    {
    }

    public void LoadVideo()
    {
    }

    public void ShowVideo()
    {
    }
}
