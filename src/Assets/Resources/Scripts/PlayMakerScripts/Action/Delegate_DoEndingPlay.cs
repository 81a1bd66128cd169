// 공중에서 골인했을 때 착지 후 엔딩 연출 (isAir)
public delegate void Delegate_DoEndingPlay(bool isAir);
