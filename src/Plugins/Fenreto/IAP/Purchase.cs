using LitJson;
using System;
using System.Text;

namespace DraveLio.IAP
{
    public class Purchase : IPurchase
    {
        public static String KEY_TID = "tId";
        public static String KEY_TRANACTIONID = "transactionId";
        public static String KEY_STORE_TYPE = "storeType";
        public static String KEY_APPID = "applicationId";
        public static String KEY_ITEMID = "itemId";
        public static String KEY_PRODUCTID = "productId";
        public static String KEY_TRANACTIONID_ONMARKET = "marketTID";
        public static String KEY_CURRENCY_CODE_ONMARKET = "currencyCodeOnMarket";
        public static String KEY_AMOUNT_MICROS_ONMARKET = "amountMicrosOnMarket";
        public static String KEY_IP_ADDR = "ipaddr";
        public static String KEY_PURCHASEDATA = "purchaseData";
        public static String KEY_SIGNATURE = "signature";
        public static String KEY_RECEIPT = "receiptData";
        public static String KEY_PROMO_FLAG = "promoFlag";

        private long transactionId = 0;
        private string storeType = string.Empty;
        private string applicationId = string.Empty;
        private string productId = string.Empty;
        private string transactionIdOnMarket = string.Empty;
        private string currencyCodeOnMarket = string.Empty;
        private string amountMicrosOnMarket = string.Empty;
        private string ipaddr = string.Empty;
        private string purchaseData = string.Empty;
        private string receipt = string.Empty;
        private string signature = string.Empty;
        private string promoFlag = "N";
		
		public Purchase() {

        }

        public Purchase(string storeType, string applicationId, long transactionId, string productId
            , string transactionIdOnMarket, string purchaseData, string receipt, string signature
            , string currencyCodeOnMarket, string amountMicrosOnMarket, string ipaddr, string promoFlag)
        {
			this.transactionId = transactionId;
			this.storeType = storeType;
			this.applicationId = applicationId;
			this.productId = productId;
            this.transactionIdOnMarket = transactionIdOnMarket;
            this.currencyCodeOnMarket = currencyCodeOnMarket;
            this.amountMicrosOnMarket = amountMicrosOnMarket;
            this.ipaddr = ipaddr;
            this.signature = signature;
            this.receipt = receipt;
            this.purchaseData = purchaseData;
            this.promoFlag = promoFlag;
        }
		
		public Purchase(string json)
		{
			if(json == null){
				return;
			}
			
			try{
                this.transactionId = Convert.ToInt64(JSONParser.getValue(KEY_TRANACTIONID, json));
                this.storeType = JSONParser.getValue(KEY_STORE_TYPE, json);
                this.applicationId = JSONParser.getValue(KEY_APPID, json);
                this.productId = JSONParser.getValue(KEY_PRODUCTID, json);

                if (this.productId == null || this.productId.Length <= 0)
                {
                    this.productId = JSONParser.getValue(KEY_ITEMID, json);
                }

                this.transactionIdOnMarket = JSONParser.getValue(KEY_TRANACTIONID_ONMARKET, json);
                this.currencyCodeOnMarket = JSONParser.getValue(KEY_CURRENCY_CODE_ONMARKET, json);
                this.amountMicrosOnMarket = JSONParser.getValue(KEY_AMOUNT_MICROS_ONMARKET, json);
                this.ipaddr = JSONParser.getValue(KEY_IP_ADDR, json);

                if (this.ipaddr == null || this.ipaddr.Length <= 0)
                {
                    this.ipaddr = "0.0.0.0";
                }

                this.promoFlag = JSONParser.getValue(KEY_PROMO_FLAG, json);

                if (this.promoFlag == null || this.promoFlag.Length <= 0)
                {
                    this.promoFlag = "N";
                }

                this.purchaseData = JSONParser.getValue(KEY_PURCHASEDATA, json);
                this.signature = JSONParser.getValue(KEY_SIGNATURE, json);
                this.receipt = JSONParser.getValue(KEY_RECEIPT, json);
			}
			catch(Exception e)
			{
                Console.WriteLine(e.ToString());
			}
		}
    

        public long getTransactionId()              { return transactionId;      }

        public void setTransactionId(long transactionId)    {   this.transactionId = transactionId;      }

        public string getStoreType()             { return storeType;       }

