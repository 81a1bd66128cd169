using UnityEngine;

public class iTween_ScaleTo : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
}
