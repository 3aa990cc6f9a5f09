/*
 * Finds plugin types in the Dll folder under the application base directory and creates instances
 * of them by full type name. LoadAll must run before CreateDll, which returns null for any name it
 * did not record.
 */
using System;
using System.Collections.Generic;
using LanveNo.DllBase;
using System.Reflection;
using LanveNo.Utils;
using System.IO;

namespace LanveNo.IOServerDll
{
    public class DllLoader
    {
        private static DllLoader m_Instance = null;
        private Dictionary<string, Assembly> m_Assemblies;

        private DllLoader()
        {
            m_Assemblies = new Dictionary<string, Assembly>();
        }

        /// <summary>
        /// Created lazily on first access, with no lock around the null check.
        /// </summary>
        public static DllLoader Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new DllLoader();
                return m_Instance;
            }
        }

        public void LoadAll()
        {
            string dllDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dll");
            // A missing folder leaves the map empty, so every CreateDll returns null.
            if (!Directory.Exists(dllDirectory))
                return;

            string[] dlls = Directory.GetFiles(dllDirectory, "*.dll", SearchOption.TopDirectoryOnly);
            foreach (string dll in dlls)
            {
                // A file that fails to load or to list its types is skipped silently. A type name
                // already recorded makes Add throw, which skips the rest of that file's types.
                try
                {
                    var assembly = Assembly.LoadFile(dll);
                    Type[] types = assembly.GetTypes();
                    foreach (Type type in types)
                    {
                        // GetInterface returns null when the type does not implement IDll.
                        // Comparing with typeof(IDll) also requires it to be this process's own
                        // IDll type.
                        if (type.GetInterface(typeof(IDll).FullName) != typeof(IDll))
                            continue;

                        m_Assemblies.Add(type.FullName, assembly);
                    }
                }
                catch { }
            }
        }

        public IDll CreateDll(string className)
        {
            if (!m_Assemblies.ContainsKey(className))
                return null;

            // CreateInstance calls the type's public parameterless constructor.
            return (IDll)m_Assemblies[className].CreateInstance(className);
        }

    }
}
