namespace DraveLio.IAP
{
    public class ResultCode
    {
        public const int OK = 0;                    // 성공
        public const int PURCHASE_CANCELED = 1;     // 결제되지 않음 (사용자 취소 / 결제 실패)
        public const int EXCEPTION_OCCURE = -1;     // 처리 중 예외
    }
}
