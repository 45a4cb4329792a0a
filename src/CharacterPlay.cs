/*
 * Handles pickups when a collider enters this object's trigger: a "destination" or "key" object
 * raises the shared GamePlay.targetCount, plays the collection clip once, is hidden and is removed
 * from the minimap. Keys named "KeyModel2" or "KeyModel3" also save a weapon flag to PlayerPrefs.
 */
using UnityEngine;

public class CharacterPlay : MonoBehaviour
{
    public bool causeDestruct;
    AudioSource audioSource;
    public AudioClip collectionSound;

    void Start()
    {
        // OnTriggerEnter needs an AudioSource on this same GameObject.
        audioSource = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider colInfo)
    {
        if(colInfo.gameObject.tag == "destination")
        {
            GamePlay.targetCount ++;
            audioSource.PlayOneShot(collectionSound);
            // The item is disabled and hidden rather than destroyed.
            colInfo.gameObject.GetComponent<BoxCollider>().enabled = false;
            colInfo.gameObject.GetComponent<MeshRenderer>().enabled = false;
            colInfo.GetComponent<bl_MiniMapItem>().DestroyItem(true);
        }
        else if(colInfo.gameObject.tag == "key")
        {
            GamePlay.targetCount++;
            audioSource.PlayOneShot(collectionSound);
            colInfo.gameObject.GetComponent<BoxCollider>().enabled = false;
            colInfo.gameObject.GetComponent<MeshRenderer>().enabled = false;
            colInfo.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            // Other key names only add to targetCount.
            switch (colInfo.gameObject.name)
            {
                case "KeyModel2":
                    PlayerPrefs.SetInt("Grenade", 1);
                    break;
                case "KeyModel3":
                    PlayerPrefs.SetInt("Riffle", 1);
                    break;
            }
            // The key must have at least one child, or GetChild(0) throws.
            colInfo.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
