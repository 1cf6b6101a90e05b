namespace App {
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// AboutSectionView
    /// </summary>
    public sealed class LicenseView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.RichTextBox LicenseText;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// AboutSectionView
        /// </summary>
        public LicenseView() {
            this.InitializeComponent();
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string loc = string.Concat(path, StringConstants.Get(398));
            RichTextLoader.Load(this.LicenseText, loc);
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
            _contentLoaded = CodeMapper.GetValue(40) != 0;
            System.Uri resourceLocater = new Uri(StringConstants.Get(291), ((System.UriKind)(CodeMapper.GetValue(44))));
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            int id = connectionId;
            if (id == CodeMapper.GetValue(48)) {
                this.LicenseText = ((System.Windows.Controls.RichTextBox)(target));
                return;
            }
            _contentLoaded = CodeMapper.GetValue(52) != 0;
        }
    }
}
