using LitJson;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

namespace DraveLio.IAP
{
    public sealed class IAP
    {
        private IIAP iap;

        private static IAP _instance;
        private static Response response = new Response();

        private static string mStoreType = string.Empty;
        private static string mApplicationId = string.Empty;

        private static OnCreateIAPDelegate createIAPListener = null;
        private static OnInitializeDelegate initializeListener = null;
        private static OnPurchaseDelegate purchaseListener = null;
        private static OnGetRemainTransactionsDeleate getRemainTransactionListener = null;
        private static OnConsumeItemsDelegate consumeListener = null;
        private static OnSkuDelegate skuListener = null;

        private class Response : OnCallback
        {
            public void onResponse(CallbackType type, string response) {
				switch (type)
				{
				case CallbackType.CREATE:
                    IAP.responseCreate(response);
					break;
				case CallbackType.INITIALIZE:
					IAP.responseInitialize(response);
					break;
				case CallbackType.GETREMAIN:
					IAP.responseGetRemainTransactions(response);
					break;
				case CallbackType.CONSUME:
					IAP.responseConsume(response);
					break;
				case CallbackType.PURCHASE:
					IAP.responsePurchase(response);
					break;
				case CallbackType.SKULIST:
					IAP.responseSkuList(response);
					break;
				default:
					break;
				}
            }
        }

        internal static string getStoreType()
        {
            return mStoreType;
        }

        internal static string getApplicationId()
        {
            return mApplicationId;
        }

        public static string getVersion()
        {
            return VERSION;
        }

        private static string VERSION = "4.0.1";
        private static object lockInstance = new object();

        private static void checkIAP()
        {
            if (instance.iap == null)
            {
                instance.iap = AndroidRaven.Instance;
                Console.WriteLine("DraveLio.IAP.Unity_v" + VERSION);
            }
        }

        public static void setSkuZone(string zone)
        {
            checkIAP();
            instance.iap.setSkuZone(zone);
        }

        [Obsolete("This method has been deprecated")]
        public static void startupSkuService(StoreType type, string gameCode)
        {
            checkIAP();
            instance.iap.startupSkuService(type, gameCode);
        }

        [Obsolete("This method has been deprecated.")]
        public static void initialize(string applicationId, OnInitializeDelegate listener)
        {
            mApplicationId = applicationId;
            initializeListener = listener;
            instance.iap.initialize(applicationId, response);
        }

        [Obsolete("This method has been deprecated.")]
        public static void consumeItems(List<Purchase> purchases, OnConsumeItemsDelegate listener)
        {
            consumeListener = listener;
            if (purchases == null || purchases.Count <= 0)
            {
                IAPResult result = new IAPResult(ResultCode.OK, "Success");
                if(listener != null){
                    listener(result);
                }
                return;
            }

            try
            {
                StringBuilder sb = new StringBuilder();
                JsonWriter jsonWriter = new JsonWriter(sb);
                jsonWriter.WriteArrayStart();
                for (int i = 0; i < purchases.Count; i++)
                {
                    Purchase purchase = purchases[i];
                    purchase.toJSONWriter(ref jsonWriter);
                }
                jsonWriter.WriteArrayEnd();
                
                instance.iap.consumeItems(sb.ToString(), response);
            }
            catch (Exception e)
            {
                IAPResult result = new IAPResult(ResultCode.EXCEPTION_OCCURE, "Exception error" + e.ToString());
                if (listener != null)
                {
                    listener(result);
                }
            }
        }

        [Obsolete("This method has been deprecated.")]
        public static void purchase(string productInfo, long transactionId, OnPurchaseDelegate listener)
        {
            purchaseListener = listener;
            instance.iap.purchase(productInfo, transactionId, response);
        }

        [Obsolete("This method has been deprecated.")]
        public static void skuList(string skuInfo, OnSkuDelegate listener)
        {
            checkIAP();
            skuListener = listener;
            instance.iap.skuList(skuInfo, response);
        }
        
        public static bool createIAP(StoreType type, bool debuggable, OnCreateIAPDelegate listener)
        {
            checkIAP();
            mStoreType = type.ToString();
            createIAPListener = listener;
            instance.iap.createIAP(type, debuggable, response);
            return true;
        }

