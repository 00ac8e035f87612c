/*
 * Lazily creates one instance per type T by reflection through T's non-public parameterless
 * constructor. Each closed type such as Singleton<X> has its own static instance and lock.
 * IsInstanced reports without creating.
 */
using System.Reflection;

namespace Jet
{
    public class Singleton<T> where T : class
    {
        private static object initLock = new object();

        private static T instance;

        public static T Instance()
        {
            // The unlocked null check is a fast path; the locked recheck in CreateInstance stops
            // two threads from both creating.
            if (instance == null) CreateInstance();
            return instance;
        }

        public static bool IsInstanced()
        {
            return (instance != null);
        }

        private static void CreateInstance()
        {
            lock (initLock)
            {
                if (instance == null)
                {
                    var t = typeof(T);

                    var ctors = t.GetConstructors();
                    // GetConstructors returns only public instance constructors, so any public one
                    // makes T unusable here.
                    if (ctors.Length > 0)
                    {
                        throw new System.InvalidOperationException(string.Format("{0} has at least one accesible ctor making it impossible to enforce singleton behaviour", t.Name));
                    }

                    // Passing true lets Activator call the non-public constructor.
                    instance = (T)System.Activator.CreateInstance(t, true);
                }
            }
        }
    }
}
