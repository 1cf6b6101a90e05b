// Stand-in for Modern UI for WPF (FirstFloor.ModernUI), which no package registry serves here:
// only the two controls the program's XAML uses, as plain WPF controls.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://firstfloorsoftware.com/ModernUI", "FirstFloor.ModernUI.Windows.Controls")]

namespace FirstFloor.ModernUI.Windows.Controls
{
    public class ModernTab : TabControl
    {
    }

    public class ModernButton : Button
    {
    }
}
