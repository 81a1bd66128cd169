// 필드에 나오는 오브젝트(아이템)의 pid
public class ObjectTable
{
	public enum Type
	{
		eFieldCoin2 = 0,
		eCoin3 = 1,
		eShiningGem = 3,
		eCount = 4,
		eCoin1 = 6,
		eCoin2 = 7,
		eFieldCoin = 8,

		eSPEED_ITEM = 1000,
		eSCORE_ITEM = 1001,
		eSHIELD_ITEM = 1002,
		eMAGNET_ITEM = 1003,
		eLIFE_ITEM = 1004,
		eFieldHelper_D = 1005,
		eSCORE_X_ITEM = 1006,
		eENERGE = 1007,
		eFieldHelper_E = 1008,
		eFieldHelper_F = 1009,
	}
}
