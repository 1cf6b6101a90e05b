/*
 * Builds the panel from its markup and binds it to a new SummaryViewModel of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace App
{
    public sealed partial class LicenseSummaryPanel : UserControl
    {
        public LicenseSummaryPanel()
        {
            this.InitializeComponent();
            this.DataContext = new SummaryViewModel();
        }
    }
}
