// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass (UnityEngine): no Java here; object results are empty
// objects (no app is installed, so a launch intent is null), Settings.Secure's android_id this device's fixed id, other
// results default values.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) => methodName == "getLaunchIntentForPackage" ? default : Empty<ReturnType>();
		public const string AndroidId = "0123456789abcdef";
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) =>
			methodName == "getString" && args.Length == 2 && "android_id".Equals(args[1]) ? (ReturnType)(object)AndroidId : Empty<ReturnType>();
		public ReturnType GetStatic<ReturnType>(string fieldName) => Empty<ReturnType>();
		static T Empty<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default;
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
