/*
 * Supplies the updater's application icon, tray icon and image. Each one is decoded from a
 * resource embedded in this assembly on first access and cached in a field for later calls. No
 * global resources are added, so the inherited GetGlobalResources() returns an empty dictionary,
 * while the base Style properties still come from the shared base dictionary.
 */
using System;
using System.Windows;
using System.IO;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Calvalin.Mbm.Updater.Style
{
    using Calvalin.Mbm.Theme;
    using System.Windows.Interop;

    public class UpdaterStyle : MbmStyleBase
    {
        #region Members

        System.Windows.Media.ImageSource mApplicationIcon;
        System.Drawing.Icon mApplicationTrayIcon;
        System.Windows.Media.ImageSource mApplicationImage;

        /// <summary>
        /// Names of the embedded resources looked up with GetManifestResourceStream; the icon
        /// resource feeds both ApplicationIcon and ApplicationTrayIcon.
        /// </summary>
        const string  IconPath = "Calvalin.Mbm.Resources.Updater.Updater.ico";
        const string ImagePath = "Calvalin.Mbm.Resources.Updater.Updater.png";

        #endregion

        #region Methods

        #region Constructor

        public UpdaterStyle()
        {
        }

        #endregion

        #region Icons

        public ImageSource ApplicationIcon
        {
            get
            {
                if (mApplicationIcon == null)
                {
                    Stream ImageStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(IconPath);
                    // Rewinds the stream before decoding; BitmapFrame decodes the WPF icon
                    // straight from the .ico stream.
                    ImageStream.Seek(0, System.IO.SeekOrigin.Begin);
                    mApplicationIcon = BitmapFrame.Create(ImageStream);
                }
                return mApplicationIcon;
            }
        }

        public System.Drawing.Icon ApplicationTrayIcon
        {
            get
            {
                if (mApplicationTrayIcon == null)
                {
                    Stream ImageStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(IconPath);
                    ImageStream.Seek(0, System.IO.SeekOrigin.Begin);
                    System.Drawing.Bitmap Srcbitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(ImageStream);
                    // The tray needs a System.Drawing.Icon, so the .ico is read as a GDI+ bitmap
                    // and turned into an icon through its icon handle.
                    mApplicationTrayIcon = System.Drawing.Icon.FromHandle(Srcbitmap.GetHicon());
                }
                return mApplicationTrayIcon;
            }
        }

        public ImageSource ApplicationImage
        {
            get
            {
                if (mApplicationImage == null)
                {
                    Stream ImageStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ImagePath);
                    ImageStream.Seek(0, System.IO.SeekOrigin.Begin);
                    System.Drawing.Image Img = System.Drawing.Image.FromStream(ImageStream);
                    // Decodes the PNG with GDI+, then copies its HBITMAP into a WPF BitmapSource;
                    // the stream is closed only after that copy.
                    mApplicationImage = Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)Img).GetHbitmap(),
                        System.IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    ImageStream.Close();
                }
                return mApplicationImage;
            }
        }

        #endregion

        #region MbmStyleBase Members

        /// <summary>
        /// Adds nothing, so the dictionary returned by GetGlobalResources() stays empty.
        /// </summary>
        protected override void GetGlobalResources(ref ResourceDictionary rd)
        {
        }

        #endregion

        #endregion
    }
}
