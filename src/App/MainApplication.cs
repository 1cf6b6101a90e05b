namespace App {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.CodeDom.Compiler;
    using System.Windows.Markup;
    
    
    /// <summary>
    /// App
    /// </summary>
    public sealed class MainApplication : System.Windows.Application, IListValidator, System.Windows.Markup.IComponentConnector {
        
        private bool _contentLoaded;
        
        /// <summary>
        /// App
        /// </summary>
        public MainApplication() {
        }
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThreadAttribute()]
        public static void Main() {
            StartupBootstrap.Initialize();
            ConfigLoader.Load();
            if (SingleInstance<MainApplication>.InitializeAsFirstInstance(StringConstants.Get(1))) {
                MainApplication app = new MainApplication();
                app.InitializeComponent();
                app.Run();
                SingleInstance<MainApplication>.Cleanup();
            }
        }
        
        /// <summary>
        /// Validate
        /// </summary>
        public bool Validate(System.Collections.Generic.IList<string> args) {
            return CodeMapper.GetValue(0) != 0;
        }
        
        /// <summary>
        /// OnStartup
        /// </summary>
        private void OnStartup(object sender, StartupEventArgs e) {
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            #line 13 "..\..\..\App.xaml"
            this.StartupUri = new Uri(StringConstants.Get(74), ((System.UriKind)(CodeMapper.GetValue(4))));
            
            #line default
            #line hidden
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = CodeMapper.GetValue(8) != 0;
            System.Uri resourceLocater = new Uri(StringConstants.Get(105), ((System.UriKind)(CodeMapper.GetValue(12))));
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            _contentLoaded = CodeMapper.GetValue(16) != 0;
        }
    }
}
