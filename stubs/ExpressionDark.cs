// Stand-in for the ExpressionDark theme library, which no package registry here serves: only
// DarkMessageBox.Show, which shows the message in a plain WPF message box.
using System.Windows;

namespace ExpressionDark
{
    public static class DarkMessageBox
    {
        public static MessageBoxResult Show(string message)
        {
            return MessageBox.Show(message);
        }

        public static MessageBoxResult Show(string message, string caption)
        {
            return MessageBox.Show(message, caption);
        }
    }
}
