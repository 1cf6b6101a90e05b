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
            string path = "";
            path = Holder12.Invoke((System.Environment.SpecialFolder)CodeMapper.GetValue(1352));
            if (DefaultHolder086.Invoke(path))
            {
                path = Holder12.Invoke((System.Environment.SpecialFolder)CodeMapper.GetValue(1356));
            }
            if ((DefaultHolder086.Invoke(path) == false))
            {
                return path;
            }
            return "";
        }
        
        internal static void InitializeApp()
        {
            DownloadScheduler.StopWorkers();
            DownloadScheduler.SaveVideos();
            SharedHolder119.Run(Holder312.Invoke());
        }
        
        internal static void InitializeWithLogging()
        {
            DownloadScheduler.StopWorkers();
            DownloadScheduler.SaveVideos();
            Holder972.Invoke(CodeMapper.GetValue(1360));
        }
    }
}
