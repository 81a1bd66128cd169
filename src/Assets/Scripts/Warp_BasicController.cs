using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so attaching this component does nothing.
/// </summary>
public class Warp_BasicController : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
