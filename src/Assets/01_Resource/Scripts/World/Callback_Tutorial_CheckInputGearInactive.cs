// 튜토리얼 : 기어 입력 해제 확인
public delegate void Callback_Tutorial_CheckInputGearInactive();
