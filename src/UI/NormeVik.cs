/*
 * Wraps MessageBox.Show so every box reads right to left when Utility reports a right-to-left
 * layout environment, and otherwise passes no options. The icon is always none and the first
 * button is the default.
 */
using System.Windows.Forms;

namespace SFAdministrationTool.UI
{
    public class NormeVik
    {
        public static DialogResult Show(string text)
        {
            // Casting 0 gives an empty MessageBoxOptions, meaning no extra option is set.
            MessageBoxOptions options = Utility.isLayoutRightToLeftEnv()? MessageBoxOptions.RtlReading: 0;
            return MessageBox.Show(text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, options);
        }

        public static DialogResult Show(string text, string caption)
        {
            MessageBoxOptions options = Utility.isLayoutRightToLeftEnv() ? MessageBoxOptions.RtlReading : 0;
            return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, options);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            MessageBoxOptions options = Utility.isLayoutRightToLeftEnv() ? MessageBoxOptions.RtlReading : 0;
            return MessageBox.Show(text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, options);
        }
    }
}
