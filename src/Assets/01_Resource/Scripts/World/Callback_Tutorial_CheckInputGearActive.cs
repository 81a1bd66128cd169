// 튜토리얼 : 기어 입력 시작 확인
public delegate void Callback_Tutorial_CheckInputGearActive();
