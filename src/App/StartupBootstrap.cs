namespace App
{
    /// <summary>
    /// First step of the start: sets the resolvers of the embedded assemblies going.
    /// </summary>
    internal static class StartupBootstrap
    {
        internal static void Initialize()
        {
            EmbeddedAssemblyLoader.EnsureInitialized();
        }
    }
}
