// Test double for System.Windows.MessageBox (WPF, which does not load under Mono), as FileManager (004) calls it:
// the error text goes to standard error instead of a window.
namespace System.Windows
{
    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            Console.Error.WriteLine(messageBoxText);
        }
    }
}
