// 구매 요청 종류 (C2P_RequestBuy, Packet_C2P.BuyType 의 값)
public enum BuyType
{
	BT_Gold = 0,
	BT_Character = 2,
	BT_Pet = 3,
	BT_Item = 4,
	BT_Stage = 5,
	BT_Petcard = 6,
}
