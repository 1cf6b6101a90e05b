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

		internal static BuildInfo ReadUpdateInfo()
		{
			BuildInfo result = default(BuildInfo);
			result.IsActive = false;
			result.Title = "";
			result.Description = "";
			try
			{
				using (XmlTextReader xmlTextReader = new XmlTextReader(AppSettings.xmlFileUrl))
				{
					xmlTextReader.XmlResolver = null;
					xmlTextReader.MoveToContent();
					string text = "";
					Version version = null;
					string version2 = "";
					string text2 = "";
					if (xmlTextReader.NodeType == XmlNodeType.Element && xmlTextReader.Name == "version")
					{
						while (xmlTextReader.Read())
						{
							if (xmlTextReader.NodeType == XmlNodeType.Element)
							{
								text = xmlTextReader.Name;
							}
							else if (xmlTextReader.NodeType == XmlNodeType.Text && xmlTextReader.HasValue)
							{
								switch (text)
								{
								case "V1":
									version = new Version(xmlTextReader.ReadString());
									break;
								case "V2":
									version2 = xmlTextReader.ReadString();
									break;
								case "V3":
									text2 = xmlTextReader.ReadString();
									break;
								}
							}
						}
					}
					xmlTextReader.Close();
					result.IsActive = false;
					result.Build = version;
					result.Description = version2;
					result.Title = text2;
					return result;
				}
			}
			catch (Exception)
			{
				return result;
			}
		}

		internal static StatusInfo DownloadSetup(BuildInfo info)
		{
			StatusInfo result = default(StatusInfo);
			result.IsReady = true;
			string path = "";
			try
			{
				WebRequest webRequest = WebRequest.Create(info.Title);
				using (WebResponse response = webRequest.GetResponse())
				{
					string text = "";
					int num = 0;
					int num2 = 0;
					while (num2 < response.Headers.Count)
					{
						try
						{
							string text2 = response.Headers[num2];
							switch (response.Headers.GetKey(num2).Trim())
							{
							case "Content-Length":
								num = Convert.ToInt32(text2);
								break;
							case "Content-Disposition":
							{
								string[] array = text2.Split(new char[1] { ';' });
								foreach (string text3 in array)
								{
									string[] array2 = text3.Split(new char[1] { '=' });
									if (array2.Length == 2 && "filename" == array2[0].Trim().ToLower())
									{
										text = Path.GetFileName(array2[1].Trim(new char[2] { Convert.ToChar(34), '\'' }));
									}
								}
								break;
							}
							}
						}
						catch (Exception)
						{
						}
						num2++;
					}
					if (text.Length == 0)
					{
						text = AppSettings.setupFileName;
					}
					path = Path.Combine(Path.GetTempPath(), text);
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
					int num3 = 0;
					byte[] array3 = new byte[4096];
					using (FileStream fileStream = File.Open(path, FileMode.Create))
					{
						while (num == 0 || num3 < num)
						{
							int num4 = 1024;
							if (num != 0 && num3 + num4 > num)
							{
								num4 = num - num3;
							}
							int num5 = stream.Read(array3, 0, num4);
							if (num5 <= 0)
							{
								break;
							}
							fileStream.Write(array3, 0, num5);
							num3 += num5;
						}
						fileStream.Close();
						stream.Close();
					}
					result.IsReady = false;
					result.Label = path;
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
			if (info.IsActive || info.Title.Length == 0 || info.Build == null)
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

		internal static bool ConfirmUpdate(BuildInfo info)
		{
			if (info.IsActive || info.Title.Length == 0 || info.Build == null)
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

		internal static void RunSetup(StatusInfo status, BuildInfo info)
		{
			if (status.IsReady)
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
					File.Delete(status.Label);
				}
				catch
				{
				}
				return;
			}
			try
			{
				Process.Start(status.Label);
				PathResolver.InitializeWithLogging();
			}
			catch (Exception)
			{
				MessageBoxResult messageBoxResult = MessageBox.Show("Error executing the update.", "YouTube Downloader Free", MessageBoxButton.OK, MessageBoxImage.Hand);
				try
				{
					File.Delete(status.Label);
				}
				catch
				{
				}
			}
		}

		internal static void RunSetup(StatusInfo status)
		{
			if (status.IsReady)
			{
				MessageBox.Show("Error installing the update.", "YouTube Downloader Free", MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}
			if (MessageBoxResult.Yes != MessageBox.Show("An error has occurred installing YouTube Downloader Free as a standard user. Administrative permissions are required. Would you like to install as an administrator?", "YouTube Downloader Free", MessageBoxButton.YesNo, MessageBoxImage.Exclamation))
			{
				try
				{
					File.Delete(status.Label);
				}
				catch
				{
				}
				return;
			}
			try
			{
				Process.Start(status.Label);
				PathResolver.InitializeWithLogging();
			}
			catch (Exception)
			{
				MessageBoxResult messageBoxResult = MessageBox.Show("Error executing the update.", "YouTube Downloader Free", MessageBoxButton.OK, MessageBoxImage.Hand);
				try
				{
					File.Delete(status.Label);
				}
				catch
				{
				}
			}
		}
	}
}
