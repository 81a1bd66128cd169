/// <summary>
/// 씬이 시작될 때 실행할 작업 (TaskManager 에 맡겨진다)
/// </summary>
public abstract class CTask
{
	public abstract void Run();
}
