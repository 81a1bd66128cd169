// 서버 응답 패킷의 네임스페이스 : UIPlay_Mission_Info_Helper, UIPlay_ItemGauge_Jetpack_Helper 가 using 하지만 쓰는 형식은 없다
namespace Garrarel.Protocols.Responses
{
}
