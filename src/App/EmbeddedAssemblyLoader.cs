namespace App {
    using System;
    using System.IO;
    using System.Reflection;
    
    internal sealed class EmbeddedAssemblyLoader {
        
        private static readonly Assembly resourceAssembly;
        
        /// <summary>
        /// Registers the resolvers and loads the resource assembly of the executing assembly.
        /// </summary>
        static EmbeddedAssemblyLoader() {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            string resourceManagerName = GetResourceName(currentAssembly);
            resourceAssembly = LoadResourceAssembly(currentAssembly, resourceManagerName);
        }
        
        /// <summary>
        /// Loads the resource assembly from an embedded resource stream of the current assembly.
        /// </summary>
        private static Assembly OnResourceResolve(object source, ResolveEventArgs e) {
            System.Reflection.Assembly assembly = Assembly.GetExecutingAssembly();
            string resourceManagerName = GetResourceName(assembly);
            // Resolve the WPF resources assembly
            if (string.Equals(e.Name, resourceManagerName)) {
                Stream libraryStream = assembly.GetManifestResourceStream(resourceManagerName);
                // Keep these read arguments the same as in LoadResourceAssembly.
                byte[] assemblyData = ResourceStreamReader.ReadResourceBytesSafe(97L, libraryStream);
                // Loads a fresh copy from the bytes instead of returning the cached
                // resourceAssembly.
                return Assembly.Load(assemblyData);
            }
            return null;
        }

        private static Assembly LoadResourceAssembly(Assembly assembly, string name) {
            // Null when no resource of that name exists, which makes OnAssemblyResolve decline
            // every request.
            return Array.IndexOf(assembly.GetManifestResourceNames(), name) < 0 ? null : Assembly.Load(ResourceStreamReader.ReadResourceBytesSafe(97L, assembly.GetManifestResourceStream(name)));
        }

        private static string GetResourceName(System.Reflection.Assembly assembly) {
            string name = assembly.FullName;
            int commaIndex = name.IndexOf(',');
            if (commaIndex >= 0) {
                name = name.Substring(0, commaIndex);
            }
            // For "App, Version=..." this yields "App&"; a name without a comma is used whole.
            return string.Concat(name, '&');
        }
        
        /// <summary>
        /// Returns the resource assembly when it holds a resource of the requested name.
        /// </summary>
        private static Assembly OnAssemblyResolve(object source, ResolveEventArgs e) {
            if (resourceAssembly != null) {
                foreach (string resourceName in resourceAssembly.GetManifestResourceNames()) {
                    // Ordinal, case-sensitive match of the requested name against the resource
                    // assembly's own manifest resource names; any other name falls through to null
                    // so default probing continues.
                    if (string.Equals(resourceName, e.Name)) {
                        return resourceAssembly;
                    }
                }
                return null;
            }
            return resourceAssembly;
        }
        
        /// <summary>
        /// Forces the static initialization to run.
        /// </summary>
        internal static void EnsureInitialized() {
        }
        
        /// <summary>
        /// Empty constructor.
        /// </summary>
        public EmbeddedAssemblyLoader() {
        }
    }
}
