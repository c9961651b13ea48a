// Part of the engine stand-in (UnityEngine): the device's Java side (AndroidJavaObject/AndroidJavaClass/AndroidJavaProxy/AndroidJNI).
// There is no device here: the objects a call returns (the current activity, the SDK helpers' objects) are non-null and
// calls do nothing and return default values, except what the game's Java side answers through UnitySendMessage: the
// sign-in SDK reports its init complete (it never signs anyone in), billing answers unpaid once the pay screen it
// shows over the game has been up a second (the game's own pay window is open by then).
using System;
using System.Collections;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;

        /// <summary>
        /// Any class name is accepted and args are ignored. Unity throws AndroidJavaException when
        /// the Java class or constructor cannot be found.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }
        internal AndroidJavaObject(string className, bool internalCtor) { m_ClassName = className; }

        public void Dispose() { }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "InitSdk")
                UnitySendMessage("OnCommonSdkInitComplete", "", 0f);
            else if (methodName == "Pay")
                UnitySendMessage("OnCommonSdkPayFailed", "", PayAnswerSeconds);
        }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Default<ReturnType>(methodName); }
        public void CallStatic(string methodName, params object[] args) { }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Default<ReturnType>(methodName); }
        public FieldType Get<FieldType>(string fieldName) { return Default<FieldType>(fieldName); }
        public void Set<FieldType>(string fieldName, FieldType val) { }
        public FieldType GetStatic<FieldType>(string fieldName) { return Default<FieldType>(fieldName); }
        public void SetStatic<FieldType>(string fieldName, FieldType val) { }
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public IntPtr GetRawClass() { return IntPtr.Zero; }
        public override string ToString() { return m_ClassName ?? base.ToString(); }

        /// <summary>A Java object for an object-typed result (named after the member), else the type's default.</summary>
        private static T Default<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(name, true);
            return default(T);
        }

        /// <summary>How long the device's pay screen stays up before the player leaves it unpaid.</summary>
        private const float PayAnswerSeconds = 1f;

        /// <summary>
        /// What the Java side's UnitySendMessage does: the message reaches the game's callback object (the one carrying
        /// TraditionalProxy) on the main thread in a later frame, after the given seconds.
        /// </summary>
        private static void UnitySendMessage(string methodName, string message, float seconds)
        {
            // Only the first active object with a live TraditionalProxy receives the message, and
            // the object's name plays no part. The Java side's UnitySendMessage names the target
            // GameObject.
            foreach (GameObject go in EngineHost.AllGameObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour && !c.m_Destroyed && c.GetType().Name == "TraditionalProxy")
                    {
                        ((MonoBehaviour)c).StartCoroutine(Deliver(go, methodName, message, seconds));
                        return;
                    }
                }
            }
            Debug.LogWarning("UnitySendMessage " + methodName + ": no object carries TraditionalProxy");
        }

        private static IEnumerator Deliver(GameObject go, string methodName, string message, float seconds)
        {
            yield return null;
            if (seconds > 0f)
                yield return new WaitForSeconds(seconds);
            go.SendMessage(methodName, message);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }

    public class AndroidJavaProxy
    {
        public readonly AndroidJavaClass javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = new AndroidJavaClass(javaInterface); }
        public AndroidJavaProxy(AndroidJavaClass javaInterface) { this.javaInterface = javaInterface; }
        /// <summary>
        /// Both overloads return null without calling anything. Unity's default Invoke calls the C#
        /// method of the same name on the proxy by reflection.
        /// </summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args) { return null; }
        public virtual AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs) { return null; }
    }

    public delegate void AndroidJavaRunnable();

    public struct jvalue
    {
        public bool z;
        public sbyte b;
        public char c;
        public short s;
        public int i;
        public long j;
        public float f;
        public double d;
        public IntPtr l;
    }

    public static class AndroidJNIHelper
    {
        public static bool debug { get; set; }
        public static IntPtr GetConstructorID(IntPtr javaClass) { return IntPtr.Zero; }
        public static IntPtr GetConstructorID(IntPtr javaClass, string signature) { return IntPtr.Zero; }
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName) { return IntPtr.Zero; }
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { return IntPtr.Zero; }
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature, bool isStatic) { return IntPtr.Zero; }
        public static IntPtr GetFieldID(IntPtr javaClass, string fieldName) { return IntPtr.Zero; }
        public static IntPtr CreateJavaRunnable(AndroidJavaRunnable jrunnable) { return IntPtr.Zero; }
        public static IntPtr CreateJavaProxy(AndroidJavaProxy proxy) { return IntPtr.Zero; }
        public static IntPtr ConvertToJNIArray(Array array) { return IntPtr.Zero; }
        /// <summary>
        /// The array has one default jvalue per argument and nothing is converted; Unity fills each
        /// entry from its argument. Likewise GetSignature below gives an empty string where Unity
        /// builds the JNI type signature.
        /// </summary>
        public static jvalue[] CreateJNIArgArray(object[] args) { return new jvalue[args != null ? args.Length : 0]; }
        public static void DeleteJNIArgArray(object[] args, jvalue[] jniArgs) { }
        public static string GetSignature(object obj) { return ""; }
        public static string GetSignature(object[] args) { return ""; }
    }

    public static class AndroidJNI
    {
        public static int AttachCurrentThread() { return 0; }
        public static int DetachCurrentThread() { return 0; }
        public static int GetVersion() { return 0; }
        public static IntPtr FindClass(string name) { return IntPtr.Zero; }
        public static IntPtr ExceptionOccurred() { return IntPtr.Zero; }
        public static void ExceptionClear() { }
        public static void ExceptionDescribe() { }
        public static IntPtr NewGlobalRef(IntPtr obj) { return IntPtr.Zero; }
        public static void DeleteGlobalRef(IntPtr obj) { }
        public static IntPtr NewLocalRef(IntPtr obj) { return IntPtr.Zero; }
        public static void DeleteLocalRef(IntPtr obj) { }
        public static IntPtr NewStringUTF(string bytes) { return IntPtr.Zero; }
        public static string GetStringUTFChars(IntPtr str) { return null; }
        public static IntPtr GetMethodID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
        public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
        public static IntPtr GetFieldID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { }
        public static void CallStaticVoidMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { }
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return IntPtr.Zero; }
        public static IntPtr CallStaticObjectMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { return IntPtr.Zero; }
        public static string CallStringMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return null; }
        public static string CallStaticStringMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { return null; }
        public static int CallIntMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return 0; }
        public static int CallStaticIntMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { return 0; }
        public static bool CallBooleanMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return false; }
        public static bool CallStaticBooleanMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { return false; }
        public static long CallLongMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return 0L; }
        public static float CallFloatMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return 0f; }
        public static IntPtr GetStaticObjectField(IntPtr clazz, IntPtr fieldID) { return IntPtr.Zero; }
        public static IntPtr GetObjectField(IntPtr obj, IntPtr fieldID) { return IntPtr.Zero; }
    }
}
