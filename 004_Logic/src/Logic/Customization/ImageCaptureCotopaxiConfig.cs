namespace Calvalin.Mbm.ModelComponent.Customization
{
    /// <summary>
    /// Where the screen shots of the customization tool are saved.
    /// </summary>
    static class ImageCaptureCotopaxiConfig
    {
        /// <summary>
        /// The folder the WM and GPS image folders are created in.
        /// </summary>
        public static string ImageFolderPath { get; set; }
    }
}
