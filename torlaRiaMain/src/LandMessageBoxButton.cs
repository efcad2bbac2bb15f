namespace torlaRia.Main
{
    /// <summary>
    /// A custom button of LandMessageBoxView: Content is the text the dialog's button shows.
    /// </summary>
    public class LandMessageBoxButton
    {
        public string Content { get; set; }
    }
}