        public string getApplicationId()         { return applicationId;   }

        [Obsolete("This method has been deprecated. Please use getProductId", false)]
        public string getItemId()                  { return productId;         }

        public string getProductId()               { return productId;         }

        public string getTransactionIdOnMarket() { return transactionIdOnMarket; }

        public string getCurrencyCodeOnMarket()  { return currencyCodeOnMarket;  }



        public string getAmountMicrosOnMarket() { return amountMicrosOnMarket; }

        public string getIpaddr()              { return ipaddr;              }

        public string getPurchaseData()        { return purchaseData;        }

        public string getSignature()           { return signature;           }

        public string getReceipt()             { return receipt;             }

        public string getPromoFlag()           { return promoFlag;           }

        public string toJSONString()
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                JsonWriter jsonWriter = new JsonWriter(sb);
                jsonWriter.WriteObjectStart();

                jsonWriter.WritePropertyName(KEY_TRANACTIONID);
                jsonWriter.Write(Convert.ToString(transactionId));

                jsonWriter.WritePropertyName(KEY_TID);
                jsonWriter.Write(Convert.ToString(transactionId));

                jsonWriter.WritePropertyName(KEY_STORE_TYPE);
                jsonWriter.Write(storeType);

                jsonWriter.WritePropertyName(KEY_APPID);
                jsonWriter.Write(applicationId);

                jsonWriter.WritePropertyName(KEY_ITEMID);
                jsonWriter.Write(productId);

                jsonWriter.WritePropertyName(KEY_PRODUCTID);
                jsonWriter.Write(productId);

                jsonWriter.WritePropertyName(KEY_TRANACTIONID_ONMARKET);
                jsonWriter.Write(transactionIdOnMarket);

                jsonWriter.WritePropertyName(KEY_CURRENCY_CODE_ONMARKET);
                jsonWriter.Write(currencyCodeOnMarket);

                jsonWriter.WritePropertyName(KEY_AMOUNT_MICROS_ONMARKET);
                jsonWriter.Write(amountMicrosOnMarket);

                jsonWriter.WritePropertyName(KEY_IP_ADDR);
                jsonWriter.Write(ipaddr);

                jsonWriter.WritePropertyName(KEY_PURCHASEDATA);
                jsonWriter.Write(purchaseData);

                jsonWriter.WritePropertyName(KEY_SIGNATURE);
                jsonWriter.Write(signature);

                jsonWriter.WritePropertyName(KEY_RECEIPT);
                jsonWriter.Write(receipt);

                jsonWriter.WritePropertyName(KEY_PROMO_FLAG);
                jsonWriter.Write(promoFlag);

                jsonWriter.WriteObjectEnd();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return sb.ToString();
        }

        public void toJSONWriter(ref JsonWriter writer)
        {
            try
            {
                writer.WriteObjectStart();
                writer.WritePropertyName(KEY_TRANACTIONID);
                writer.Write(Convert.ToString(transactionId));

                writer.WritePropertyName(KEY_TID);
                writer.Write(Convert.ToString(transactionId));

                writer.WritePropertyName(KEY_STORE_TYPE);
                writer.Write(storeType);

                writer.WritePropertyName(KEY_APPID);
                writer.Write(applicationId);

                writer.WritePropertyName(KEY_ITEMID);
                writer.Write(productId);

                writer.WritePropertyName(KEY_PRODUCTID);
                writer.Write(productId);

                writer.WritePropertyName(KEY_TRANACTIONID_ONMARKET);
                writer.Write(transactionIdOnMarket);

                writer.WritePropertyName(KEY_CURRENCY_CODE_ONMARKET);
                writer.Write(currencyCodeOnMarket);

                writer.WritePropertyName(KEY_AMOUNT_MICROS_ONMARKET);
                writer.Write(amountMicrosOnMarket);

                writer.WritePropertyName(KEY_IP_ADDR);
                writer.Write(ipaddr);

                writer.WritePropertyName(KEY_PURCHASEDATA);
                writer.Write(purchaseData);

                writer.WritePropertyName(KEY_SIGNATURE);
                writer.Write(signature);

                writer.WritePropertyName(KEY_RECEIPT);
                writer.Write(receipt);

                writer.WritePropertyName(KEY_PROMO_FLAG);
                writer.Write(promoFlag);

                writer.WriteObjectEnd();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

    }
}
