/*
 * Contracts for in-app purchasing. IIAP starts a store and runs its operations, and each operation
 * takes an OnCallback listener. That listener later receives a CallbackType tag plus the raw
 * string response. IPurchase, IResult and ISku give read access to purchases, outcomes and catalog
 * entries, and purchases and results can turn themselves back into JSON strings through
 * toJSONString. The public delegates are the typed form handed to game code, pairing an IAPResult
 * with any payload.
 */
using System.Collections.Generic;

using LitJson;

namespace DraveLio.IAP{
	/// <summary>
	/// Every method here returns void, and all but setSkuZone and startupSkuService report back
	/// only through the listener passed in, never through a return value.
	/// </summary>
	internal interface IIAP 
	{
		void setSkuZone(string zone);
		void startupSkuService (StoreType storeType, string gameCode);
		/// <summary>
		/// The store can be given either as the StoreType enum or as a string; both overloads take
		/// the same debuggable flag and listener.
		/// </summary>
		void createIAP(StoreType storeType, bool debuggable, OnCallback listener);
		void createIAP(string storeType, bool debuggable, OnCallback listener);
		void initialize(string applicationId, OnCallback listener);
		void getRemainTransactions(OnCallback listener);
		void consumeItems(string purchases, OnCallback listener);
		/// <summary>
		/// The caller supplies the transaction id here, while IPurchase carries its own transaction
		/// id plus a separate market-side one as a string.
		/// </summary>
		void purchase(string itemInfo, long transactionId, OnCallback listener);
		void skuList(string skuInfo, OnCallback listener);
	}

	internal interface IPurchase
	{
		long getTransactionId ();
		void setTransactionId (long transactionId);
		string getItemId();
		string getProductId();
		string getTransactionIdOnMarket();
		string getCurrencyCodeOnMarket();
		string getAmountMicrosOnMarket();
		string getIpaddr();
		string getPurchaseData();
		string getSignature();
		string getReceipt();
		string getPromoFlag();
		string toJSONString();
	}

	internal interface IResult
	{
		int getResponse();
		string getMessage();
		bool isSuccess();
		string toJSONString();
	}

	internal interface ISku
	{
		string getProductId();
		string getItemId();
		string getMarketId();
		string getAmount();
		string getCurrencyCd();
		string getCurrencySymbol();
		string getDispAmount();
		string getDispName();
		string getDispNote();
		string getDsntRate();
		string getImgUrl();
		List<IAPSku.Reward> getRewards();
		void setProductId(string productId);
		void setItemId (string itemId);
		void setMarketId (string marketId);
		void setAmount (string amount);
		void setCurrencyCd (string currencyCd);
		void setCurrencySymbol (string currencySymbol);
		void setDispAmount (string dispAmount);
		void setDispName (string dispName);
		void setDispNote (string dispNote);
		void setDsntRate (string dsntRate);
		void setImgUrl (string getImgUrl);
		void setRewards (List<IAPSku.Reward> rewards);
	}

	/// <summary>
	/// Holds one tag per listener-taking operation name in IIAP, so a single OnCallback can tell
	/// which call a response belongs to, e.g. PURCHASE for purchase.
	/// </summary>
	internal enum CallbackType
	{
		CREATE,
		INITIALIZE,
		GETREMAIN,
		CONSUME,
		PURCHASE,
		SKULIST
	}

	internal interface OnCallback
	{
		void onResponse (CallbackType type, string response);
	};

	public delegate void OnCreateIAPDelegate(IAPResult result);
	public delegate void OnInitializeDelegate(IAPResult result);
	public delegate void OnGetRemainTransactionsDeleate(IAPResult result, List<Purchase> purchases);
	public delegate void OnConsumeItemsDelegate(IAPResult result);
	public delegate void OnPurchaseDelegate(IAPResult result, Purchase purchase);
	public delegate void OnSkuDelegate(IAPResult result, List<IAPSku> skuList);

	/// <summary>
	/// Values are fixed explicitly, so adding or reordering members leaves existing numbers
	/// unchanged.
	/// </summary>
	public enum StoreType
	{
		Dummy = 		0, 	//	개발용 더미 마켓. 잘 되는지 확인.
		GooglePlay =	1,
		NMPay =			2,
		TStore =		3,
		Olleh =			4,
		Uplus =			5,
		NStore =		6,
		Cayenne =		7,
		TDP =			8,
		FET =			9,
		MOLWallet = 	10,
		MarbleStore = 	11,
		OneTwoCall =	12,
		TrueMoney =		13,
		KakaoMarket =	14,
	}
}
