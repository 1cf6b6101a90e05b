using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace App
{
    internal static class RichTextLoader
    {
        internal static void Load(RichTextBox box, string path)
        {
            LoadFlowDocument(box, path);
        }

        internal static void LoadFlowDocument(RichTextBox box, string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                new TextRange(box.Document.ContentStart, box.Document.ContentEnd).Load(stream, DataFormats.Rtf);
            }
        }
    }
}
