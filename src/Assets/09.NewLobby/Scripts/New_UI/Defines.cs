// 서버 요청에 쓰는 값 (Packet_C2P 의 SelectType, BuyType)
public class Defines
{
	public enum eEquipType
	{
		eJetpack = 1,
	}

	public enum ePurchaseType
	{
		eEquip = 3,
	}
}
