// A stand-in for the Unity engine: there is no Java VM, so the activity's calls do nothing and the
// store SDKs behind them never confirm a payment.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args) { }
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(className + "." + fieldName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
