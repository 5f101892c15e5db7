// Stand-in for Unity's Android Java bridge (Unity engine): AndroidJavaClass/AndroidJavaObject call the C# stand-ins of the Java side.
using System;
using System.Linq;
using System.Reflection;
using HeadlessUnity;

namespace HeadlessUnity {
	/// <summary>Marks a C# class as the stand-in for the Java class of that name.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class JavaClassAttribute : Attribute {
		public readonly string name;
		public JavaClassAttribute(string name) { this.name = name; }
	}
}

namespace UnityEngine {

	public static class AndroidJNI {
		/// <summary>
		/// Only returns 0 here; Unity attaches the thread to the Java VM.
		/// </summary>
		public static int AttachCurrentThread() { return 0; }
	}

	public class AndroidJavaException : Exception {
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject : IDisposable {
		protected readonly Type type;
		protected readonly object instance;

		internal AndroidJavaObject(object instance) { this.instance = instance; type = instance.GetType(); }
		protected AndroidJavaObject(Type type) { this.type = type; }

		protected static Type Resolve(string className) {
			string name = className.Replace('/', '.');
			Type t = typeof(AndroidJavaObject).Assembly.GetTypes().FirstOrDefault(x => {
				JavaClassAttribute a = x.GetCustomAttribute<JavaClassAttribute>();
				return a != null && a.name.Replace('/', '.') == name;
			});
			if (t == null) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			return t;
		}

		object Invoke(string method, object[] args, bool isStatic) {
			BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			// Takes the first public method with that name and argument count; Unity matches the
			// Java signature built from the argument types.
			MethodInfo m = type.GetMethods(flags).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null) throw new AndroidJavaException("java.lang.NoSuchMethodError: " + method);
			// An exception thrown inside arrives as TargetInvocationException, not as Unity's
			// AndroidJavaException.
			return m.Invoke(isStatic ? null : instance, args);
		}

		static T Convert<T>(object value) {
			if (value == null) return default(T);
			if (typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
			return (T)value;
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args, false); }
		public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(methodName, args, false)); }
		public T CallStatic<T>(string methodName, params object[] args) { return Convert<T>(Invoke(methodName, args, true)); }
		public T GetStatic<T>(string fieldName) {
			FieldInfo f = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
			return Convert<T>(f != null ? f.GetValue(null) : type.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null));
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(Resolve(className)) { }
	}
}
