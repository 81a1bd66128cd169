using LitJson;
using System;
using System.Collections.Generic;

namespace DraveLio.IAP
{
#pragma warning disable 0618
    public class IAPSku : ISku
    {

        public static String PARAM_PRODUCT_ID = "PRODUCT_NO";
        public static String PARAM_MARKET_ID = "STORE_PRODUCT_NO";
        public static String PARAM_AMOUNT = "AMOUNT";
        public static String PARAM_CURRENCY_CD = "CURRENCY_CD";
        public static String PARAM_CURRENCY_SMB = "CURRENCY_SYMBOL";
        public static String PARAM_DISP_AMOUNT = "DISP_AMOUNT";
        public static String PARAM_DISP_NAME = "PRODUCT_NAME";
        public static String PARAM_DISP_NOTE = "PRODUCT_NOTE";
        public static String PARAM_IMG_URL = "IMG_URL";
        public static String PARAM_DSNT_RATE = "DISCOUNT_RATE";

        public static String PARAM_REWARD_ITEM = "REWARD_ITEM";
        public static String PARAM_REWARD_ITEM_ID = "ITEMID";
        public static String PARAM_REWARD_ITEM_NAME = "ITEMNAME";

        public static String PARAM_GAME_CD = "gameCode";
        public static String PARAM_USER_KEY = "userKey";
        public static String PARAM_STORE_CD = "storeCd";
        public static String PARAM_KIND_TYPE = "kindType";
        public static String PARAM_NATION_CD = "nationCd";
        public static String PARAM_LANG_CD = "languageCd";
        public static String PARAM_EXPIRE_HOUR = "expireHour";
        public static String PARAM_SKU_SOURCE = "source";
        public static String PARAM_USE_VERSION = "useVer";
        public static String PARAM_GROUP_CD = "groupCode";

        public static String KIND_TYPE_DEFAULT = "D";
        public static String KIND_TYPE_PRIVATE = "S";
        public static String SKU_SOURCE_FENRETO = "fenreto";
        public static String SKU_SOURCE_STORE = "store";

        public class Reward
        {
            private string itemId = string.Empty;
            private string itemName = string.Empty;

            public Reward(string itemId, string itemName)
            {
                this.itemId = itemId;
                this.itemName = itemName;
            }

            public string getItemId()
            {
                return itemId;
            }
            public string getItemName()
            {
                return itemName;
            }
        }
        

        private string itemId = string.Empty;
        private string marketId = string.Empty;
        private string amount = string.Empty;
        private string currencyCd = string.Empty;
        private string currencySymbol = string.Empty;
        private string dispAmount = string.Empty;
        private string dispName = string.Empty;
        private string dispNote = string.Empty;
        private string dsntRate = string.Empty;
        private string imgUrl = string.Empty;

        private List<Reward> rewards = new List<Reward>();
		
		public IAPSku() {

        }
		
		public IAPSku(string itemId, string marketId, string amount, string currencyCd, string currencySymbol,
            string dispAmount, string dispName, string dispNote, string dsntRate, string imgUrl, List<Reward> rewards)
		{
			this.itemId = itemId;
			this.marketId = marketId;
			this.amount = amount;
			this.currencyCd = currencyCd;
			this.currencySymbol = currencySymbol;
			this.dispAmount = dispAmount;
			this.dispName = dispName;
			this.dispNote = dispNote;
			this.dsntRate = dsntRate;
			this.imgUrl = imgUrl;
            this.rewards = rewards;
		}
		
		[Obsolete("This method has been deprecated.")]
		public string getProductId()
		{
			return itemId;
		}

        public string getItemId()
        {
            return itemId;
        }

        public string getMarketId()
        {
            return marketId;
        }

        public string getAmount()
        {
            return amount;
        }

        public string getCurrencyCd()
        {
            return currencyCd;
        }

        public string getCurrencySymbol()
        {
            return currencySymbol;
        }

        public string getDispAmount()
        {
            return dispAmount;
        }

        public string getDispName()
        {
            return dispName;
        }

        public string getDispNote()
        {
            return dispNote;
        }

        public string getDsntRate()
        {
            return dsntRate;
        }

        public string getImgUrl()
        {
            return imgUrl;
        }

        public List<Reward> getRewards()
        {
            return rewards;
        }

		[Obsolete("This method has been deprecated. Please use setItemId", false)]
		public void setProductId(string productId)
		{
			this.itemId = productId;
		}

		public void setItemId(string itemId)
		{
			this.itemId = itemId;
		}

        public void setMarketId(string marketId)
        {
            this.marketId = marketId;
        }

        public void setAmount(string amount)
        {
            this.amount = amount;
        }

        public void setCurrencyCd(string currencyCd)
        {
            this.currencyCd = currencyCd;
        }

        public void setCurrencySymbol(string currencySymbol)
        {
            this.currencySymbol = currencySymbol;
        }

        public void setDispAmount(string dispAmount)
        {
            this.dispAmount = dispAmount;
        }

        public void setDispName(string dispName)
        {
            this.dispName = dispName;
        }

        public void setDispNote(string dispNote)
        {
            this.dispNote = dispNote;
        }

        public void setDsntRate(string dsntRate)
        {
            this.dsntRate = dsntRate;
        }

        public void setImgUrl(string imgUrl)
        {
            this.imgUrl = imgUrl;
        }

        public void setRewards(List<Reward> rewards)
        {
            this.rewards = rewards;
        }
    }
}
#pragma warning restore 0618
