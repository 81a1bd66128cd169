// 우편함 탭
public enum UIMailType
{
	Mail = 0,		// 하트 메일
	Gift,			// 선물
	MailBox,		// 운영자(GM) 메일
}
