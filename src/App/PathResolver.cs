namespace App
{
	using System;
    using System.Web.Script.Serialization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Serialization;
    
    internal static class PathResolver
    {
        
        internal static string ResolveDataFolder()
        {
            string path = Environment.GetFolderPath((System.Environment.SpecialFolder)CodeMapper.GetValue(1352));
            if (string.IsNullOrEmpty(path))
            {
                path = Environment.GetFolderPath((System.Environment.SpecialFolder)CodeMapper.GetValue(1356));
            }
            if (!string.IsNullOrEmpty(path))
            {
                return path;
            }
            return "";
        }
        
        internal static void InitializeApp()
        {
            DownloadScheduler.StopWorkers();
            DownloadScheduler.SaveVideos();
            Application.Current.Shutdown();
        }
        
        internal static void InitializeWithLogging()
        {
            DownloadScheduler.StopWorkers();
            DownloadScheduler.SaveVideos();
            Environment.Exit(CodeMapper.GetValue(1360));
        }
    }
}
