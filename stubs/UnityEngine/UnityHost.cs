// Stand-in for Unity: the player loop. Whoever plays the host (the example, a test) calls
// RunFrame once a frame after setting Time, Screen, Input and Application values.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        internal static List<GameObject> s_Objects = new List<GameObject>();
        private static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// One frame: every live component gets Start once before its first call, then
        /// Update, LateUpdate, OnGUI and OnPostRender, each pass over the components alive at
        /// its start, so components added during the frame take part in the later passes.
        /// </summary>
        public static void RunFrame()
        {
            Time.frameCount++;
            Call("Update");
            Call("LateUpdate");
            GUI.Clear();
            Call("OnGUI");
            Call("OnPostRender");
        }

        /// <summary>Destroys every object, so a new scene can be built.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray()) Object.Destroy(go);
            GUI.Clear();
            Time.frameCount = 0;
        }

        private static void Call(string method)
        {
            List<Component> components = new List<Component>();
            foreach (GameObject go in s_Objects.ToArray()) components.AddRange(go.m_Components);
            foreach (Component c in components)
            {
                if (c.m_Destroyed) continue;
                if (!c.m_Started)
                {
                    c.m_Started = true;
                    Invoke(c, "Start");
                }
                Invoke(c, method);
            }
        }

        /// <summary>Calls a message method the way Unity finds it: by name, any access, up the class chain.</summary>
        internal static void Invoke(Component c, string method)
        {
            Type type = c.GetType();
            string key = type.FullName + "." + method;
            MethodInfo info;
            if (!s_Methods.TryGetValue(key, out info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                {
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_Methods[key] = info;
            }
            if (info != null) info.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
