// 튜토리얼 : 좀비에게 공격 당함 (한 번만 호출)
public delegate void Delegate_Tutorial_AttackedByZombie();
