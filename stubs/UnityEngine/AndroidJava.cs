// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject (no Java VM here): a Java class name is handed
// to the C# stand-in of the same full name under stubs/Android, whose static members answer the calls.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly Type m_Class;

		internal AndroidJavaObject(string className)
		{
			m_Class = typeof(AndroidJavaObject).Assembly.GetType(className);
			if (m_Class == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
		}

		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return (ReturnType)Call(methodName, args); }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)m_Class.GetField(fieldName, BindingFlags.Static | BindingFlags.Public).GetValue(null);
		}

		object Call(string methodName, object[] args)
		{
			foreach (MethodInfo m in m_Class.GetMethods(BindingFlags.Static | BindingFlags.Public))
			{
				ParameterInfo[] p = m.GetParameters();
				if (m.Name != methodName || p.Length != args.Length) continue;
				for (int i = 0; i < args.Length; i++)
					if (args[i] != null && !p[i].ParameterType.IsInstanceOfType(args[i])) args[i] = Convert.ChangeType(args[i], p[i].ParameterType);
				try { return m.Invoke(null, args); }
				catch (TargetInvocationException e) { throw e.InnerException; }
			}
			// Throws a plain Exception naming the Java error; Unity raises an AndroidJavaException
			// instead.
			throw new Exception("java.lang.NoSuchMethodError: " + m_Class.FullName + "." + methodName);
		}

		/// <summary>
		/// Does nothing in this stub; in Unity, Dispose frees the reference to the Java object.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
