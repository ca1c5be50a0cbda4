namespace PublicLibrary.Model
{
    /// <summary>
    /// An item of Constants.BROWSERS_COMBOBOX.
    /// </summary>
    public class InstalledBrowser
    {
        /// <summary>
        /// The browser's word as in Constants.REQUEST_OPEN_URL_BY_*: ie, firefox, google, edge or 360.
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// What the combo box shows.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// The browser's executable.
        /// </summary>
        public string Path { get; set; }
    }
}
