// 타임어택 미션 시작 (Trigger_TimeAttack 에서 호출)
public delegate void Callback_TimeAttackStart();
