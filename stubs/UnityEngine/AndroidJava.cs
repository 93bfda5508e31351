// Stand-in for the phone's Java plugins (Unity's AndroidJavaClass/AndroidJavaObject, host not rebuilt): calls are printed.
namespace UnityEngine {
	public class AndroidJavaObject {
		protected string className;
		public AndroidJavaObject (string className) { this.className = className; }

		public void Call (string method, params object[] args) {
			Debug.Log("Java plugin: " + className + "." + method + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base(className) {}

		public T CallStatic<T> (string method, params object[] args) {
			Call(method, args);
			// No Java runs, unlike Unity: object results reuse this class name, others are
			// default.
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default(T);
		}
	}
}
