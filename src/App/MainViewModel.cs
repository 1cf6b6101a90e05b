/*
 * Holds the main window's bindable state (the video list, quality options, save folder, URL text
 * and total speed) and the commands the view triggers. Apart from totalSpeed and the lazily built
 * command fields, all backing data sits in static fields, so the list, folder and URL are shared
 * process-wide. GetInstance hands out one instance, created on the first call. Each setter raises
 * PropertyChanged only when the value actually changes, and the property names come from
 * StringConstants. The commands pass their work on to VideoCommands, DownloadScheduler,
 * PathResolver and UpdateChecker instead of doing it here.
 */
namespace App {

    sealed 
        class MainViewModel: System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// VideoList, Videos and Items all return this same collection. DeleteVideo and ClearAll
        /// remove items from it directly, and the collection raises its own change events, so the
        /// view updates without PropertyChanged.
        /// </summary>
        private static System.Collections.ObjectModel.ObservableCollection<YouViewer.VideoInfoViewModel> videoList;
        
        private static System.Collections.Generic.List<VideoQualityOption> videoQualityList;
        
        private static VideoQualityOption selectedVideoQuality;
        
        private static string saveTo;
        
        private static string urlToAdd;
        
        private int totalSpeed;
        
        /// <summary>
        /// In this class only the static constructor assigns this. TogglePausePlay reads it to
        /// decide whether to start or stop the workers.
        /// </summary>
        internal static bool isPlay;
        
        /// <summary>
        /// These three command fields start null and are filled on the first read of DeleteCommand,
        /// UpdateCommand or NavigateCommand, after which the same command object is returned.
        /// </summary>
        private RelayCommand onDeleteClickCommand;
        
        private RelayCommand onUpdateCommand;
        
        private RelayCommand onNavigateCommand;
        
        private static MainViewModel instance;

        [field: System.NonSerialized()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Builds the six commands that exist from the start. Each one's second RelayCommand
        /// argument is a bool, produced by comparing a CodeMapper.Resolve result with zero.
        /// </summary>
        private MainViewModel() {
            AddVideoCommand = new RelayCommand(AddVideo, CodeMapper.Resolve(4676) != 0);
            SaveToCommand = new RelayCommand(SelectSaveFolder, CodeMapper.Resolve(4680) != 0);
            ExploreCommand = new RelayCommand(ExploreSaveFolder, CodeMapper.Resolve(4684) != 0);
            ClearAllCommand = new RelayCommand(ClearAll, CodeMapper.Resolve(4688) != 0);
            ExitCommand = new RelayCommand(Exit, CodeMapper.Resolve(4692) != 0);
            PausePlayToggleCommand = new RelayCommand(TogglePausePlay, CodeMapper.Resolve(4696) != 0);
        }

        /// <summary>
        /// Runs once before the type is first used. It starts with an empty video list, quality
        /// options from AppSettings, a save folder from PathResolver, no selected quality and an
        /// empty URL.
        /// </summary>
        static MainViewModel() {
            videoList = new System.Collections.ObjectModel.ObservableCollection<YouViewer.VideoInfoViewModel>();
            videoQualityList = AppSettings.BuildNavigationItems();
            selectedVideoQuality = null;
            saveTo = PathResolver.ResolveDataFolder();
            urlToAdd = "";
            isPlay = CodeMapper.Resolve(4700) != 0;
            instance = null;
        }

        public System.Collections.ObjectModel.ObservableCollection<YouViewer.VideoInfoViewModel> VideoList {
            get { 
                return videoList;
            }
            set {
                // The comparison is by reference, so assigning the same collection instance raises
                // nothing, while a different collection with equal contents still notifies.
                bool flag = false;
                if (videoList != value) {
                    flag = true;
                }
                videoList = value;
                // When no handler is subscribed the event is null, so this check skips raising it.
                if (flag && PropertyChanged != null) {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(StringConstants.Get(18004)));
                }
            }
        }

        internal System.Collections.ObjectModel.ObservableCollection<YouViewer.VideoInfoViewModel> Videos { get { return VideoList; } }

        public System.Collections.ObjectModel.ObservableCollection<YouViewer.VideoInfoViewModel> Items { get { return VideoList; } }

        /// <summary>
        /// Every read builds a new view over the shared option list, grouped by a property name
        /// taken from StringConstants. As a result, current-item or sort state is not kept between
        /// reads.
        /// </summary>
        public static System.Collections.IEnumerable VideoQualityListCollectionView {
            get {
                System.Windows.Data.ListCollectionView listCollectionView = new System.Windows.Data.ListCollectionView(videoQualityList);
                listCollectionView.GroupDescriptions.Add(
                    new System.Windows.Data.PropertyGroupDescription(StringConstants.Get(17809)));
                return listCollectionView;
            }
        }

