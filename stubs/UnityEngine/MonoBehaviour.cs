// Stand-in for the engine's script base (UnityEngine.MonoBehaviour) and its message lookup:
// messages are found by name along the class hierarchy, private ones included, most derived first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, 0);
            if (m == null) { Engine.Report("error", "Coroutine '" + methodName + "' couldn't be started"); return null; }
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
    }

    public class Coroutine
    {
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        /// <summary>The method of that name, most derived first; with one argument, a method that
        /// takes one is preferred, else one that takes none.</summary>
        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo none = null;
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name) continue;
                    int n = m.GetParameters().Length;
                    if (n == argCount) { found = m; break; }
                    if (n == 0) none = m;
                }
                if (found == null) found = none;
            }
            cache[key] = found;
            return found;
        }

        /// <summary>Calls the message if the behaviour has it; a script's exception is reported
        /// and the frame goes on, as in the engine.</summary>
        internal static bool Send(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, arg == null ? 0 : 1);
            if (m == null) return false;
            Call(target, m, arg);
            return true;
        }

        internal static object Call(MonoBehaviour target, MethodInfo m, object arg)
        {
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { Convert(arg, m.GetParameters()[0].ParameterType) };
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator) Engine.StartCoroutine(target, (IEnumerator)result);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                Engine.Report("error", inner.GetType().Name + ": " + inner.Message + " in " + target.GetType().Name + "." + m.Name + Where(inner));
                return null;
            }
        }

        static string Where(Exception e)
        {
            var trace = new System.Diagnostics.StackTrace(e, true);
            foreach (var frame in trace.GetFrames())
                if (frame.GetFileName() != null) return " (" + System.IO.Path.GetFileName(frame.GetFileName()) + ":" + frame.GetFileLineNumber() + ")";
            return "";
        }

        static object Convert(object arg, Type to)
        {
            if (arg == null || to.IsInstanceOfType(arg)) return arg;
            if (arg is string && to != typeof(string)) return System.Convert.ChangeType((string)arg, to, System.Globalization.CultureInfo.InvariantCulture);
            return System.Convert.ChangeType(arg, to, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