        public static bool createIAP(string type, bool debuggable, OnCreateIAPDelegate listener)
        {
            checkIAP();
            mStoreType = type;
            createIAPListener = listener;
            instance.iap.createIAP(type, debuggable, response);
            return true;
        }

        public static void getRemainTransactions(OnGetRemainTransactionsDeleate listener)
        {
            getRemainTransactionListener = listener;
            instance.iap.getRemainTransactions(response);
        }

        public static void consumeItems(ConsumeData consumeData, OnConsumeItemsDelegate listener)
        {
            consumeListener = listener;

            List<Purchase> purchases = consumeData.getConsumeData();

            if (purchases == null || purchases.Count <= 0)
            {
                IAPResult result = new IAPResult(ResultCode.OK, "Success");
                if (listener != null)
                {
                    listener(result);
                }
                return;
            }

            try
            {
                StringBuilder sb = new StringBuilder();
                JsonWriter jsonWriter = new JsonWriter(sb);
                jsonWriter.WriteArrayStart();
                for (int i = 0; i < purchases.Count; i++)
                {
                    Purchase purchase = purchases[i];
                    purchase.toJSONWriter(ref jsonWriter);
                }
                jsonWriter.WriteArrayEnd();

                instance.iap.consumeItems(sb.ToString(), response);
            }
            catch (Exception e)
            {
                IAPResult result = new IAPResult(ResultCode.EXCEPTION_OCCURE, "Exception error" + e.ToString());
                if (listener != null)
                {
                    listener(result);
                }
            }
        }

        public static void purchase(PurchaseData purchaseData, OnPurchaseDelegate listener)
        {
            purchaseListener = listener;
            instance.iap.purchase(purchaseData.toJSONString(), purchaseData.getTransactionId(), response);
        }

        public static void skuList(SkuData skuData, OnSkuDelegate listener)
        {
            checkIAP();
            skuListener = listener;
            instance.iap.skuList(skuData.toJSONString(), response);
        }

        private static void responseCreate(string response)
        {
            IAPResult iapResult = new IAPResult(response);

            if (createIAPListener != null && createIAPListener is OnCreateIAPDelegate)
            {
                createIAPListener(iapResult);
            }
        }

        private static void responseInitialize(string response)
        {
            IAPResult iapResult = new IAPResult(response);

            if (initializeListener != null && initializeListener is OnInitializeDelegate)
            {
                initializeListener(iapResult);
            }
        }

        private static void responseGetRemainTransactions(string response)
        {
            IAPResult iapResult = new IAPResult(response);
            List<Purchase> remainTransactions = new List<Purchase>();
            if (iapResult.isSuccess())
            {
                try
                {
                    ArrayList purchases = JSONParser.getArray("purchases", response);

                    foreach (Hashtable h in purchases)
                    {
                        string transactionId = h[Purchase.KEY_TRANACTIONID].ToString();
                        string storeType = h[Purchase.KEY_STORE_TYPE].ToString();
                        string applicationId = h[Purchase.KEY_APPID].ToString();
                        string productId = h[Purchase.KEY_PRODUCTID].ToString();

                        if (productId == null || productId.Length <= 0)
                        {
                            productId = h[Purchase.KEY_ITEMID].ToString();
                        }
                        string transactionIdOnMarket = h[Purchase.KEY_TRANACTIONID_ONMARKET].ToString();
                        string currencyCodeOnMarket = h[Purchase.KEY_CURRENCY_CODE_ONMARKET].ToString();
                        string amountMicrosOnMarket = h[Purchase.KEY_AMOUNT_MICROS_ONMARKET].ToString();
                        string ipaddr = h[Purchase.KEY_IP_ADDR].ToString();

                        byte[] decodedBytes = Convert.FromBase64String(Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(h[Purchase.KEY_PURCHASEDATA].ToString())));
                        string base64DecodedData = Encoding.UTF8.GetString(decodedBytes);

                        string receipt = h[Purchase.KEY_RECEIPT].ToString();
                        string signature = h[Purchase.KEY_SIGNATURE].ToString();
                        string promoFlag = h[Purchase.KEY_PROMO_FLAG].ToString();

                        if (promoFlag == null || promoFlag.Length <= 0)
                        {
                            promoFlag = "N";
                        }

                        Purchase purchase = new Purchase(storeType, applicationId, long.Parse(transactionId), productId, transactionIdOnMarket, base64DecodedData
                            , receipt, signature, currencyCodeOnMarket, amountMicrosOnMarket, ipaddr, promoFlag);
                        remainTransactions.Add(purchase);

                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    IAPResult result = new IAPResult(ResultCode.EXCEPTION_OCCURE, "Exception occured");

                    if (getRemainTransactionListener != null && getRemainTransactionListener is OnGetRemainTransactionsDeleate)
                    {
                        getRemainTransactionListener(result, null);
                    }
                    return;
                }
            }

            if (getRemainTransactionListener != null && getRemainTransactionListener is OnGetRemainTransactionsDeleate)
            {
                getRemainTransactionListener(iapResult, remainTransactions);
            }
        }

