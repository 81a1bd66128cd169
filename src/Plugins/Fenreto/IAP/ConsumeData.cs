using System.Collections.Generic;

namespace DraveLio.IAP
{
    // 소비(지급 완료) 처리할 구매 목록
    public class ConsumeData
    {
        private List<Purchase> purchases = new List<Purchase>();

        public ConsumeData(List<Purchase> purchases)
        {
            if (purchases != null)
            {
                this.purchases.AddRange(purchases);
            }
        }

        public List<Purchase> getConsumeData()
        {
            return purchases;
        }
    }
}
