/*
 * Loads a rich-text document from a file beside the executing assembly into the LicenseText
 * control when the view is created.
 */
using System.IO;
using System.Reflection;
using System.Windows.Controls;

namespace App
{
	public sealed partial class LicenseTextView : UserControl
	{
		public LicenseTextView()
		{
			InitializeComponent();
			string location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string flowDocumentFile = Path.Combine(location, StringConstants.Get(2156));
			RichTextLoader.LoadFlowDocument(LicenseText, flowDocumentFile);
		}
	}
}
