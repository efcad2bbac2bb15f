/*
 * Offers static message-box entry points that take a title, content text, button set and image.
 * Show builds a LandMessageBoxModel and discards it, while both ShowResult overloads build one and
 * return its MbResult.
 */
namespace torlaRia.Main
{
    public class LandMessageBoxModel
    {

        public System.Windows.MessageBoxResult MbResult
        {
            set { _mbResult = value; }
            get { return _mbResult; }
        }
        /// <summary>
        /// MbResult reports MessageBoxResult.None until something assigns it, since this
        /// initializer is its only starting value.
        /// </summary>
        private System.Windows.MessageBoxResult _mbResult = System.Windows.MessageBoxResult.None;

        public LandMessageBoxModel(string title, string content, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage image, System.Windows.MessageBoxResult none)
        {

        }

        public static void Show(string title, string content, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage image)
        { 
            LandMessageBoxModel tView = new LandMessageBoxModel(title, content, button, image, System.Windows.MessageBoxResult.None);
        }
      
        public static System.Windows.MessageBoxResult ShowResult(string title, string content, System.Windows.MessageBoxButton button,
                                      System.Windows.MessageBoxImage image)
        {
            // Forwards to the five-argument overload with MessageBoxResult.None as the default
            // result.
            return ShowResult(title, content, button, image, System.Windows.MessageBoxResult.None);
        }

        public static System.Windows.MessageBoxResult ShowResult(string title, string content, System.Windows.MessageBoxButton button,
                                       System.Windows.MessageBoxImage image, System.Windows.MessageBoxResult defaultResult)
        {
            LandMessageBoxModel tView = new LandMessageBoxModel(title, content, button, image, defaultResult);
         
            // The result is read from the instance right after construction, with no step in
            // between.
            return tView.MbResult;
        }
    }
}
