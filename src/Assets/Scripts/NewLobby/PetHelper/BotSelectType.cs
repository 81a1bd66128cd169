// 봇 슬롯 선택 해제 (C2P_RequestSelect, Packet_C2P.SelectType 의 값)
public enum BotSelectType
{
	Off_Main1 = 2,
	Off_Main2 = 3,
}
