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
            DefaultHolder039.Call(this);
            Holder65.Call(this, AboutView.vm);
            Holder59.Invoke(AboutView.vm, Holder1122.Invoke(LicenseState.GetInstance()));
        }
        
        /// <summary>
        /// Link click event
        /// </summary>
        private void WebLink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e) {
            System.Diagnostics.Process weblink = Holder09.Call(InstanceHolder69.Call(SharedHolder43.Invoke(InstanceHolder78.Invoke(e))));
            SharedHolder070.Invoke(e, CodeMapper.GetValue(20) != 0);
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
            System.Uri resourceLocater = DefaultHolder050.Call(StringConstants.Get(188), ((System.UriKind)(CodeMapper.GetValue(28))));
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
