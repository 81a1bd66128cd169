// 튜토리얼 : 기어 지속 시간 종료 확인
public delegate void Callback_Tutorial_CheckReleasHoldTime();
