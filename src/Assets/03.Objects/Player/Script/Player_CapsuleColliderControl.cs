using UnityEngine;

public class Player_CapsuleColliderControl : MonoBehaviour
{
	CharacterController				charController;
	CapsuleCollider					capCollider;

	float							originalHeight_CharController;		// charController의 원본 높이 저장
	Vector3						originalCenter_CharController;		// charController의 원본 센터값 저장

	float							originalHeight_CapCollider;			// capCollider의 원본 높이 저장

	public float					newHeightCharController = 0.1f;			// charController의 변경할 높이
	public Vector3					newCenterCharController = new Vector3(0, 0.4f, 0);		// charController의 변경할 센터값

	public float					newHeightCapCollider = 0.1f;			// capCollider의 변경할 높이
	public Vector3					newCenterCapCollider = new Vector3(0, 0.4f, 0);		// capCollider의 변경할 센터값

	void Start()
	{
		charController			= transform.parent.GetComponent<CharacterController>();
		this.originalHeight_CharController	= charController.height;					// 현재 charController의 높이 백업
		originalCenter_CharController		= charController.center;					// 현재 charController의 center값 백업

		capCollider				= this.GetComponent<CapsuleCollider>();
		this.originalHeight_CapCollider = capCollider.height;					// 현재 capCollider의 높이 백업
	}

	public void Control_CapsuleCollider(string active)
	{
		//charController의 현재 높이를 변경할 높이로 변경
		if(charController)
		{
			if(active == "begin")
			{
				charController.height		= newHeightCharController;			// charController를 변경할 높이로 변경
				charController.center		= newCenterCharController;			// charController의 center를 변경할 center값으로 변경
			}else if(active == "end"){
				charController.height		= originalHeight_CharController;	// charController를 원래높이로 복구
				charController.center		= originalCenter_CharController;	// charController의 center를 원래 center값으로 복구
			}
		}

		if(capCollider)
		{
			if(active == "begin")
			{
				capCollider.height			= newHeightCapCollider;				// capCollider를 변경할 높이로 변경
				capCollider.center			= newCenterCapCollider;				// capCollider의 center를 변경할 center값으로 변경
			}else if(active == "end"){
				capCollider.height			= originalHeight_CapCollider;		// capCollider를 원래높이로 복구
				capCollider.center			= originalCenter_CharController;	// capCollider의 center를 charController의 원래 center값으로 변경
			}
		}
	}

	void Control_CapsuleCollider_CenterY(float newCenterY)
	{
		if(charController)
		{
			charController.height			= newHeightCharController;			// charController를 변경할 높이로 변경
			newCenterCharController.Set(newCenterCharController.x, newCenterY, newCenterCharController.z);						// 새 value값으로 변경
			charController.center			= newCenterCharController;
		}

		if(capCollider)
		{
			capCollider.height			= newHeightCapCollider;				// capCollider를 변경할 높이로 변경

			newCenterCapCollider.Set(newCenterCapCollider.x, newCenterY, newCenterCapCollider.z);						// 새 value값으로 변경
			capCollider.center			= newCenterCapCollider;				// capCollider의 center를 변경할 center값으로 변경
		}
	}
}
