/*
 * Serves debug-window styling to bindings: a data template from a packaged XAML dictionary, an
 * optional background image from the working folder, and an application icon decoded once from an
 * embedded resource.
 */
namespace Calvalin.Mbm.Debug.Style
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public class DbgStyle
    {
        private ImageSource mApplicationIcon;
        /// <summary>
        /// Loads a fresh ResourceDictionary from the pack URI on every read, so each access parses
        /// the XAML again.
        /// </summary>
        public DataTemplate TimeStampCellTemplate
        {
            get
            {
                var uri = new Uri(@"pack://application:,,,/Calvalin.Mbm.Presentation;component/Debug/Style/DbgStyle.xaml");
                var dictionary = new ResourceDictionary();
                dictionary.Source = uri;
                return (DataTemplate)dictionary["TimeStampCellTemplate"];
            }
        }

        public ImageSource Background
        {
            get
            {
                // The relative path resolves against the current working directory; without that
                // file the property yields null.
                if (System.IO.File.Exists(@"bakgrund.jpg"))
                {
                    var converter = new ImageSourceConverter();
                    return (ImageSource)converter.ConvertFromString(@"bakgrund.jpg");
                }
                return null;
            }
        }

        public ImageSource ApplicationIcon
        {
            get
            {
                // Decoded on first read and cached for later reads.
                if (mApplicationIcon == null)
                {
                    Stream resource = Assembly.GetExecutingAssembly().GetManifestResourceStream("Calvalin.Mbm.Resources.debug.ico");
                    resource.Seek(0, SeekOrigin.Begin);
                    mApplicationIcon = BitmapFrame.Create(resource);
                }
                return mApplicationIcon;
            }
        }
    }
}
