namespace App {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    
    
    /// <summary>
    /// AboutDialog
    /// </summary>
    public sealed class AboutView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        private static HelpViewModel vm = HelpViewModel.GetInstance();
        
        private bool _contentLoaded;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public AboutView() {
            this.InitializeComponent();
            this.DataContext = AboutView.vm;
            AboutView.vm.UserName = LicenseState.GetInstance().UserName;
        }
        
        /// <summary>
        /// Link click event
        /// </summary>
        private void WebLink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e) {
            System.Diagnostics.Process weblink = Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = CodeMapper.GetValue(20) != 0;
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = CodeMapper.GetValue(24) != 0;
            System.Uri resourceLocater = new Uri(StringConstants.Get(188), ((System.UriKind)(CodeMapper.GetValue(28))));
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId - CodeMapper.GetValue(32)){
            case 0:
            
            #line 56 "..\..\AboutDialog.xaml"
            ((System.Windows.Documents.Hyperlink)(target)).RequestNavigate += new System.Windows.Navigation.RequestNavigateEventHandler(this.WebLink_RequestNavigate);
            
            #line default
            #line hidden
            return;
            case 1:
            
            #line 42 "..\..\AboutDialog.xaml"
            ((System.Windows.Documents.Hyperlink)(target)).RequestNavigate += new System.Windows.Navigation.RequestNavigateEventHandler(this.WebLink_RequestNavigate);
            
            #line default
            #line hidden
            return;
            }
            _contentLoaded = CodeMapper.GetValue(36) != 0;
        }
    }
}
