// Stand-in for the Android bridge, through which the game reaches the phone's vibrator: it prints
// the static call it was asked for and calls nothing.
using System;

namespace UnityEngine {

	public class AndroidJavaClass : IDisposable {
		string className;

		public AndroidJavaClass(string className) {
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args) {
			Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose() {
		}
	}
}
