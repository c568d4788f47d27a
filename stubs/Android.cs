// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaRunnable): only the calls
// that show a toast; the runnable runs at once and the toast's show logs "toast: TEXT".
namespace UnityEngine {

	public delegate void AndroidJavaRunnable ();

	public class AndroidJavaObject {
		string className;
		object[] args;

		public AndroidJavaObject (string className, params object[] args) {
			this.className = className;
			this.args = args;
		}
		public void Call (string methodName, params object[] args) {
			if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args [0]) ();
			else if (methodName == "show") Engine.Print ("toast: " + this.args [1]);
		}
		public T Call<T> (string methodName, params object[] args) => (T)(object)new AndroidJavaObject (methodName, args);
		public override string ToString () => className == "java.lang.String" ? (string)args [0] : className;
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) { }
		public T GetStatic<T> (string fieldName) => typeof (T) == typeof (int) ? default (T) : (T)(object)new AndroidJavaObject (fieldName);
		public T CallStatic<T> (string methodName, params object[] args) => (T)(object)new AndroidJavaObject (methodName, args);
	}
}
