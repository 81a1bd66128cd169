using UnityEngine;

/// <summary>
/// 랭킹 표시용 한 사람(친구, NPC, 나)의 정보
/// </summary>
public class _Ranker
{
	public string	UserKey		= string.Empty;		// 유저 키 (NPC는 비어 있음)
	public string	name		= string.Empty;		// 표시 이름
	public string	PhotoURL	= string.Empty;		// 프로필 사진 URL
	public string	charPhoto	= string.Empty;		// NPC / 게스트 캐릭터 아이콘
	public int		score		= 0;
	public int		rank		= 0;
	public bool		npc			= false;
	public bool		me			= false;
}
