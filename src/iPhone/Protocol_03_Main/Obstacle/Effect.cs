namespace Enchant
{
	/// <summary>
	/// 강화 효과별 상태 비트 (SState)
	/// </summary>
	public static class Effect
	{
		// 아드레날린 (1004) : 적중해도 체력이 줄지 않는다
		public const int X1Life = 4;
	}
}
