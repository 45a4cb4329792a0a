/*
 * On each left click or tap, casts a ray from the main camera up to 100 units; a hit on an
 * Enemy-tagged object turns this object to face it and, in tutorial scenes, hides that enemy's
 * TabHand child.
 */
using UnityEngine;

public class LookAtClick : MonoBehaviour
{

    public bool tutorialScene;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100f))
            {
                if (hit.transform.tag == "Enemy")
                {
                    transform.LookAt(hit.transform);
                    if (tutorialScene)
                    {
                        hit.transform.Find("TabHand").gameObject.SetActive(false);
                    }
                }


            }
        }
    }
}
