// Stand-in for WPF's message box, for the tests only (WPF does not run on Linux): it shows
// nothing and answers with the result that the test sets in Respuesta.
namespace System.Windows
{
    public enum MessageBoxButton { YesNoCancel }
    public enum MessageBoxResult { Yes, No, Cancel }
    public static class MessageBox
    {
        public static MessageBoxResult Respuesta { get; set; } = MessageBoxResult.Cancel;
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return Respuesta;
        }
    }
}
