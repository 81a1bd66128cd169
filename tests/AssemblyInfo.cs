// The engine stand-in keeps one world (static state), as a Unity player does: the tests take turns.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	static class TestRun
	{
		// Each run keeps its PlayerPrefs and saved files in a folder of its own, as a freshly installed game.
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void FreshInstall()
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "quickboy-tests-" + System.Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(path);
			UnityEngine.Application.persistentDataPath = path;
			UnityEngine.PlayerPrefs.SetInt("Key_IsPlayPrologue", 1);	// a phone that has played the prologue (a new user's first lobby plays it)
			GameRun.NewProcess();	// the game's static state as the process starts, before any test changes it
		}
	}
}
