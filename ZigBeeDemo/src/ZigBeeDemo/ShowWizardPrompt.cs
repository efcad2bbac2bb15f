namespace ZigBeeDemo
{
    /// <summary>
    /// Declares a callback type that takes no arguments and returns nothing.
    /// </summary>
    public delegate void ShowWizardPrompt();
}
