using UnityEngine;

public class ProfileButton : MonoBehaviour
{

	private void Awake()
	{
#if !e3_gamescom_build
		if(Debug.isDebugBuild == false)
		{
			this.gameObject.SetActive(false);
		}
#endif		
	}

	private void Run()
	{
		ProfileManager.GetInstance().Run();
	}
}
