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
            Assembly currentAssembly = DefaultHolder051.Call();
            string resourceManagerName = GetResourceName(currentAssembly);
            resourceAssembly = Holder84.Call(resourceManagerName);
        }
        
        /// <summary>
        /// Loads the resource assembly from an embedded resource stream of the current assembly.
        /// </summary>
        private static Assembly OnResourceResolve(object source, ResolveEventArgs e) {
            System.Reflection.Assembly assembly = DefaultHolder051.Call();
            string resourceManagerName = GetResourceName(assembly);
            // Resolve the WPF resources assembly
            if (Holder88.Invoke(Holder29.Invoke(e), resourceManagerName)) {
                Stream libraryStream = SharedHolder94.Invoke(assembly, resourceManagerName);
                byte[] assemblyData = ResourceStreamReader.ReadResourceBytesSafe(97L, libraryStream);
                return DefaultHolder061.Call(assemblyData);
            }
            return null;
        }

        private static string GetResourceName(System.Reflection.Assembly assembly) {
            string name = InstanceHolder59.Invoke(assembly);
            int commaIndex = SharedHolder100.Invoke(name, ',');
            if (commaIndex >= 0) {
                name = InstanceHolder131.Invoke(name, 0, commaIndex);
            }
            return DefaultHolder077.Call(name, (object) '&');
        }
        
        /// <summary>
        /// Returns the resource assembly when it holds a resource of the requested name.
        /// </summary>
        private static Assembly OnAssemblyResolve(object source, ResolveEventArgs e) {
            if ((object) resourceAssembly != null) {
                foreach (string resourceName in SharedHolder109.Invoke(resourceAssembly)) {
                    if (DefaultHolder108.Call(resourceName, Holder29.Invoke(e))) {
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
