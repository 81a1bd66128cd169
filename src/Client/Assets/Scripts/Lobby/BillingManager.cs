using System.Collections.Generic;
using UnityEngine;
using DraveLio.IAP;

/// <summary>
/// 인앱 결제
///  1. Create : 스토어 연결 (남아 있는 미처리 결제가 있으면 검증부터)
///  2. StartPurchase : 서버에 결제 요청 (C2P_RequestBillingFenreto)
///  3. OnResultBilling : 서버가 준 결제 정보로 스토어 결제
///  4. 스토어 결제가 되면 서버에 영수증 검증 요청 (C2P_RequestVerifyBillingFenreto)
///  5. OnResultVerifyBilling : 검증되면 스토어에 소비 처리, 상품은 서버가 지급
///  어느 단계에서든 실패하면 결제 중 표시를 끄고 알린다
/// </summary>
public class BillingManager
{
	private const string VERIFY_TYPE_PURCHASE	= "purchase";	// 방금 한 결제
	private const string VERIFY_TYPE_REMAIN		= "remain";		// 이전에 끝나지 않은 결제

	private static BillingManager m_Instance = null;

	private bool			m_bCreating = false;
	private bool			m_bCreated = false;
	private bool			m_bPurchasing = false;		// 결제 진행 중
	private string			m_PurchaseTid = string.Empty;
	private List<Purchase>	m_VerifyList = new List<Purchase>();	// 서버 검증 중인 결제

	public static BillingManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new BillingManager();
			}
			return m_Instance;
		}
	}

	public bool IsCreated
	{
		get { return m_bCreated; }
	}

	private StoreType GetStoreType()
	{
		return StoreType.GooglePlay;
	}

	// 서버가 아는 유저 종류 (PurchaseData 의 플랫폼 코드)
	private string GetUserType()
	{
		return AccountManager.Instance.IsFacebookId ? "facebook" : "fenreto";
	}

	public void Create()
	{
		if (m_bCreated || m_bCreating)
		{
			return;
		}

		m_bCreating = true;
		IAP.createIAP(GetStoreType(), false, OnCreateIAP);
	}

	private void OnCreateIAP(IAPResult _Result)
	{
		m_bCreating = false;
		m_bCreated = _Result.isSuccess();
		if (!m_bCreated)
		{
			Debug.LogWarning("[Billing] create failed : " + _Result.getMessage());
			return;
		}

		IAP.getRemainTransactions(OnRemainTransactions);
	}

	private void OnRemainTransactions(IAPResult _Result, List<Purchase> _Purchases)
	{
		if (!_Result.isSuccess() || _Purchases == null || _Purchases.Count == 0)
		{
			return;
		}

		RequestVerify(VERIFY_TYPE_REMAIN, _Purchases);
	}

	/// <summary>
	/// 결제 시작 (상품 tid)
	/// </summary>
	public void StartPurchase(string _Tid)
	{
		if (!m_bCreated || m_bPurchasing || string.IsNullOrEmpty(_Tid))
		{
			return;
		}

		m_bPurchasing = true;
		m_PurchaseTid = _Tid;

		UIBusyMark.Instance.ShowBilling(LocalizeManager.Instance.GetText(17018));
		NetManager.Instance.C2P_RequestBillingFenreto(GetStoreType().ToString(), _Tid, GetUserType());
	}

	/// <summary>
	/// 서버의 결제 요청 결과 (P2C_ResultBillingFenreto)
	/// </summary>
	public void OnResultBilling(ushort _Result, string _Response)
	{
		if (!m_bPurchasing)
		{
			return;
		}

		if (_Result != (ushort)Packet_Result.Result.Success)
		{
			Fail(((Packet_Result.Result)_Result).ToString());
			return;
		}

		PurchaseData purchaseData = new PurchaseData(AccountManager.Instance.User.userKey, GetUserType(), _Response);
		if (purchaseData.getResult() != 0)
		{
			Fail("resCode " + purchaseData.getResult());
			return;
		}

		IAP.purchase(purchaseData, OnPurchase);
	}

	private void OnPurchase(IAPResult _Result, Purchase _Purchase)
	{
		if (!m_bPurchasing)
		{
			return;
		}

		if (!_Result.isSuccess() || _Purchase == null)
		{
			Fail(_Result.getMessage());
			return;
		}

		List<Purchase> purchases = new List<Purchase>();
		purchases.Add(_Purchase);
		RequestVerify(VERIFY_TYPE_PURCHASE, purchases);
	}

	private void RequestVerify(string _VerifyType, List<Purchase> _Purchases)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append('[');
		for (int i = 0; i < _Purchases.Count; ++i)
		{
			if (i > 0)
			{
				sb.Append(',');
			}
			sb.Append(_Purchases[i].toJSONString());
		}
		sb.Append(']');

		m_VerifyList.AddRange(_Purchases);
		NetManager.Instance.C2P_RequestVerifyBillingFenreto(_VerifyType, GetStoreType().ToString(), GetUserType(), sb.ToString());
	}

	/// <summary>
	/// 서버의 영수증 검증 결과 (P2C_ResultVerifyBillingFenreto)
	/// </summary>
	public void OnResultVerifyBilling(ushort _Result, string _VerifyType, string _Response)
	{
		List<Purchase> verified = new List<Purchase>(m_VerifyList);
		m_VerifyList.Clear();

		bool purchase = (_VerifyType == VERIFY_TYPE_PURCHASE);

		if (_Result != (ushort)Packet_Result.Result.Success)
		{
			if (purchase)
			{
				Fail(((Packet_Result.Result)_Result).ToString());
			}
			return;
		}

		// 지급이 끝났으니 스토어에서 소비 처리
		IAP.consumeItems(new ConsumeData(verified), OnConsume);

		if (!purchase)
		{
			return;
		}

		m_bPurchasing = false;
		m_PurchaseTid = string.Empty;
		UIBusyMark.Instance.HideBilling();

		if (GameState.IsLobbyScene())
		{
			UILobbyManager.Instance.m_uiCommonMessage.ShowCenterPopup_CompleteBuy();
		}
	}

	private void OnConsume(IAPResult _Result)
	{
		if (!_Result.isSuccess())
		{
			Debug.LogWarning("[Billing] consume failed : " + _Result.getMessage());
		}
	}

	private void Fail(string _Message)
	{
		Debug.LogWarning(string.Format("[Billing] {0} failed : {1}", m_PurchaseTid, _Message));

		m_bPurchasing = false;
		m_PurchaseTid = string.Empty;
		UIBusyMark.Instance.HideBilling();

		UIModalControl.Instance.MessageOK("Notice", _Message);
	}
}
