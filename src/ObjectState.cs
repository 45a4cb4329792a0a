using UnityEngine;

public class ObjectState : MonoBehaviour
{

	public GameObject specificGameobject;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Lets UI events or other scripts show or hide specificGameobject.
	/// </summary>
	public void ChangeStatus(bool value)
	{
		specificGameobject.SetActive(value);
	}
}
