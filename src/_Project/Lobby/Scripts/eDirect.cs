// 드래그 패널 밖에 있는 알림의 방향
public enum eDirect
{
	None = 0,
	Left,
	Right,
}
