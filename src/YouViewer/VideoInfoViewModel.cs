/*
 * Holds the descriptive fields and download state of one video entry as a bindable, serializable
 * object. Every public property setter follows one pattern. It starts a flag from one
 * CodeMapper.Map result and replaces it with a second Map result when the new value differs from
 * the stored one. It then stores the value regardless, and raises PropertyChanged with a name
 * taken from StringConstants when the flag is set and a handler is attached. Internal properties
 * are alternate names that read or write through the public ones, so writes via them follow the
 * same notification rule.
 */
using System;
using System.ComponentModel;
using App;

namespace YouViewer
{
	[Serializable]
	internal sealed class VideoInfoViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Backing fields, written either through their property setters or directly by the
		/// constructors.
		/// </summary>
		private string                       title;

		private string                       videoID;

		private string                       videoUrl;

		private string                       downloadUrl;

		private string                       format;

		private string                       resolution;

		private string                       duration;

		/// <summary>
		/// Held as a long so values above int.MaxValue (2,147,483,647) fit.
		/// </summary>
		private long                         size;

		private int                          progress;

		private string                       status;

		private string                       index;

		private int                          speed;

		private int                          retryCount;

		private string                       saveTo;

		private string                       fileName;

		private bool                         canDelete;

		/// <summary>
		/// Excluding the event's backing field keeps subscribers out of the serialized data, so a
		/// deserialized object starts with no handlers until something subscribes again.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				// The value is stored even when the flag is false; only the event depends on the
				// flag. Setting Title from "a" to "b" takes the second Map result, while setting
				// "a" again keeps the first.
				bool flag = CodeMapper.Map(4468) != 0;
				// != on strings compares content, not references, so an equal but distinct string
				// instance counts as unchanged.
				if (title != value)
				{
					flag = CodeMapper.Map(4472) != 0;
				}
				title = value;
				if (flag)
				{
					// Checking for null first avoids invoking an event with no subscribers, which
					// would throw NullReferenceException.
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17743)));
					}
				}
			}
		}

		public string VideoID
		{
			get
			{
				return videoID;
			}
			set
			{
				bool flag = CodeMapper.Map(4476) != 0;
				if (videoID != value)
				{
					flag = CodeMapper.Map(4480) != 0;
				}
				videoID = value;
				if (flag && PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17754)));
				}
			}
		}

		/// <summary>
		/// Read-only alias of VideoID; it has no setter, so writes must go through VideoID.
		/// </summary>
		internal string VideoId { get { return VideoID; } }

		public string VideoUrl
		{
			get
			{
				return videoUrl;
			}
			set
			{
				bool flag = CodeMapper.Map(4484) != 0;
				if (videoUrl != value)
				{
					flag = CodeMapper.Map(4488) != 0;
				}
				videoUrl = value;
				if (flag && PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17769)));
				}
			}
		}

		/// <summary>
		/// Write-only alias: the assigned string passes through the VideoUrl setter, so the
		/// VideoUrl notification follows the same flag rule.
		/// </summary>
		internal string StreamInfo { set { VideoUrl = value; } }

		public string DownloadUrl
		{
			get
			{
				return downloadUrl;
			}
			set
			{
				bool flag = CodeMapper.Map(4492) != 0;
				if (downloadUrl != value)
				{
					flag = CodeMapper.Map(4496) != 0;
				}
				downloadUrl = value;
				if (flag && PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17786)));
				}
			}
		}

		public string Format
		{
			get
			{
				return format;
			}
			set
			{
				bool flag = CodeMapper.Map(4500) != 0;
				if (format != value)
				{
					flag = CodeMapper.Map(4504) != 0;
				}
				format = value;
				if (flag && PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17809)));
				}
			}
		}

		/// <summary>
		/// Read-only alias returning Format unchanged.
		/// </summary>
		internal string Extension { get { return Format; } }

		public string Resolution
		{
			get
			{
				return resolution;
			}
			set
			{
				bool flag = CodeMapper.Map(4508) != 0;
				if (resolution != value)
				{
					flag = CodeMapper.Map(4512) != 0;
				}
				resolution = value;
				if (flag && PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17822)));
				}
			}
		}

		/// <summary>
		/// Read-only alias returning Resolution unchanged.
		/// </summary>
		internal string Quality { get { return Resolution; } }

		public string Duration
		{
			get
			{
				return duration;
			}
			set
			{
				bool flag = CodeMapper.Map(4516) != 0;
				if (duration != value)
				{
					flag = CodeMapper.Map(4520) != 0;
				}
				duration = value;
				if (flag && PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17843)));
				}
			}
		}

		public long Size
		{
			get
			{
				return size;
			}
			set
			{
				bool flag = CodeMapper.Map(4524) != 0;
				// Long values compare numerically here, unlike the string properties.
				if (size != value)
				{
					flag = CodeMapper.Map(4528) != 0;
				}
				size = value;
				if (flag && PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17860)));
				}
			}
		}

		/// <summary>
		/// Both accessors forward to Size, so writes through TotalSize use Size's notification
		/// rule.
		/// </summary>
		internal long TotalSize { get { return Size; } set { Size = value; } }

		public int Progress
		{
			get
			{
				return progress;
			}
			set
			{
				bool flag = CodeMapper.Map(4532) != 0;
				if (progress != value)
				{
					flag = CodeMapper.Map(4536) != 0;
				}
				progress = value;
				if (flag)
				{
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17869)));
					}
				}
			}
		}

		public string Status
		{
			get
			{
				return status;
			}
			set
			{
				bool flag = CodeMapper.Map(4540) != 0;
				if (status != value)
				{
					flag = CodeMapper.Map(4544) != 0;
				}
				status = value;
				if (flag && PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17886)));
				}
			}
		}

		/// <summary>
		/// True only when Status equals one particular StringConstants entry; a null Status gives
		/// false.
		/// </summary>
		internal bool running { get { return Status == StringConstants.GetString(2760); } }

		/// <summary>
		/// The assigned number is not read. Any assignment moves Status to another constant, but
		/// only while running is true; otherwise Status is left as it is. Because the write goes
		/// through the Status setter, a notification may follow.
		/// </summary>
		internal int StatusCode { set { if (running) Status = StringConstants.GetString(6374); } }

		public string Index
		{
			get
			{
				return index;
			}
			set
			{
				bool flag = CodeMapper.Map(4548) != 0;
				if (index != value)
				{
					flag = CodeMapper.Map(4552) != 0;
				}
				index = value;
				if (flag && PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17899)));
				}
			}
		}

		/// <summary>
		/// Read-only alias returning Index.
		/// </summary>
		internal string FilePrefix { get { return Index; } }

		public int Speed
		{
			get
			{
				return speed;
			}
			set
			{
				bool flag = CodeMapper.Map(4556) != 0;
				if (speed != value)
				{
					flag = CodeMapper.Map(4560) != 0;
				}
				speed = value;
				if (flag && PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17910)));
				}
			}
		}

		public int RetryCount
		{
			get
			{
				return retryCount;
			}
			set
			{
				bool flag = CodeMapper.Map(4564) != 0;
				if (retryCount != value)
				{
					flag = CodeMapper.Map(4568) != 0;
				}
				retryCount = value;
				if (flag && PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17921)));
				}
			}
		}

		public string SaveTo
		{
			get
			{
				return saveTo;
			}
			set
			{
				bool flag = CodeMapper.Map(4572) != 0;
				if (saveTo != value)
				{
					flag = CodeMapper.Map(4576) != 0;
				}
				saveTo = value;
				if (flag && PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17942)));
				}
			}
		}

		/// <summary>
		/// Read-only alias returning SaveTo.
		/// </summary>
		internal string OutputFolder { get { return SaveTo; } }

		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				bool flag = CodeMapper.Map(4580) != 0;
				if (fileName != value)
				{
					flag = CodeMapper.Map(4584) != 0;
				}
				fileName = value;
				if (flag && PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17955)));
				}
			}
		}

		/// <summary>
		/// Both accessors forward to FileName, so writes through FilePath use FileName's
		/// notification rule.
		/// </summary>
		internal string FilePath { get { return FileName; } set { FileName = value; } }

		public bool CanDelete
		{
			get
			{
				return canDelete;
			}
			set
			{
				bool flag = CodeMapper.Map(4588) != 0;
				if (canDelete != value)
				{
					flag = CodeMapper.Map(4592) != 0;
				}
				canDelete = value;
				if (flag)
				{
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs(StringConstants.GetString(17972)));
					}
				}
			}
		}

		/// <summary>
		/// Writes the fields directly and bypasses the setters, so no PropertyChanged is raised
		/// while building. index is set to string.Empty first and then overwritten by the
		/// parameter, so a null argument ends as null, not empty.
		/// </summary>
		public VideoInfoViewModel(string title, string videoID, string format, string resolution, string saveTo, string index)
		{
			this.index = string.Empty;
			this.title = title;
			this.videoID = videoID;
			this.format = format;
			this.resolution = resolution;
			this.saveTo = saveTo;
			status = StringConstants.GetString(17991);
			retryCount = CodeMapper.Map(4596);
			progress = CodeMapper.Map(4600);
			canDelete = CodeMapper.Map(4604) != 0;
			this.index = index;
		}

		/// <summary>
		/// Same as the six-argument form but without an index, so Index stays string.Empty. The
		/// initial retryCount, progress and canDelete come from their own Map calls, separate from
		/// those of the other constructor.
		/// </summary>
		public VideoInfoViewModel(string title, string videoID, string format, string resolution, string saveTo)
		{
			this.index = string.Empty;
			this.title = title;
			this.videoID = videoID;
			this.format = format;
			this.resolution = resolution;
			this.saveTo = saveTo;
			status = StringConstants.GetString(17991);
			retryCount = CodeMapper.Map(4608);
			progress = CodeMapper.Map(4612);
			canDelete = CodeMapper.Map(4616) != 0;
		}
	}
}
