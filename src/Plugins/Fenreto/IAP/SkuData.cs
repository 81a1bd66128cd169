using LitJson;
using System;
using System.Text;

namespace DraveLio.IAP
{
    // 상품 목록(sku) 요청 정보
    public class SkuData
    {
        private string gameCode = string.Empty;
        private string userKey = string.Empty;
        private string storeCd = string.Empty;
        private string nationCd = string.Empty;
        private string languageCd = string.Empty;
        private string kindType = IAPSku.KIND_TYPE_DEFAULT;
        private string source = IAPSku.SKU_SOURCE_FENRETO;

        public SkuData(string gameCode, string userKey, string storeCd, string nationCd, string languageCd)
        {
            this.gameCode = gameCode;
            this.userKey = userKey;
            this.storeCd = storeCd;
            this.nationCd = nationCd;
            this.languageCd = languageCd;
        }

        public string toJSONString()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                JsonWriter jsonWriter = new JsonWriter(sb);
                jsonWriter.WriteObjectStart();

                jsonWriter.WritePropertyName(IAPSku.PARAM_GAME_CD);
                jsonWriter.Write(gameCode);

                jsonWriter.WritePropertyName(IAPSku.PARAM_USER_KEY);
                jsonWriter.Write(userKey);

                jsonWriter.WritePropertyName(IAPSku.PARAM_STORE_CD);
                jsonWriter.Write(storeCd);

                jsonWriter.WritePropertyName(IAPSku.PARAM_NATION_CD);
                jsonWriter.Write(nationCd);

                jsonWriter.WritePropertyName(IAPSku.PARAM_LANG_CD);
                jsonWriter.Write(languageCd);

                jsonWriter.WritePropertyName(IAPSku.PARAM_KIND_TYPE);
                jsonWriter.Write(kindType);

                jsonWriter.WritePropertyName(IAPSku.PARAM_SKU_SOURCE);
                jsonWriter.Write(source);

                jsonWriter.WriteObjectEnd();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return sb.ToString();
        }
    }
}
