/*
 * Holds process-wide settings for a video downloader as static fields: service address templates,
 * retry and connection limits, install-date and license values, data folder paths, and the window
 * title and icon. Numbers come from CodeMapper and text from StringConstants, each looked up by
 * numeric id. Field initializers run in declaration order, then the static constructor replaces
 * DownloaderCount and fills the title and icon properties. BuildNavigationItems turns a fixed
 * table of ids into the list of quality options.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO;
using System.Diagnostics;

namespace App
{
    public static class AppSettings
    {
        #region Globals
        internal static string Unique;

        /// <summary>
        /// Initial value only: the static constructor runs after all field initializers and
        /// replaces it through ApplyDownloaderCount.
        /// </summary>
        internal static int DownloaderCount = CodeMapper.GetValue(1208);
        /// <summary>
        /// Ends in an empty list= parameter, so a playlist id appended to this string fills it;
        /// listNextUrl has no such parameter.
        /// </summary>
        internal static string listUrl = @"https://www.youtube.com/list_ajax?style=json&action_get_list=1&list=";
        internal static string listNextUrl = @"https://www.youtube.com/list_ajax?style=json";
        /// <summary>
        /// Appending a video id to youtubeUrl gives a watch address, in which the id follows the
        /// ?v= text held here.
        /// </summary>
        internal static string videoIdKey = @"?v=";
        internal static string youtubeUrl = @"https://www.youtube.com/watch?v=";
        internal static int DefaultConnectionLimit = CodeMapper.GetValue(1212);
        internal static int GLOBAL_RETRY_LIMIT = CodeMapper.GetValue(1216);
        internal static int TIME_INTERVAL_QUEQUE_MANAGER_SCAN = CodeMapper.GetValue(1220);

        /// <summary>
        /// Both dates start as the local time at which the class is first initialized, not a stored
        /// or server value.
        /// </summary>
        internal static DateTime installDate = DateTime.Now;
        internal static DateTime internetDate = DateTime.Now;
        internal static int DaysSinceInstall = CodeMapper.GetValue(1224);
        internal static int daysFree = CodeMapper.GetValue(1228);
        internal static string ServerDateURL = @"updates.example/GetDate";
        internal static int ServerDateTimeOut = CodeMapper.GetValue(1232);

        internal static bool lookJs = CodeMapper.GetValue(1236) != 0;
        internal static string UserName = "SampleSoftCorp";
        internal static string Version = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion;
        internal static string strLicenseFile = @"license.lic";
        internal static string PublicKey = String.Empty;
        internal static General.Security.LicenseReader LicenseReader = new General.Security.LicenseReader();
        internal static string CompanyName = @"YoutubeDownloaderFreePrototype";
        internal static string xmlFileUrl = "https://updates.example/Patch/app_main_en.xml";
        internal static string setupFileName = @"YoutubeDownloaderFreeSetup.exe";
        internal static string PRODUCT_DIR = @"YoutubeDownloaderFree";
        internal static string LEGACY_LICENSE_DIR = @"DVDVideoConverter";
        internal static string productName = @"DVDVideoConverter";

        #region Paths
        /// <summary>
        /// LocalUserPath, UserPath and CommonPath combine the same three parts under the
        /// machine-wide application data folder, so all three resolve to one directory.
        /// </summary>
        internal static string LocalUserPath = System.IO.Path.Combine(new string[]{
        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                CompanyName,
                PRODUCT_DIR});

        internal static string UserPath = System.IO.Path.Combine(new string[]{
        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                CompanyName,
                PRODUCT_DIR});

        internal static string CommonPath = System.IO.Path.Combine(new string[]{
        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                CompanyName,
                PRODUCT_DIR});

        /// <summary>
        /// These use fields declared above them; static initializers run in textual order, so
        /// moving these lines above LocalUserPath or PublicKey would hand null to Path.Combine,
        /// which throws.
        /// </summary>
        internal static string LegacyLicenseDir = System.IO.Path.Combine(LocalUserPath,
                    LEGACY_LICENSE_DIR);
        internal static string licenseFilePath = System.IO.Path.Combine(new string[]{
           LocalUserPath,
            LEGACY_LICENSE_DIR,
           PublicKey,
           strLicenseFile
                });
        #endregion


        internal static string UserVideoFilePath = System.IO.Path.Combine(UserPath, "temp");

        #endregion

        /// <summary>
        /// Runs once, after every field initializer and before first use of the class; if
        /// Geometry.Parse rejects the icon string, initialization fails and each later access
        /// throws TypeInitializationException.
        /// </summary>
        static AppSettings()
        {
            ApplyDownloaderCount();
            IconPath = Geometry.Parse(StringConstants.GetString(5747));
            Title = StringConstants.GetString(6001);
            ShortTitle = StringConstants.GetString(6048);
        }

        /// <summary>
        /// Picks one of three CodeMapper values by processor count: at or below the first
        /// threshold, above the second, or otherwise the middle value. The first test is checked
        /// first, so a count matching both tests gets the low value.
        /// </summary>
        internal static void ApplyDownloaderCount()
        {
            int processorCount = Environment.ProcessorCount;
            if (processorCount <= CodeMapper.GetValue(1116))
            {
                DownloaderCount = CodeMapper.GetValue(1120);
                return;
            }
            if (processorCount > CodeMapper.GetValue(1124))
            {
                DownloaderCount = CodeMapper.GetValue(1128);
                return;
            }
            DownloaderCount = CodeMapper.GetValue(1132);
        }

        public static string Title { get; set; }
        public static string ShortTitle { get; set; }
        public static Geometry IconPath { get; set; }

        /// <summary>
        /// Builds a new list on each call, in call order; the 18 entries form five runs that share
        /// a category id, and each takes Code from its own CodeMapper id.
        /// </summary>
        internal static List<VideoQualityOption> BuildNavigationItems()
        {
            List<VideoQualityOption> sOptions = new List<VideoQualityOption>();
            AddOption(sOptions, 4431, 4472, 1136, 4509, 4516);
            AddOption(sOptions, 4525, 4472, 1140, 4509, 4548);
            AddOption(sOptions, 4559, 4472, 1144, 4509, 4580);
            AddOption(sOptions, 4589, 4472, 1148, 4509, 4610);
            AddOption(sOptions, 4619, 4660, 1152, 4697, 4704);
            AddOption(sOptions, 4711, 4752, 1156, 4704, 4516);
            AddOption(sOptions, 4799, 4752, 1160, 4704, 4820);
            AddOption(sOptions, 4829, 4752, 1164, 4704, 4610);
            AddOption(sOptions, 4850, 4752, 1168, 4704, 4871);
            AddOption(sOptions, 4880, 4752, 1172, 4704, 4901);
            AddOption(sOptions, 4910, 4953, 1176, 4974, 4516);
            AddOption(sOptions, 4983, 4953, 1180, 4974, 4548);
            AddOption(sOptions, 5008, 4953, 1184, 4974, 4580);
            AddOption(sOptions, 5031, 4953, 1188, 4974, 4820);
            AddOption(sOptions, 5054, 4953, 1192, 4974, 4610);
            AddOption(sOptions, 5077, 5118, 1196, 5155, 4516);
            AddOption(sOptions, 5162, 5118, 1200, 5155, 4901);
            AddOption(sOptions, 5183, 5118, 1204, 5155, 5204);
            return sOptions;
        }

        /// <summary>
        /// Fills one option, with the four text fields from StringConstants and Code from
        /// CodeMapper by the ids given, then appends it to options.
        /// </summary>
        private static void AddOption(List<VideoQualityOption> options, int titleId, int categoryId, int codeId, int formatId, int qualityId)
        {
            VideoQualityOption tTemp = new VideoQualityOption();
            tTemp.Title = StringConstants.GetString(titleId);
            tTemp.Category = StringConstants.GetString(categoryId);
            tTemp.Code = CodeMapper.GetValue(codeId);
            tTemp.Format = StringConstants.GetString(formatId);
            tTemp.Quality = StringConstants.GetString(qualityId);
            options.Add(tTemp);
        }
    }
}
