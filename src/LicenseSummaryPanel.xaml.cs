using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace App
{
    public sealed partial class LicenseSummaryPanel : UserControl
    {
        public LicenseSummaryPanel()
        {
            Holder582.Invoke(this);
            Holder65.Invoke(this, new SummaryViewModel());
        }
    }
}
