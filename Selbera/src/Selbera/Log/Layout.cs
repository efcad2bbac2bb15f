namespace Selbera.Log.Layouts
{
    /// <summary>A layout text with ${...} renderers (NLog syntax); a string converts to it.</summary>
    public class Layout
    {
        internal readonly NLog.Layouts.Layout Inner;

        private Layout(string text)
        {
            Inner = new NLog.Layouts.SimpleLayout(text);
        }

        public static implicit operator Layout(string text)
        {
            return text == null ? null : new Layout(text);
        }

        public override string ToString()
        {
            return Inner.ToString();
        }
    }
}
