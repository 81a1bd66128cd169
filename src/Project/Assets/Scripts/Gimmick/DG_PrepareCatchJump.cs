// 튜토리얼 : 캐치 점프 준비
public delegate void DG_PrepareCatchJump();
