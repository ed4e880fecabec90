// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog of the Windows API Code
// Pack, which no registry serves. It hands on to WPF's own folder dialog.
using Microsoft.Win32;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        Ok,
        Cancel
    }

    /// <summary>
    /// The program only picks folders, so IsFolderPicker is kept but not needed.
    /// </summary>
    public class CommonOpenFileDialog
    {
        public bool IsFolderPicker { get; set; }
        public string DefaultDirectory { get; set; }
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            var dialog = new OpenFolderDialog { InitialDirectory = DefaultDirectory };
            if (dialog.ShowDialog() != true)
            {
                return CommonFileDialogResult.Cancel;
            }
            FileName = dialog.FolderName;
            return CommonFileDialogResult.Ok;
        }
    }
}
