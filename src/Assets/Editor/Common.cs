// 공용 네임스페이스 : UINewLobby_Package_TwoSlot_Helper / UINewLobby_Present_Helper 가 using 하지만 그 안의 것은 쓰지 않는다
namespace Common
{
}
