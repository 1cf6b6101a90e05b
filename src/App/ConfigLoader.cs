namespace App
{
    using System.Net;

    /// <summary>
    /// Applies the settings the framework reads before the first request.
    /// </summary>
    internal static class ConfigLoader
    {
        internal static void Load()
        {
            ServicePointManager.DefaultConnectionLimit = AppSettings.DefaultConnectionLimit;
        }
    }
}
