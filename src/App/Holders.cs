// The one-line proxies that the licence registration panel and the trial check's date client still call,
// each forwarding to one framework or project member.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Navigation;

namespace App {
    internal static class DefaultHolder065 {
        internal static string Invoke(LicensePanel panel) => panel.LicensePath;
    }
    internal static class DefaultHolder086 {
        internal static bool Invoke(string value) => string.IsNullOrEmpty(value);
    }
    internal static class DefaultHolder094 {
        internal static int Invoke(TimeoutWebClient client) => client.Timeout;
    }
    internal static class Holder09 {
        internal static Process Invoke(ProcessStartInfo startInfo) => Process.Start(startInfo);
    }
    internal static class Holder1122 {
        internal static string Call(LicenseState state) => state.UserName;
    }
    internal static class Holder143 {
        internal static void Call(UIElement element, bool value) => element.IsEnabled = value;
    }
    internal static class Holder31 {
        internal static void Invoke(LicensePanel panel) => panel.InitializeComponent();
    }
    internal static class Holder65 {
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
    internal static class InstanceHolder122 {
        internal static bool Call(string a, string b) => string.Equals(a, b);
    }
    internal static class InstanceHolder133 {
        internal static void Call(LicenseState state, string value) => state.UserName = value;
    }
    internal static class InstanceHolder21 {
        internal static bool Call(string value, string suffix) => value.EndsWith(suffix);
    }
    internal static class InstanceHolder60 {
        internal static bool Invoke(string path) => File.Exists(path);
    }
    internal static class InstanceHolder69 {
        internal static ProcessStartInfo Invoke(string fileName) => new ProcessStartInfo(fileName);
    }
    internal static class InstanceHolder78 {
        internal static Uri Call(RequestNavigateEventArgs e) => e.Uri;
    }
    internal static class SharedDefaultHolder113 {
        internal static void Invoke(TimeoutWebClient client, int value) => client.Timeout = value;
    }
    internal static class SharedHolder009 {
        internal static string Call(General.Security.LicenseAuthorization.LicenseTerms terms) => terms.UserName;
    }
    internal static class SharedHolder070 {
        internal static void Call(RoutedEventArgs e, bool value) => e.Handled = value;
    }
    internal static class SharedHolder43 {
        internal static string Call(Uri uri) => uri.AbsoluteUri;
    }
    internal static class SharedHolder79 {
        internal static void Call(LicenseState state, string value) => state.Version = value;
    }
    internal static class SingletonHolder44 {
        internal static General.Security.LicenseAuthorization.LicenseTerms Invoke(General.Security.License license, string publicKey) => license.LicenseTerms(publicKey);
    }
    internal static class SingletonHolder70 {
        internal static void Invoke(string path) => File.Delete(path);
    }
}
