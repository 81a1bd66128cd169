// 튜토리얼 : 배달 완료
public delegate void Callback_Tutorial_DeliveryDone();
