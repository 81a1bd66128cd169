// Stand-in for the store side of the DraveLio IAP library (its Android bridge to the phone's store), which this
// machine does not have. The store is there (create, remaining transactions, consume and sku list answer OK, with
// nothing remaining and no products), but nobody pays: every purchase answers PURCHASE_CANCELED, unless a test has
// called PayNextPurchase, which makes the next single purchase answer paid with the receipt the test gave.
using System.Text.Json.Nodes;

namespace DraveLio.IAP
{
    public class AndroidRaven : IIAP
    {
        private static AndroidRaven m_Instance = null;

        private bool m_PayNext = false;
        private string m_NextReceipt = string.Empty;
        private string m_NextSignature = string.Empty;
        private string m_StoreType = string.Empty;
        private long m_MarketTransaction = 0;

        public static AndroidRaven Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new AndroidRaven();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// A test's own call: the next purchase (only that one) is paid, with this receipt and signature.
        /// </summary>
        public void PayNextPurchase(string receipt, string signature)
        {
            m_PayNext = true;
            m_NextReceipt = receipt;
            m_NextSignature = signature;
        }

        void IIAP.setSkuZone(string zone)
        {
        }

        void IIAP.startupSkuService(StoreType storeType, string gameCode)
        {
        }

        void IIAP.createIAP(StoreType storeType, bool debuggable, OnCallback listener)
        {
            m_StoreType = storeType.ToString();
            listener.onResponse(CallbackType.CREATE, Result(ResultCode.OK, "Success").ToJsonString());
        }

        void IIAP.createIAP(string storeType, bool debuggable, OnCallback listener)
        {
            m_StoreType = storeType;
            listener.onResponse(CallbackType.CREATE, Result(ResultCode.OK, "Success").ToJsonString());
        }

        void IIAP.initialize(string applicationId, OnCallback listener)
        {
            listener.onResponse(CallbackType.INITIALIZE, Result(ResultCode.OK, "Success").ToJsonString());
        }

        void IIAP.getRemainTransactions(OnCallback listener)
        {
            JsonObject response = Result(ResultCode.OK, "Success");
            response["purchases"] = new JsonArray();
            listener.onResponse(CallbackType.GETREMAIN, response.ToJsonString());
        }

        void IIAP.consumeItems(string purchases, OnCallback listener)
        {
            listener.onResponse(CallbackType.CONSUME, Result(ResultCode.OK, "Success").ToJsonString());
        }

        void IIAP.purchase(string itemInfo, long transactionId, OnCallback listener)
        {
            if (!m_PayNext || itemInfo == null)
            {
                listener.onResponse(CallbackType.PURCHASE, Result(ResultCode.PURCHASE_CANCELED, "Purchase canceled").ToJsonString());
                return;
            }

            m_PayNext = false;
            ++m_MarketTransaction;

            Purchase purchase = new Purchase(m_StoreType, JSONParser.getValue(ItemKeys.APP_ID, itemInfo), transactionId,
                JSONParser.getValue(ItemKeys.PRODUCT_ID, itemInfo), "market." + m_MarketTransaction, itemInfo,
                m_NextReceipt, m_NextSignature, string.Empty, string.Empty, "127.0.0.1", "N");

            JsonObject response = Result(ResultCode.OK, "Success");
            response["purchase"] = JsonNode.Parse(purchase.toJSONString());
            listener.onResponse(CallbackType.PURCHASE, response.ToJsonString());
        }

        void IIAP.skuList(string skuInfo, OnCallback listener)
        {
            JsonObject response = Result(ResultCode.OK, "Success");
            response["skulist"] = new JsonArray();
            listener.onResponse(CallbackType.SKULIST, response.ToJsonString());
        }

        private static JsonObject Result(int code, string msg)
        {
            JsonObject result = new JsonObject();
            result[IAPResult.KEY_CODE] = code;
            result[IAPResult.KEY_MSG] = msg;
            return result;
        }
    }
}
