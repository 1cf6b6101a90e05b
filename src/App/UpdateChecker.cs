/*
 * Checks a remote XML feed for a newer build, asks the user, downloads the setup program to the
 * temp folder and launches it. StartUpdateFlow drives the path: CheckForUpdateAsync runs
 * ReadUpdateInfo on a worker task, then PromptForInstall compares the feed's version with the
 * running assembly. DownloadSetupAsync then runs DownloadSetup on a worker task, and RunSetup asks
 * once more before starting the file. Exceptions are caught inside the methods, and callers read
 * the BuildInfo or StatusInfo fields to see what happened.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;

namespace App
{
	internal static class UpdateChecker
	{
		/// <summary>
		/// Runs ReadUpdateInfo on a thread-pool task and returns the value it assigned; if the task
		/// throws, result keeps its default value.
		/// </summary>
		internal static async Task<BuildInfo> CheckForUpdateAsync()
		{
			BuildInfo result = default(BuildInfo);
			Task task = new Task(() => result = ReadUpdateInfo());
			task.Start();
			try
			{
				await task;
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Expects a root element named version and remembers the name of the last element opened.
		/// Each text node is routed by that name: V1 to the version, V2 to the description, V3 to
		/// the setup URL, and any other name is ignored. If the root is not version, the result
		/// comes back with Build null and empty strings.
		/// </summary>
		internal static BuildInfo ReadUpdateInfo()
		{
			BuildInfo result = default(BuildInfo);
			result.Failed = false;
			result.SetupUrl = "";
			result.Description = "";
			try
			{
				using (XmlTextReader xmlTextReader = new XmlTextReader(AppSettings.xmlFileUrl))
				{
					// A null resolver keeps the reader from fetching external DTDs or entities
					// that the feed refers to.
					xmlTextReader.XmlResolver = null;
					xmlTextReader.MoveToContent();
					string elementName = "";
					Version version = null;
					string description = "";
					string setupUrl = "";
					if (xmlTextReader.NodeType == XmlNodeType.Element && xmlTextReader.Name == "version")
					{
						while (xmlTextReader.Read())
						{
							if (xmlTextReader.NodeType == XmlNodeType.Element)
							{
								elementName = xmlTextReader.Name;
							}
							else if (xmlTextReader.NodeType == XmlNodeType.Text && xmlTextReader.HasValue)
							{
								switch (elementName)
								{
								case "V1":
									// Text such as "2.5.1" parses to major 2, minor 5, build 1;
									// text that is not a version throws, and the outer catch
									// returns with Build unset.
									version = new Version(xmlTextReader.ReadString());
									break;
								case "V2":
									description = xmlTextReader.ReadString();
									break;
								case "V3":
									setupUrl = xmlTextReader.ReadString();
									break;
								}
							}
						}
					}
					xmlTextReader.Close();
					result.Failed = false;
					result.Build = version;
					result.Description = description;
					result.SetupUrl = setupUrl;
					return result;
				}
			}
			catch (Exception)
			{
				// Build is still null here, which PromptForInstall and ConfirmUpdate both treat as
				// no update information.
				return result;
			}
		}

		/// <summary>
		/// Failed starts true and is cleared only after the whole body is written to disk; on any
		/// exception the partly written file is deleted.
		/// </summary>
		internal static StatusInfo DownloadSetup(BuildInfo info)
		{
			StatusInfo result = default(StatusInfo);
			result.Failed = true;
			string path = "";
			try
			{
				WebRequest webRequest = WebRequest.Create(info.SetupUrl);
				using (WebResponse response = webRequest.GetResponse())
				{
					string setupName = "";
					int contentLength = 0;
					int headerIndex = 0;
					// Content-Length bounds the read loop and a Content-Disposition filename names
					// the file; each header is parsed in its own try, so a bad value only skips
					// that header.
					while (headerIndex < response.Headers.Count)
					{
						try
						{
							string headerValue = response.Headers[headerIndex];
							switch (response.Headers.GetKey(headerIndex).Trim())
							{
							case "Content-Length":
								contentLength = Convert.ToInt32(headerValue);
								break;
							case "Content-Disposition":
							{
								string[] parts = headerValue.Split(new char[1] { ';' });
								foreach (string part in parts)
								{
									string[] pair = part.Split(new char[1] { '=' });
									if (pair.Length == 2 && "filename" == pair[0].Trim().ToLower())
									{
										// Strips double and single quotes, and GetFileName drops
										// any directory part, so filename="dir/setup.exe" yields
										// setup.exe inside the temp folder.
										setupName = Path.GetFileName(pair[1].Trim(new char[2] { Convert.ToChar(34), '\'' }));
									}
								}
								break;
							}
							}
						}
						catch (Exception)
						{
						}
						headerIndex++;
					}
					if (setupName.Length == 0)
					{
						setupName = AppSettings.setupFileName;
					}
					path = Path.Combine(Path.GetTempPath(), setupName);
					// If an older copy with the same name cannot be deleted, a random temp name
					// with an .exe extension is used instead.
					if (File.Exists(path))
					{
						try
						{
							File.Delete(path);
						}
						catch
						{
						}
						if (File.Exists(path))
						{
							string fileName = Path.GetRandomFileName();
							fileName = Path.ChangeExtension(fileName, ".exe");
							path = Path.Combine(Path.GetTempPath(), fileName);
						}
					}
					Stream stream = response.GetResponseStream();
					int received = 0;
					byte[] buffer = new byte[4096];
					using (FileStream fileStream = File.Open(path, FileMode.Create))
					{
						// A Content-Length of 0 means reading until the stream ends; otherwise
						// reading stops at the declared size. Each read asks for at most 1024
						// bytes and trims the last one, so 2500 declared bytes are read as 1024,
						// 1024, then 452.
						while (contentLength == 0 || received < contentLength)
						{
							int chunkSize = 1024;
							if (contentLength != 0 && received + chunkSize > contentLength)
							{
								chunkSize = contentLength - received;
							}
							int read = stream.Read(buffer, 0, chunkSize);
							if (read <= 0)
							{
								break;
							}
							fileStream.Write(buffer, 0, read);
							received += read;
						}
						fileStream.Close();
						stream.Close();
					}
					result.Failed = false;
					result.SetupPath = path;
					return result;
				}
			}
			catch
			{
				if (path.Length > 0)
				{
					try
					{
						File.Delete(path);
					}
					catch
					{
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Same wrapper pattern as CheckForUpdateAsync, running DownloadSetup on a thread-pool
		/// task.
		/// </summary>
		internal static async Task<StatusInfo> DownloadSetupAsync(BuildInfo info)
		{
			StatusInfo result = default(StatusInfo);
			Task task = new Task(() => result = DownloadSetup(info));
			task.Start();
			try
			{
				await task;
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Declared async void, so callers cannot await it, and the catch keeps exceptions from
		/// escaping. The flow stops early when the user declines or no newer build is offered.
		/// </summary>
		internal static async void StartUpdateFlow()
		{
			try
			{
				BuildInfo info = await CheckForUpdateAsync();
				if (!PromptForInstall(info))
				{
					return;
				}
				StatusInfo result = await DownloadSetupAsync(info);
				RunSetup(result, info);
			}
			catch
			{
			}
		}

		internal static bool PromptForInstall(BuildInfo info)
		{
			if (info.Failed || info.SetupUrl.Length == 0 || info.Build == null)
			{
				MessageBoxResult errorResult = MessageBox.Show("Unable to retrieve update information.", "YouTube Downloader Free", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return false;
			}
			Version other = Assembly.GetExecutingAssembly().GetName().Version;
			if (other.CompareTo(info.Build) >= 0)
			{
				MessageBoxResult messageBoxResult = MessageBox.Show("You are using the latest version of YouTube Downloader Free.", "YouTube Downloader Free", MessageBoxButton.OK, MessageBoxImage.Asterisk);
				return false;
			}
			string text = string.Format("A new version (v{0}) is available for {1}.\r\nWould you like to update now?", info.Build, other);
			return MessageBoxResult.Yes == MessageBox.Show(text, "YouTube Downloader Free", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
		}

		/// <summary>
		/// Makes the same checks as PromptForInstall but shows nothing on failure; only the final
		/// Yes/No question appears.
		/// </summary>
		internal static bool ConfirmUpdate(BuildInfo info)
		{
			if (info.Failed || info.SetupUrl.Length == 0 || info.Build == null)
			{
				return false;
			}
			Version other = Assembly.GetExecutingAssembly().GetName().Version;
			if (other.CompareTo(info.Build) >= 0)
			{
				return false;
			}
			string text = string.Format("Version {0} is available.\r\n\r\nYouTube Downloader Free {0} for {1} is available. Installing now requires administrator permissions. Would you like to install as a normal user?", info.Build, other);
			return MessageBoxResult.Yes == MessageBox.Show(text, "YouTube Downloader Free", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
		}

		/// <summary>
		/// A declined prompt deletes the downloaded file. PathResolver.InitializeWithLogging is
		/// called only after Process.Start returns; if either throws, the user sees an error and
		/// the file is removed.
		/// </summary>
		internal static void RunSetup(StatusInfo status, BuildInfo info)
		{
			if (status.Failed)
			{
				MessageBoxResult errorResult = MessageBox.Show("Error installing the update.", "YouTube Downloader Free", MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}
			Version value = Assembly.GetExecutingAssembly().GetName().Version;
			string text = string.Format("YouTube Downloader Free {0} has been downloaded and is ready for installation. You are currently running version {1}.\r\n\r\nWould you like to install the updated version now? YouTube Downloader Free will be upgraded to version {0}.", info.Build, value);
			if (MessageBoxResult.Yes != MessageBox.Show(text, "YouTube Downloader Free", MessageBoxButton.YesNo, MessageBoxImage.Asterisk))
			{
				try
				{
					File.Delete(status.SetupPath);
				}
				catch
				{
				}
				return;
			}
			try
			{
				Process.Start(status.SetupPath);
				PathResolver.InitializeWithLogging();
			}
			catch (Exception)
			{
				MessageBoxResult messageBoxResult = MessageBox.Show("Error executing the update.", "YouTube Downloader Free", MessageBoxButton.OK, MessageBoxImage.Hand);
				try
				{
					File.Delete(status.SetupPath);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Overload without BuildInfo that asks about installing as administrator; declining
		/// deletes the file, otherwise it follows the same start-and-cleanup steps as the other
		/// overload.
		/// </summary>
		internal static void RunSetup(StatusInfo status)
		{
			if (status.Failed)
			{
				MessageBox.Show("Error installing the update.", "YouTube Downloader Free", MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}
			if (MessageBoxResult.Yes != MessageBox.Show("An error has occurred installing YouTube Downloader Free as a standard user. Administrative permissions are required. Would you like to install as an administrator?", "YouTube Downloader Free", MessageBoxButton.YesNo, MessageBoxImage.Exclamation))
			{
				try
				{
					File.Delete(status.SetupPath);
				}
				catch
				{
				}
				return;
			}
			try
			{
				Process.Start(status.SetupPath);
				PathResolver.InitializeWithLogging();
			}
			catch (Exception)
			{
				MessageBoxResult messageBoxResult = MessageBox.Show("Error executing the update.", "YouTube Downloader Free", MessageBoxButton.OK, MessageBoxImage.Hand);
				try
				{
					File.Delete(status.SetupPath);
				}
				catch
				{
				}
			}
		}
	}
}
