/*
 * Throws a pooled projectile from spawnPoint when ThrowDelivery is called, then blocks further
 * throws until a coroutine waits delayTimeNextThrow seconds. The throw speed and extra tilt come
 * from throwPowers and throwAngles, picked by the player's current run speed step. Start must run
 * first: it looks up the "FX" pool and the basic control, then tilts spawnPoint once to set the
 * base rotation that later tilts build on. Each unblocked call also plays a throw animation and
 * increments a shared throw counter.
 */
using UnityEngine;
using System.Collections;

public class Player_Delivery : MonoBehaviour 
{
	public string deliveryPrefabName;
	public Transform spawnPoint;
	public float[] throwAngles; //投掷点
	public float[] throwPowers; //初始速度
	
	private PathologicalGames.SpawnPool pool;
	public float delayTimeNextThrow = 0.3f;
	public float throwInitAngle = 47.0f;
	private Player_BasicControl myBasicControl;
	private int runSpeedOldStep = -1;
	private float throwPower = 0.0f; //投掷速度
	private float throwAngle = 0.0f; //投掷角度
	private bool enableThrow = true;
	private Quaternion spawnPointBaseRotation = Quaternion.identity;

	void Start () 
	{
		pool = PathologicalGames.PoolManager.Pools["FX"];
		if(pool == null){
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Player_Delivery : pool == null", null);
		}
		myBasicControl = GetComponent<Player_BasicControl>();
		if(myBasicControl == null) {
			DebugLog.GetInstance ().Write (DebugLog.Type.Error, "[Error] Player_Delivery : basicControl == null", null);
		}
		
		runSpeedOldStep = -1;
		throwPower = 0.0f;
		throwAngle = 0.0f;
		enableThrow = true;

		InitThrowAngle();
	}

	void InitThrowAngle()
	{
		if(spawnPoint == null){
			return;
		}
		throwInitAngle = Mathf.Clamp(throwInitAngle, 0.0f, 90.0f);
		// With the default 47, this gives 360 - 43 = 317 degrees, the same as -43 about local X.
		throwAngle = (360.0f - (90.0f - throwInitAngle));
		spawnPoint.Rotate(Vector3.right * throwAngle);
		spawnPointBaseRotation = spawnPoint.localRotation;
	}
	
	public void ThrowDelivery(){
		if(!enableThrow){
			return;
		}
		
		//创建投掷物
		Transform delivery = pool.Spawn(deliveryPrefabName, spawnPoint.position, Quaternion.identity);
		if(delivery){
			//投掷物5秒之后清除
			pool.Despawn(delivery, 5.0f);
			
			//投掷物重新设置
			Trigger_Delevery deliveryControl = delivery.GetComponent<Trigger_Delevery>();
			if(deliveryControl){
				deliveryControl.Reused();
			}

			//处理速度
			if(myBasicControl.RunSpeedCurStep != runSpeedOldStep){
				//重置保存的变量
				runSpeedOldStep = myBasicControl.RunSpeedCurStep;
				
				int powerLength = throwPowers.Length;
				if(powerLength > 0){
					if(myBasicControl.RunSpeedCurStep < powerLength){
						throwPower = throwPowers[myBasicControl.RunSpeedCurStep];
					}else{
						throwPower = throwPowers[powerLength - 1];
					}
				}
				
				//处理角度
				float throwAngle = 0.0f;
				int anglesLength = throwAngles.Length;
				if(anglesLength > 0){
					if(myBasicControl.RunSpeedCurStep < anglesLength){
						throwAngle = throwAngles[myBasicControl.RunSpeedCurStep];
					}else{
						throwAngle = throwAngles[anglesLength - 1];
					}
				}
				
				// A zero or negative angle keeps spawnPoint's previous rotation.
				if(throwAngle > 0.0f){
					spawnPoint.localRotation = spawnPointBaseRotation * Quaternion.Euler(Vector3.right * throwAngle);
				}
			}
			
			// A zero power leaves the spawned object's velocity unchanged.
			if(throwPower > 0.0f){
				delivery.rigidbody.velocity = spawnPoint.forward * throwPower;
			}
			
			enableThrow = false;
			StartCoroutine("DelayTimeNextThrow");
		}

		// This still runs when Spawn returned nothing, but it is skipped while throwing is
		// blocked.
		DoThrowAnimation();
		++DB_PlayScene.Instance.m_DeliveryCommonDB.m_deliveryThrowCount;  //投掷数量增加
	}

	void DoThrowAnimation(){
		if(myBasicControl == null){
			return;
		}
		bool isJump = myBasicControl.myController.jump.jumping;
		bool isGround = (bool)myBasicControl.myController.controller;
		if(isGround && !isJump){
			myBasicControl.myAnimControl.DidThrowDelivery();
		}else{
			myBasicControl.myAnimControl.DidThrowDeliveryJump();
		}
	}

	IEnumerator DelayTimeNextThrow(){
		yield return new WaitForSeconds(delayTimeNextThrow);
		enableThrow = true;
	}
}
