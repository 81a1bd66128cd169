using System;

namespace DraveLio.IAP
{
    // 결제 요청(PurchaseData) JSON 의 키
    public class ItemKeys
    {
        public static String APP_ID = "applicationId";
        public static String APP_KEY = "applicationKey";
        public static String PRODUCT_ID = "productId";
        public static String ACCOUNT_SEQ = "accountSeq";
        public static String USER_ID = "userId";
        public static String AMOUNT = "amount";
        public static String ACCESS_TOKEN = "accessToken";
        public static String PLATFORM_CD = "platformCd";
        public static String PLATFORM_ID = "platformId";
        public static String COUNTRY_CD = "countryCd";
        public static String URL_INFO = "urlInfo";
    }
}
