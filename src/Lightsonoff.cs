using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lightsonoff : MonoBehaviour {
    public GameObject light;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        StartCoroutine(lights_on());
        

    }
    /// <summary>
    /// Shows the light for three seconds of scaled time, then hides it.
    /// </summary>
    public IEnumerator lights_on()
    {
        light.SetActive(true);
        yield return new WaitForSeconds(3f);
        light.SetActive(false);
        
    }
    
}
