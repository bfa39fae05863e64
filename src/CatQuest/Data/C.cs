namespace CatQuest.Data
{
    /// <summary>
    /// Path constants. ASSETS_DIR starts the project paths of new assets; IMAGES_DIR starts the
    /// image paths that Resources.Load takes, relative to a Resources folder.
    /// </summary>
    public static class C
    {
        public const string ASSETS_DIR = "Assets/";
        public const string IMAGES_DIR = "Images/";
    }
}