        private static void responseConsume(string response)
        {
            IAPResult iapResult = new IAPResult(response);
            if (consumeListener != null && consumeListener is OnConsumeItemsDelegate)
            {
                consumeListener(iapResult);
            }
        }

        private static void responsePurchase(string response)
        {
            string purchaseData = null;
            Purchase purchase = null;

            IAPResult iapResult = new IAPResult(response);
            if (iapResult.isSuccess())
            {
                try
                {
                    purchaseData = JSONParser.getValue("purchase", response);
                    purchase = new Purchase(purchaseData);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    IAPResult result = new IAPResult(ResultCode.EXCEPTION_OCCURE, "Exception occured");

                    if (purchaseListener != null && purchaseListener is OnPurchaseDelegate)
                    {
                        purchaseListener(result, null);
                    }
                    return;
                }
            }

            if (purchaseListener != null && purchaseListener is OnPurchaseDelegate)
            {
                purchaseListener(iapResult, purchase);
            }
        }

        private static void responseSkuList(string response)
        {
            IAPResult iapResult = new IAPResult(response);
            List<IAPSku> skus = new List<IAPSku>();
            if (iapResult.isSuccess())
            {
                try
                {
                    ArrayList skusList = JSONParser.getArray("skulist", response);

                    foreach (Hashtable h in skusList)
                    {
                        string productId = h[IAPSku.PARAM_PRODUCT_ID].ToString();
                        string marketId = h[IAPSku.PARAM_MARKET_ID].ToString();
                        string amount = h[IAPSku.PARAM_AMOUNT].ToString();
                        string currencyCd = h[IAPSku.PARAM_CURRENCY_CD].ToString();
                        string currencySymbol = h[IAPSku.PARAM_CURRENCY_SMB].ToString();
                        string dispAmount = h[IAPSku.PARAM_DISP_AMOUNT].ToString();
                        string dispName = h[IAPSku.PARAM_DISP_NAME].ToString();
                        string dispNote = h[IAPSku.PARAM_DISP_NOTE].ToString();
                        string dsntRate = h[IAPSku.PARAM_DSNT_RATE].ToString();
                        string imgUrl = h[IAPSku.PARAM_IMG_URL].ToString();

                        ArrayList rewardsValue = (ArrayList)h[IAPSku.PARAM_REWARD_ITEM];
                        List<IAPSku.Reward> rewards = new List<IAPSku.Reward>();

                        foreach (Hashtable a in rewardsValue)
                        {
                            string itemId = a[IAPSku.PARAM_REWARD_ITEM_ID].ToString();
                            string itemName = a[IAPSku.PARAM_REWARD_ITEM_NAME].ToString();
                            IAPSku.Reward reward = new IAPSku.Reward(itemId, itemName);
                            rewards.Add(reward);
                        }

                        IAPSku skuList = new IAPSku(productId, marketId, amount, currencyCd, currencySymbol,
                            dispAmount, dispName, dispNote, dsntRate, imgUrl, rewards);
                        skus.Add(skuList);

                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    IAPResult result = new IAPResult(ResultCode.EXCEPTION_OCCURE, "Exception occured");
                    if (skuListener != null && skuListener is OnSkuDelegate)
                    {
                        skuListener(result, null);
                    }
                    return;
                }
            }

            if (skuListener != null && skuListener is OnSkuDelegate)
            {
                skuListener(iapResult, skus);
            }
        }

        internal static IAP instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (lockInstance)
                    {
                        if (_instance == null)
                        {
                            _instance = new IAP();
                        }
                    }
                }

                return _instance;
            }
        }

    }
}