        public VideoQualityOption SelectedVideoQuality {
            get { 
                return selectedVideoQuality;
            }
            set {
                bool flag = false;
                // VideoQualityOption defines no equality operator, so this is a reference
                // comparison.
                if (selectedVideoQuality != value) {
                    flag = true;
                }
                selectedVideoQuality = value; 
                if (flag && PropertyChanged != null) {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(StringConstants.Get(18023)));
                }
            }
        }

        public string SaveTo {
            get { 
                return saveTo;
            }
            set {
                bool flag = false;
                // String inequality compares contents, so assigning an equal string raises no
                // event.
                if (saveTo != value) {
                    flag = true;
                }
                saveTo = value;
                if (flag && PropertyChanged != null) {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(StringConstants.Get(17942)));
                }
            }
        }

        internal string OutputFolder { get { return SaveTo; } }

        public string UrlToAdd {
            get { 
                return urlToAdd;
            }
            set {
                bool flag = false;
                if (urlToAdd != value)
                {
                    flag = true;
                }
                urlToAdd = value; 
                if (flag && PropertyChanged != null) {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(StringConstants.Get(18064)));
                }
            }
        }

        /// <summary>
        /// Writes go through UrlToAdd, so setting this alias still raises the change event.
        /// </summary>
        internal string UrlText { get { return UrlToAdd; } set { UrlToAdd = value; } }

        /// <summary>
        /// The backing field is per instance, unlike the other properties, so it is kept only on
        /// the instance returned by GetInstance.
        /// </summary>
        public int TotalSpeed {
            get { 
                return totalSpeed;
            }
            set {
                bool flag = false;
                if (totalSpeed != value)
                {
                    flag = true;
                }
                totalSpeed = value; 
                if (flag && PropertyChanged != null) {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(StringConstants.Get(18081)));
                }
            }
        }

        public RelayCommand AddVideoCommand {
            get; 
            private set;
        }

        private static async void AddVideo() 
        {
            VideoCommands.StartLookup();
        }

        public static RelayCommand PausePlayToggleCommand {
            get;
            private set;
        }

        /// <summary>
        /// The argument must be a boxed bool. False starts the workers only when isPlay is false,
        /// and true stops them only when isPlay is true. For example, TogglePausePlay(true) with
        /// isPlay false does nothing.
        /// </summary>
        private static void TogglePausePlay(object a) {
            if (!(bool)a) {
                if (!isPlay) {
                    DownloadScheduler.StartWorkers();
                }
            } else {
                if (isPlay) {
                    DownloadScheduler.StopWorkers();
                }
            }
        }

        public RelayCommand SaveToCommand {
            get; 
            private set;
        }

        private void SelectSaveFolder() {
            // The using block disposes the dialog once the path has been read.
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog()) {
                System.Windows.Forms.DialogResult result = dialog.ShowDialog();
                // The dialog result is not consulted, so the selected path alone decides. An empty
                // path leaves SaveTo as it was; any other path goes through the setter and
                // notifies.
                string folderName = dialog.SelectedPath;
                if (!string.IsNullOrEmpty(folderName)) {
                    SaveTo = dialog.SelectedPath;
                }
            }
        }

        public RelayCommand ExploreCommand {
            get; 
            private set;
        }

        /// <summary>
        /// Starts a process whose file name comes from StringConstants, with the current save
        /// folder as its argument text.
        /// </summary>
        private void ExploreSaveFolder() {
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = StringConstants.Get(18102);
            startInfo.Arguments = SaveTo;
            System.Diagnostics.Process.Start(startInfo);
        }

        public RelayCommand DeleteCommand {
            get {
                return onDeleteClickCommand ?? (onDeleteClickCommand = new RelayCommand(DeleteVideo, CodeMapper.Resolve(4664) != 0)); 
            }
        }

        /// <summary>
        /// A parameter that is not a VideoInfoViewModel, including null, is ignored, and removing
        /// an item that is not in the list changes nothing.
        /// </summary>
        private void DeleteVideo(object a) {
            if (a is YouViewer.VideoInfoViewModel) {
                YouViewer.VideoInfoViewModel videoInfoViewModel = (YouViewer.VideoInfoViewModel)a;
                videoList.Remove(videoInfoViewModel);
            }
        }

        public RelayCommand ClearAllCommand {
            get; 
            private set;
        }

        /// <summary>
        /// Removal takes two passes because removing from an ObservableCollection while enumerating
        /// it throws InvalidOperationException. Entries whose Status equals the StringConstants
        /// value by an ordinal, case-sensitive match are kept; every other entry is removed,
        /// including one with a null Status.
        /// </summary>
        private void ClearAll() {
            System.Collections.Generic.List<YouViewer.VideoInfoViewModel> toBeDeleted = new System.Collections.Generic.List<YouViewer.VideoInfoViewModel>();
            foreach (YouViewer.VideoInfoViewModel v in videoList) {
                if (!string.Equals(v.Status, StringConstants.Get(2760))) {
                    toBeDeleted.Add(v);
                }
            }

            foreach (YouViewer.VideoInfoViewModel v in toBeDeleted) {
                bool updated = videoList.Remove(v);
            }
            toBeDeleted.Clear();
        }

        public RelayCommand ExitCommand {
            get; 
            private set;
        }

        private void Exit() {
            PathResolver.InitializeApp();
        }

        public RelayCommand UpdateCommand {
            get { 
                return onUpdateCommand ?? (onUpdateCommand = new RelayCommand(CheckForUpdates, CodeMapper.Resolve(4668) != 0)); 
            }
        }

        private void CheckForUpdates() {
            UpdateChecker.StartUpdateFlow();
        }

        public RelayCommand NavigateCommand {
            get {
                return onNavigateCommand ?? (onNavigateCommand = new RelayCommand(Navigate, CodeMapper.Resolve(4672) != 0)); 
            }
        }

        /// <summary>
        /// The parameter is converted with as, so a non-string value reaches Process.Start as null.
        /// </summary>
        private void Navigate(object a) {
            System.Diagnostics.Process process = System.Diagnostics.Process.Start(a as string);
        }

        /// <summary>
        /// Created on the first call and reused afterwards. Because the data fields are static,
        /// later instances would see the same list and folder anyway.
        /// </summary>
        public static MainViewModel GetInstance() {
            if (instance == null) {
                instance = new MainViewModel();
            }

            return instance;
        }

    }
}
