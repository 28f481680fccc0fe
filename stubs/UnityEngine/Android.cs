// Stand-in for the Unity engine's Android bridge (JavaVM, JNI, AndroidJavaObject). There is no
// Java side here: every lookup leads to the Bluetooth activity stand-in (BluetoothActivity.cs),
// and Call invokes its method of that name.
using System;
using System.Reflection;

namespace UnityEngine
{
	public static class JavaVM
	{
		public static int AttachCurrentThread()
		{
			return 0;
		}
	}

	public static class JNI
	{
		public static IntPtr FindClass(string name)
		{
			return new IntPtr(1);
		}

		public static int GetStaticFieldID(IntPtr classId, string name, string signature)
		{
			return 1;
		}

		public static IntPtr GetStaticObjectField(IntPtr classId, int fieldId)
		{
			return new IntPtr(1);
		}
	}

	public class AndroidJavaObject
	{
		private object target;

		public AndroidJavaObject(IntPtr handle)
		{
			target = BluetoothActivity.Current;
		}

		public void Call(string methodName, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(methodName);
			if (m == null)
			{
				Debug.Log("AndroidJavaObject: no method " + methodName);
				return;
			}
			m.Invoke(target, args.Length == 0 ? null : args);
		}
	}
}
