// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy).
// A Java class is served by the C# class of the same full name in this assembly (the device stand-ins in
// stubs/Device); a static call runs that class's public static method of the same name and arity by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) => Call(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)Call(methodName, args);
        public T GetStatic<T>(string fieldName) => (T)type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);

        object Call(string methodName, object[] args)
        {
            args = args ?? new object[0];
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
            ParameterInfo[] ps = m.GetParameters();
            object[] values = args.Select((a, i) => a == null || ps[i].ParameterType.IsInstanceOfType(a)
                ? a : Convert.ChangeType(a, ps[i].ParameterType)).ToArray();
            return m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, values, null);
        }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }

        // The Java side calls the interface's methods on the C# object by name, whatever their visibility.
        public virtual object Invoke(string methodName, object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
