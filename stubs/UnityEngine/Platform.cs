// Stand-in for the Unity engine (UnityEngine): the native platform bridges (Android's Java classes, the handheld
// device). There is no Java VM or device here: calls are logged and answer nothing.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { ClassName = className; }

		public string ClassName { get; private set; }

		public void Call(string methodName, params object[] args) { Debug.Log("AndroidJavaObject " + ClassName + "." + methodName + " (no Java VM here)"); }
		public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public enum FullScreenMovieControlMode { CancelOnInput = 2, Hidden = 3 }

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path) { Debug.Log("Handheld.PlayFullScreenMovie " + path + " (no screen here)"); return true; }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return PlayFullScreenMovie(path); }
	}
}
