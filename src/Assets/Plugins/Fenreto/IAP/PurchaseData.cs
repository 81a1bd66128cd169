using LitJson;
using System;
using System.Text;

namespace DraveLio.IAP
{
    public class PurchaseData
    {
        private long transactionId = 0;
        private int amount = 0;

        private string applicationId = string.Empty;
        private string applicationKey = string.Empty;
        private string productId = string.Empty;

        private string accessToken = string.Empty;
        private string platformId = string.Empty;
        private string platformCode = string.Empty;
        private string accountSeq = string.Empty;
        private string countryCode = "KR";
        private string urlInfo = string.Empty;

        private int result = -1;
		
		public PurchaseData(string platformId, string platformCode, string serverResponse)
		{
            string mappingPlatformCode = string.Empty;

            if (platformCode.ToLower().Equals("kakao"))
            {
                mappingPlatformCode = "KK";
            }
            else if (platformCode.ToLower().Equals("fenreto"))
            {
                mappingPlatformCode = "NM";
            }
            else if (platformCode.ToLower().Equals("facebook"))
            {
                mappingPlatformCode = "FB";
            }
            else if (platformCode.ToLower().Equals("band"))
            {
                mappingPlatformCode = "BA";
            }
            else if (platformCode.ToLower().Equals("afreeca"))
            {
                mappingPlatformCode = "AF";
            }
            else
            {
                mappingPlatformCode = platformCode;
            }

            this.platformId = platformId;
            this.accountSeq = platformId;
            this.platformCode = mappingPlatformCode;

            parseResponse(serverResponse);
        }

        public int getResult()
        {
            return result;
        }

        public string getApplicationId()
        {
            return applicationId;
        }

        public long getTransactionId()
        {
            return transactionId;
        }

        public void setApplicationId(string applicationId)
        {
            this.applicationId = applicationId;
        }

        public void setAccountSeq(string accountSeq)
        {
            this.accountSeq = accountSeq;
        }

        public void setCountryCode(string countryCode)
        {
            this.countryCode = countryCode;
        }

        public void setAccessToken(string accessToken)
        {
            this.accessToken = accessToken;
        }
		
		public string toJSONString()
		{
			if(this.result != 0)
			{
				return null;
			}
		
			StringBuilder sb = new StringBuilder ();
			try
			{
				JsonWriter jsonWriter = new JsonWriter (sb);
				jsonWriter.WriteObjectStart ();
				
				jsonWriter.WritePropertyName (ItemKeys.APP_ID);
				jsonWriter.Write (applicationId);
				
				jsonWriter.WritePropertyName (ItemKeys.PRODUCT_ID);
				jsonWriter.Write (productId);
				
				jsonWriter.WritePropertyName (ItemKeys.ACCOUNT_SEQ);
				jsonWriter.Write (accountSeq);
				
				jsonWriter.WritePropertyName (ItemKeys.USER_ID);
				jsonWriter.Write (platformId);
				
				jsonWriter.WritePropertyName (ItemKeys.AMOUNT);
				jsonWriter.Write (amount);
				
				jsonWriter.WritePropertyName (ItemKeys.APP_KEY);
				jsonWriter.Write (applicationKey);
				
				jsonWriter.WritePropertyName (ItemKeys.ACCESS_TOKEN);
				jsonWriter.Write (accessToken);
				
				jsonWriter.WritePropertyName (ItemKeys.PLATFORM_CD);
				jsonWriter.Write (platformCode);
				
				jsonWriter.WritePropertyName (ItemKeys.PLATFORM_ID);
				jsonWriter.Write (platformId);
				
				jsonWriter.WritePropertyName (ItemKeys.COUNTRY_CD);
				jsonWriter.Write (countryCode);

                jsonWriter.WritePropertyName(ItemKeys.URL_INFO);
                jsonWriter.Write(urlInfo);

				jsonWriter.WriteObjectEnd ();
				
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
			}
			
			return sb.ToString ();
		}
		
		private void parseResponse(string serverResponse)
		{
			if (serverResponse == null || serverResponse.Length == 0)
            {
                result = -1;
			}

            else
            {
                try
                {
                    result = Convert.ToInt32(JSONParser.getValue("resCode", serverResponse));

                    if (result == 0)
                    {
                        transactionId = Convert.ToInt64(JSONParser.getValue("transactionId", serverResponse));
                        applicationId = JSONParser.getValue("applicationId", serverResponse);
                        productId = JSONParser.getValue("productId", serverResponse);
                        amount = Convert.ToInt32(JSONParser.getValue("amount", serverResponse));

                        if (JSONParser.hasKey("applicationKey", serverResponse))
                        {
                            applicationKey = JSONParser.getValue("applicationKey", serverResponse);
                        }

                        if (JSONParser.hasKey("Etc01", serverResponse))
                        {
                            if (JSONParser.hasKey("strMac", serverResponse))
                            {
                                accessToken = JSONParser.getValue("strMac", serverResponse);
                            }

                            else if (JSONParser.hasKey("token", serverResponse))
                            {
                                accessToken = JSONParser.getValue("token", serverResponse);
                            }

                            amount = Convert.ToInt32(JSONParser.getValue("amount", serverResponse));
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    result = -999;
                }
            }
		}
    }
}
