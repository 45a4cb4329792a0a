/*
 * Keeps a minimap camera above the selected player at a fixed height, optionally copying the
 * player's rotation.
 */
using UnityEngine;

public class MiniMapCameraFollow : MonoBehaviour {

    public Transform target;
    public float height;
    public bool rotataion;
    public Transform[] player;
  
    // Use this for initialization
    void Start () {
          // Picks player[i] where i equals PlayerSelection.SelectCount, e.g. SelectCount 1 selects
          // player[1]; when no index matches, the inspector target stays.
          for (int i = 0; i < player.Length; i++)
        {
            if (PlayerSelection.SelectCount == i)
            {
                target = player[i];
            }
        }
    }
    
    // Update is called once per frame
    void Update () {
      
        transform.position = new Vector3(target.position.x, height, target.position.z);
        if (rotataion)
        {
            transform.eulerAngles = new Vector3(target.eulerAngles.x, target.eulerAngles.y, target.eulerAngles.z);
        }
	}
}
