// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass (UnityEngine): no Java here, calls return default values.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) => default;
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => default;
		public ReturnType GetStatic<ReturnType>(string fieldName) => default;
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
