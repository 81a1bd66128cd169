// 튜토리얼 : 배달 던지기 준비
public delegate void Callback_Tutorial_PrepareThrowDelivery();
