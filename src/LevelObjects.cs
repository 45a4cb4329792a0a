/*
 * Holds an inspector-editable list of GameObjects; its Start and Update do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
public class LevelObjects : MonoBehaviour
{
    [SerializeField]
    public List<GameObject> arr = new List<GameObject>();

    void Start()
    {
    }

    void Update()
    {
    }
}
