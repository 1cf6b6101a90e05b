// The one-line proxies the obfuscated code calls, each forwarding to one framework or project member.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows;
using System.Windows.Navigation;
using YouViewer;

namespace App {
    internal static class DefaultHolder025 {
        internal static NameValueCollection Invoke(string href) => HttpUtility.ParseQueryString(href.Substring(href.IndexOf('?') + 1));
    }
    internal static class DefaultHolder033 {
        internal static Encoding Invoke() => Encoding.UTF8;
    }
    internal static class DefaultHolder039 {
        internal static void Call(AboutView view) => view.InitializeComponent();
    }
    internal static class DefaultHolder050 {
        internal static Uri Call(string uriString, UriKind uriKind) => new Uri(uriString, uriKind);
    }
    internal static class DefaultHolder051 {
        internal static Assembly Call() => Assembly.GetExecutingAssembly();
    }
    internal static class DefaultHolder061 {
        internal static Assembly Call(byte[] rawAssembly) => Assembly.Load(rawAssembly);
    }
    internal static class DefaultHolder065 {
        internal static string Invoke(LicensePanel panel) => panel.LicensePath;
    }
    internal static class DefaultHolder069 {
        internal static string Invoke(string format, object arg) => string.Format(format, arg);
    }
    internal static class DefaultHolder077 {
        internal static string Call(object first, object second) => string.Concat(first, second);
    }
    internal static class DefaultHolder078 {
        internal static PropertyChangedEventArgs Invoke(string propertyName) => new PropertyChangedEventArgs(propertyName);
    }
    internal static class DefaultHolder086 {
        internal static bool Invoke(string value) => string.IsNullOrEmpty(value);
    }
    internal static class DefaultHolder094 {
        internal static int Invoke(TimeoutWebClient client) => client.Timeout;
    }
    internal static class DefaultHolder107 {
        internal static void Call(Application app, Uri uri) => app.StartupUri = uri;
    }
    internal static class DefaultHolder108 {
        internal static bool Call(string a, string b) => string.Equals(a, b);
        internal static bool Invoke(string a, string b) => string.Equals(a, b);
    }
    internal static class DefaultHolder111 {
        internal static WebRequest Invoke(string url) => WebRequest.Create(url);
    }
    internal static class DefaultHolder128 {
        internal static int? Invoke(DownloadJobBase job) => job.BytesToDownload;
    }
    internal static class DefaultHolder131 {
        internal static bool Invoke(ref int? value) => value.HasValue;
    }
    internal static class DefaultHolder137 {
        internal static bool Invoke(string s, ref int result) => int.TryParse(s, out result);
    }
    internal static class DefaultHolder138 {
        internal static string Invoke(ref int value) => value.ToString();
    }
    internal static class Holder09 {
        internal static Process Call(ProcessStartInfo startInfo) => Process.Start(startInfo);
        internal static Process Invoke(ProcessStartInfo startInfo) => Process.Start(startInfo);
    }
    internal static class Holder1122 {
        internal static string Call(LicenseState state) => state.UserName;
        internal static string Invoke(LicenseState state) => state.UserName;
    }
    internal static class Holder115 {
        internal static string Invoke(Group group) => group.Value;
    }
    internal static class Holder116 {
        internal static void Invoke(List<ComparableRecord> list) => list.Sort();
    }
    internal static class Holder12 {
        internal static string Invoke(Environment.SpecialFolder folder) => Environment.GetFolderPath(folder);
    }
    internal static class Holder13 {
        internal static Match Invoke(string input, string pattern, RegexOptions options, TimeSpan timeout) => Regex.Match(input, pattern, options, timeout);
    }
    internal static class Holder130 {
        internal static void Invoke(DataContractJsonSerializer serializer, Stream stream, object graph) => serializer.WriteObject(stream, graph);
    }
    internal static class Holder132 {
        internal static string Invoke(string value) => value.Trim();
    }
    internal static class Holder133 {
        internal static string Call(DownloadItem item) => item.Url;
    }
    internal static class Holder134 {
        internal static string Invoke(Encoding encoding, byte[] bytes) => encoding.GetString(bytes);
    }
    internal static class Holder136 {
        internal static MemoryStream Invoke() => new MemoryStream();
    }
    internal static class Holder143 {
        internal static void Call(UIElement element, bool value) => element.IsEnabled = value;
    }
    internal static class Holder152 {
        internal static string Call(string a, string b) => string.Concat(a, b);
        internal static string Invoke(string a, string b) => string.Concat(a, b);
    }
    internal static class Holder19 {
        internal static Group Invoke(GroupCollection groups, int index) => groups[index];
    }
    internal static class Holder20 {
        internal static double Call(DownloadProgressEventArgs e) => e.ProgressPercentage;
    }
    internal static class Holder232 {
        internal static object Invoke(DataContractJsonSerializer serializer, Stream stream) => serializer.ReadObject(stream);
    }
    internal static class Holder29 {
        internal static string Invoke(ResolveEventArgs e) => e.Name;
    }
    internal static class Holder31 {
        internal static void Invoke(LicensePanel panel) => panel.InitializeComponent();
    }
    internal static class Holder312 {
        internal static Application Invoke() => Application.Current;
    }
    internal static class Holder35 {
        internal static void Call(Stream stream, byte[] buffer, int offset, int count) => stream.Write(buffer, offset, count);
    }
    internal static class Holder392 {
        internal static void Invoke(Stream stream) => stream.Close();
    }
    internal static class Holder42 {
        internal static FileStream Invoke(string path, FileMode mode, FileAccess access) => new FileStream(path, mode, access);
    }
    internal static class Holder44 {
        internal static bool Call(DownloadProgressEventArgs e) => e.Cancel;
    }
    internal static class Holder48 {
        internal static int Invoke(ref TimeSpan span) => span.Hours;
    }
    internal static class Holder532 {
        internal static string Invoke(string input, string pattern, string replacement, RegexOptions options) => Regex.Replace(input, pattern, replacement, options);
    }
    internal static class Holder54 {
        internal static string Invoke(ref int value, string format) => value.ToString(format);
    }
    internal static class Holder562 {
        internal static TimeSpan Invoke(double seconds) => TimeSpan.FromSeconds(seconds);
    }
    internal static class Holder58 {
        internal static GroupCollection Invoke(Match match) => match.Groups;
    }
    internal static class Holder582 {
        internal static void Invoke(LicenseSummaryPanel panel) => panel.InitializeComponent();
    }
    internal static class Holder59 {
        internal static void Invoke(HelpViewModel vm, string value) => vm.UserName = value;
    }
    internal static class Holder62 {
        internal static int Invoke(ref TimeSpan span) => span.Minutes;
    }
    internal static class Holder64 {
        internal static MemoryStream Invoke(byte[] buffer) => new MemoryStream(buffer);
    }
    internal static class Holder65 {
        internal static void Call(FrameworkElement element, object value) => element.DataContext = value;
        internal static void Invoke(FrameworkElement element, object value) => element.DataContext = value;
    }
    internal static class Holder692 {
        internal static void Run(WebRequest request, int timeout) => request.Timeout = timeout;
    }
    internal static class Holder702 {
        internal static WebRequest Invoke(WebClient client, Uri address) => WebRequest.Create(address);
    }
    internal static class Holder77 {
        internal static MessageBoxResult Invoke(string text, string caption, MessageBoxButton button, MessageBoxImage icon) => MessageBox.Show(text, caption, button, icon);
    }
    internal static class Holder79 {
        internal static void Invoke(LicensePanel panel, string value) => panel.LicensePath = value;
    }
    internal static class Holder812 {
        internal static int Call(DownloadItem item) => item.Resolution;
    }
    internal static class Holder84 {
        internal static Assembly Call(string name) {
            Assembly assembly = Assembly.GetExecutingAssembly();
            return Array.IndexOf(assembly.GetManifestResourceNames(), name) < 0 ? null : Assembly.Load(ResourceStreamReader.ReadResourceBytesSafe(97L, assembly.GetManifestResourceStream(name)));
        }
    }
    internal static class Holder87 {
        internal static Dictionary<string, string> Invoke() => new Dictionary<string, string>();
    }
    internal static class Holder872 {
        internal static MatchCollection Invoke(string input, string pattern, RegexOptions options) => Regex.Matches(input, pattern, options);
    }
    internal static class Holder88 {
        internal static bool Invoke(string a, string b) => string.Equals(a, b);
    }
    internal static class Holder942 {
        internal static void Invoke(MainApplication app) => app.InitializeComponent();
    }
    internal static class Holder95 {
        internal static void Call(EventHandler<DownloadProgressEventArgs> handler, object sender, DownloadProgressEventArgs e) => handler(sender, e);
    }
    internal static class Holder97 {
        internal static string Invoke() => Path.GetTempFileName();
    }
    internal static class Holder972 {
        internal static void Invoke(int exitCode) => Environment.Exit(exitCode);
    }
    internal static class InstanceHolder101 {
        internal static int Invoke(ref TimeSpan span) => span.Seconds;
    }
    internal static class InstanceHolder109 {
        internal static int Invoke(ref int? value) => value.Value;
    }
    internal static class InstanceHolder113 {
        internal static void Invoke(Array source, int sourceIndex, Array destination, int destinationIndex, int length) => Array.Copy(source, sourceIndex, destination, destinationIndex, length);
    }
    internal static class InstanceHolder122 {
        internal static bool Call(string a, string b) => string.Equals(a, b);
        internal static bool Invoke(string a, string b) => string.Equals(a, b);
    }
    internal static class InstanceHolder131 {
        internal static string Invoke(string value, int startIndex, int length) => value.Substring(startIndex, length);
    }
    internal static class InstanceHolder133 {
        internal static void Call(LicenseState state, string value) => state.UserName = value;
    }
    internal static class InstanceHolder21 {
        internal static bool Call(string value, string suffix) => value.EndsWith(suffix);
    }
    internal static class InstanceHolder34 {
        internal static long Call(WebResponse response) => response.ContentLength;
    }
    internal static class InstanceHolder36 {
        internal static WebResponse Call(WebRequest request) => request.GetResponse();
    }
    internal static class InstanceHolder38 {
        internal static DataContractJsonSerializer Invoke(Type type) => new DataContractJsonSerializer(type);
    }
    internal static class InstanceHolder42 {
        internal static string Invoke(string path1, string path2) => Path.Combine(path1, path2);
    }
    internal static class InstanceHolder44 {
        internal static string Invoke(DownloadJobBase job) => job.SavePath;
    }
    internal static class InstanceHolder49 {
        internal static int Invoke(int a, int b) => Math.Min(a, b);
    }
    internal static class InstanceHolder59 {
        internal static string Invoke(Assembly assembly) => assembly.FullName;
    }
    internal static class InstanceHolder60 {
        internal static bool Invoke(string path) => File.Exists(path);
    }
    internal static class InstanceHolder63 {
        internal static List<ComparableRecord> Invoke() => new List<ComparableRecord>();
    }
    internal static class InstanceHolder69 {
        internal static ProcessStartInfo Call(string fileName) => new ProcessStartInfo(fileName);
        internal static ProcessStartInfo Invoke(string fileName) => new ProcessStartInfo(fileName);
    }
    internal static class InstanceHolder73 {
        internal static void Invoke(DownloadProgressEventArgs e, double value) => e.ProgressPercentage = value;
    }
    internal static class InstanceHolder78 {
        internal static Uri Call(RequestNavigateEventArgs e) => e.Uri;
        internal static Uri Invoke(RequestNavigateEventArgs e) => e.Uri;
    }
    internal static class InstanceHolder98 {
        internal static Match Invoke(string input, string pattern, RegexOptions options) => Regex.Match(input, pattern, options);
    }
    internal static class SharedDefaultHolder004 {
        internal static string Call(DownloadItem item) => item.Title;
    }
    internal static class SharedDefaultHolder024 {
        internal static string Invoke(VideoQualityOption option) => option.Format;
    }
    internal static class SharedDefaultHolder084 {
        internal static string Invoke(VideoQualityOption option) => option.Quality;
    }
    internal static class SharedDefaultHolder113 {
        internal static void Invoke(TimeoutWebClient client, int value) => client.Timeout = value;
    }
    internal static class SharedHolder009 {
        internal static string Call(General.Security.LicenseAuthorization.LicenseTerms terms) => terms.UserName;
    }
    internal static class SharedHolder013 {
        internal static string Invoke(VideoInfoViewModel video) => video.Status;
    }
    internal static class SharedHolder016 {
        internal static byte[] Invoke(MemoryStream stream) => stream.ToArray();
    }
    internal static class SharedHolder019 {
        internal static int Invoke(Application app) => app.Run();
    }
    internal static class SharedHolder034 {
        internal static bool Invoke(string a, string b) => string.Equals(a, b);
    }
    internal static class SharedHolder056 {
        internal static bool Invoke(HashSet<string> set, string item) => set.Contains(item);
    }
    internal static class SharedHolder058 {
        internal static string Invoke(string value) => WebUtility.HtmlDecode(value);
    }
    internal static class SharedHolder063 {
        internal static int Call(DownloadItem item) => item.AudioBitrate;
    }
    internal static class SharedHolder07 {
        internal static void Invoke(List<ComparableRecord> list, ComparableRecord item) => list.Add(item);
    }
    internal static class SharedHolder070 {
        internal static void Call(RoutedEventArgs e, bool value) => e.Handled = value;
        internal static void Invoke(RoutedEventArgs e, bool value) => e.Handled = value;
    }
    internal static class SharedHolder071 {
        internal static byte[] Invoke(Encoding encoding, string value) => encoding.GetBytes(value);
    }
    internal static class SharedHolder085 {
        internal static bool Invoke(Match match) => match.Success;
    }
    internal static class SharedHolder100 {
        internal static int Invoke(string value, char c) => value.IndexOf(c);
    }
    internal static class SharedHolder109 {
        internal static string[] Invoke(Assembly assembly) => assembly.GetManifestResourceNames();
    }
    internal static class SharedHolder119 {
        internal static void Run(Application app) => app.Shutdown();
    }
    internal static class SharedHolder122 {
        internal static Stream Call(WebResponse response) => response.GetResponseStream();
    }
    internal static class SharedHolder123 {
        internal static void Call(HttpWebRequest request, int from, int to) => request.AddRange(from, to);
    }
    internal static class SharedHolder16 {
        internal static int Call(Stream stream, byte[] buffer, int offset, int count) => stream.Read(buffer, offset, count);
    }
    internal static class SharedHolder20 {
        internal static string Invoke(PlayListJsonObject page) => page.content_html;
    }
    internal static class SharedHolder29 {
        internal static void Call(PropertyChangedEventHandler handler, object sender, PropertyChangedEventArgs e) => handler(sender, e);
    }
    internal static class SharedHolder38 {
        internal static string Invoke(Assembly assembly) => assembly.Location;
    }
    internal static class SharedHolder42 {
        internal static string Invoke(PlayListJsonObject page) => page.load_more_widget_html;
    }
    internal static class SharedHolder43 {
        internal static string Call(Uri uri) => uri.AbsoluteUri;
        internal static string Invoke(Uri uri) => uri.AbsoluteUri;
    }
    internal static class SharedHolder45 {
        internal static string Invoke(NameValueCollection collection, string name) => collection[name];
    }
    internal static class SharedHolder57 {
        internal static string Invoke(Group group) => group.Value;
    }
    internal static class SharedHolder79 {
        internal static void Call(LicenseState state, string value) => state.Version = value;
    }
    internal static class SharedHolder87 {
        internal static bool Invoke(Dictionary<string, string> dictionary, string key) => dictionary.ContainsKey(key);
    }
    internal static class SharedHolder88 {
        internal static void Invoke(Dictionary<string, string> dictionary, string key, string value) => dictionary.Add(key, value);
    }
    internal static class SharedHolder94 {
        internal static Stream Invoke(Assembly assembly, string name) => assembly.GetManifestResourceStream(name);
    }
    internal static class SingletonHolder44 {
        internal static General.Security.LicenseAuthorization.LicenseTerms Invoke(General.Security.License license, string publicKey) => license.LicenseTerms(publicKey);
    }
    internal static class SingletonHolder65 {
        internal static void Call(LicenseView view) => view.InitializeComponent();
    }
    internal static class SingletonHolder70 {
        internal static void Invoke(string path) => File.Delete(path);
    }
    internal static class SingletonHolder75 {
        internal static DownloadItem Invoke(DownloadJobBase job) => job.Item;
    }
    internal static class SingletonHolder80 {
        internal static string Call(string path) => Path.GetDirectoryName(path);
    }
    internal static class SingletonHolder91 {
        internal static void Invoke(double value) => Console.WriteLine(value);
    }
    internal static class SingletonSharedHolder74 {
        internal static StreamKind Call(DownloadItem item) => item.Kind;
    }
}
