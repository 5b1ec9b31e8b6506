/*
 * Trigger zone that calls GameController.instance.Win when a collider tagged "Player" enters it.
 */
using UnityEngine;

public class EndPoint : MonoBehaviour
{
    
	
	
	private void Start ()
	{
		
	}
	
	private void Update ()
	{
		 
	}
	
	
	private void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
			GameController.instance.Win();
	}
	
}
