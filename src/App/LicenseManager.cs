/*
 * Handles licensing at startup: it picks and imports a license file, creates the storage folders,
 * and decides between licensed use and a time-limited trial. CheckTrialStatus is the entry point.
 * If a file already exists at AppSettings.licenseFilePath, ApplyLicenseTerms loads and validates
 * it; otherwise the trial age is worked out from folder creation times and a server date. Results
 * go into shared static AppSettings fields such as installDate, internetDate, DaysSinceInstall and
 * UserName. On failure the user can either open LicenseWindow or go on to
 * PathResolver.InitializeApp.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using General.Security;
using MessageBox = System.Windows.MessageBox;

namespace App
{
	internal static class LicenseManager
	{
		/// <summary>
		/// Returns the selected path, or null when the dialog closes without OK.
		/// </summary>
		internal static string PickLicenseFile()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Title = StringConstants.Get(435);
			openFileDialog.Filter = StringConstants.Get(500);
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				return openFileDialog.FileName;
			}
			return null;
		}

		/// <summary>
		/// Copies the chosen file into the fixed license location, creating its folder first, then
		/// loads and validates that copy; the overwrite flag is false, so a file already at that
		/// location makes File.Copy throw before any validation.
		/// </summary>
		internal static License LoadLicense(string licenseFilePath)
		{
			License license = null;
			new FileInfo(AppSettings.licenseFilePath).Directory.Create();
			File.Copy(licenseFilePath, AppSettings.licenseFilePath, false);
			if (File.Exists(AppSettings.licenseFilePath))
			{
				license = AppSettings.LicenseReader.Load(AppSettings.licenseFilePath);
			}
			LicenseValidator.Validate(license, AppSettings.PublicKey, AppSettings.productName);
			// This confirmation is reached only if Validate returns without throwing.
			MessageBoxResult messageBoxResult = MessageBox.Show(StringConstants.Get(539), StringConstants.Get(612), MessageBoxButton.OK);
			return license;
		}

		/// <summary>
		/// Creates the folder if it is absent and returns the same path, so callers can use it
		/// inline.
		/// </summary>
		internal static string EnsureDirectory(string path1)
		{
			if (!Directory.Exists(path1))
			{
				DirectoryInfo directoryInfo = Directory.CreateDirectory(path1);
			}
			return path1;
		}

		/// <summary>
		/// Each folder gets its own try block, so one failure does not stop the others, and the
		/// errors are discarded.
		/// </summary>
		internal static void CreateStorageDirectories()
		{
			try
			{
				string text = EnsureDirectory(AppSettings.UserPath);
			}
			catch (Exception)
			{
			}
			try
			{
				string text3 = EnsureDirectory(AppSettings.LocalUserPath);
			}
			catch (Exception)
			{
			}
			try
			{
				string text4 = EnsureDirectory(AppSettings.CommonPath);
			}
			catch (Exception)
			{
			}
			try
			{
				if (!Directory.Exists(AppSettings.LegacyLicenseDir))
				{
					string text5 = EnsureDirectory(AppSettings.LegacyLicenseDir);
				}
			}
			catch (Exception)
			{
			}
		}

		internal static void CheckTrialStatus()
		{
			// An existing license file takes precedence over the trial checks, and the method
			// returns once it has been handled.
			if (File.Exists(AppSettings.licenseFilePath))
			{
				try
				{
					ApplyLicenseTerms();
				}
				catch (Exception)
				{
					// Validation failed: Cancel goes on to InitializeApp, and OK opens the license
					// window.
					MessageBoxResult messageBoxResult = MessageBox.Show(StringConstants.Get(653), StringConstants.Get(929), MessageBoxButton.OKCancel, MessageBoxImage.Error);
					if (messageBoxResult == MessageBoxResult.Cancel)
					{
						PathResolver.InitializeApp();
					}
					else
					{
						ShowLicenseWindow();
					}
				}
				return;
			}
			try
			{
				// The install date is the earliest creation time among the common, local user,
				// user and application folders; for example, if the application folder is the
				// oldest, its time wins. If reading any of them throws, the current time is used
				// instead.
				try
				{
					if (Directory.Exists(AppSettings.CommonPath))
					{
						AppSettings.installDate = Directory.GetCreationTime(AppSettings.CommonPath);
					}
					if (Directory.Exists(AppSettings.LocalUserPath))
					{
						DateTime creationTime = Directory.GetCreationTime(AppSettings.LocalUserPath);
						if (DateTime.Compare(creationTime, AppSettings.installDate) < 0)
						{
							AppSettings.installDate = creationTime;
						}
					}
					if (Directory.Exists(AppSettings.UserPath))
					{
						DateTime creationTime2 = Directory.GetCreationTime(AppSettings.UserPath);
						if (DateTime.Compare(creationTime2, AppSettings.installDate) < 0)
						{
							AppSettings.installDate = creationTime2;
						}
					}
					DateTime creationTime3 = Directory.GetCreationTime(AppDomain.CurrentDomain.BaseDirectory);
					if (DateTime.Compare(creationTime3, AppSettings.installDate) < 0)
					{
						AppSettings.installDate = creationTime3;
					}
				}
				catch
				{
					AppSettings.installDate = DateTime.Now;
				}
				// Local time stays as the fallback when the server request or parse below fails,
				// because the empty catch leaves this value unchanged.
				AppSettings.internetDate = DateTime.Now;
				try
				{
					TimeoutWebClient timeoutWebClient = new TimeoutWebClient();
					timeoutWebClient.Timeout = AppSettings.ServerDateTimeOut;
					string sDateTime = timeoutWebClient.Get_Time_By_Url(AppSettings.ServerDateURL);
					string[] array = sDateTime.Split(new char[1] { ' ' });
					// The response is split on spaces, and fields 3, 2 and 5 are read as year,
					// month and day.
					AppSettings.internetDate = new DateTime(int.Parse(array[3]), int.Parse(array[2]), int.Parse(array[5]));
				}
				catch (Exception)
				{
				}
				// Example: an install date 10 days before the server date, with daysFree at 30,
				// gives DaysSinceInstall 10. A negative count, where the install date is later
				// than the server date, is treated the same as an expired trial.
				TimeSpan timeSpan = AppSettings.internetDate - AppSettings.installDate;
				AppSettings.DaysSinceInstall = timeSpan.Days;
				if (AppSettings.DaysSinceInstall > AppSettings.daysFree || AppSettings.DaysSinceInstall < 0)
				{
					MessageBoxResult messageBoxResult2 = MessageBox.Show(StringConstants.Get(960), StringConstants.Get(1224), MessageBoxButton.OKCancel, MessageBoxImage.Error);
					if (messageBoxResult2 == MessageBoxResult.Cancel)
					{
						PathResolver.InitializeApp();
					}
					else
					{
						ShowLicenseWindow();
					}
				}
				else
				{
					// Shows the days left, 20 in the example above; Cancel opens the license
					// window while the trial continues.
					MessageBoxResult messageBoxResult3 = MessageBox.Show(StringConstants.Get(1251) + (AppSettings.daysFree - AppSettings.DaysSinceInstall) + StringConstants.Get(1320), StringConstants.Get(1580), MessageBoxButton.OKCancel, MessageBoxImage.Error);
					if (messageBoxResult3 == MessageBoxResult.Cancel)
					{
						ShowLicenseWindowInTrial();
					}
				}
			}
			catch
			{
				// Any other error in the trial check is reported, and startup then goes on to
				// InitializeApp.
				MessageBox.Show(StringConstants.Get(1615), StringConstants.Get(1751), MessageBoxButton.OK, MessageBoxImage.Error);
				PathResolver.InitializeApp();
			}
		}

		/// <summary>
		/// InitializeApp is called afterwards whether the window and license load succeed or fail.
		/// </summary>
		private static void ShowLicenseWindow()
		{
			try
			{
				LicenseWindow licenseWindow = new LicenseWindow();
				bool? result = licenseWindow.ShowDialog();
				ApplyLicenseTerms();
			}
			catch (Exception)
			{
				MessageBox.Show(StringConstants.Get(1778), StringConstants.Get(612), MessageBoxButton.OK, MessageBoxImage.Error);
			}
			PathResolver.InitializeApp();
		}

		/// <summary>
		/// Unlike ShowLicenseWindow, this does not call InitializeApp; on failure it only shows the
		/// trial days left.
		/// </summary>
		private static void ShowLicenseWindowInTrial()
		{
			try
			{
				LicenseWindow licenseWindow = new LicenseWindow();
				bool? result = licenseWindow.ShowDialog();
				ApplyLicenseTerms();
			}
			catch (Exception)
			{
				MessageBoxResult messageBoxResult = MessageBox.Show(StringConstants.Get(1901) + (AppSettings.daysFree - AppSettings.DaysSinceInstall) + StringConstants.Get(2028), StringConstants.Get(612), MessageBoxButton.OKCancel, MessageBoxImage.Error);
			}
		}

		/// <summary>
		/// Loads the installed license, validates it against the public key and product name, and
		/// stores the licensed user name in AppSettings.UserName. Callers catch any exception from
		/// it to choose their error path.
		/// </summary>
		internal static void ApplyLicenseTerms()
		{
			License license = null;
			license = AppSettings.LicenseReader.Load(AppSettings.licenseFilePath);
			LicenseValidator.Validate(license, AppSettings.PublicKey, AppSettings.productName);
			General.Security.LicenseAuthorization.LicenseTerms licenseTerms = license.LicenseTerms(AppSettings.PublicKey);
			AppSettings.UserName = licenseTerms.UserName;
		}
	}
}
