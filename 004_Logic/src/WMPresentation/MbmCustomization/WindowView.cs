/*
 * Wraps a WPF window so its size and a live VisualBrush of it can be bound as a preview, and so it
 * can be rendered to a bitmap. Init must run first: it shows the window, copies its size, builds
 * the brush and then minimizes the window out of the taskbar. CaptureScreen renders the window on
 * the application dispatcher at the stored size, and Dispose closes it.
 */
using System;
using Calvalin.Mbm.Model;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Threading;


namespace Calvalin.Mbm.ModelObject.Customization
{
    public class WindowView : ModelObjectBase
    {
        /// <summary>
        /// Set only by Init; CaptureScreen and Dispose need it to be non-null.
        /// </summary>
        Window m_window;

        double m_Height;
        public double Height { get { return m_Height; } set { m_Height = value; FirePropertyChanged("Height"); } }

        double m_Width;
        public double Width { get { return m_Width; } set { m_Width = value; FirePropertyChanged("Width"); } }

        VisualBrush m_Brush;
        public VisualBrush Brush { get { return m_Brush; } set { m_Brush = value; FirePropertyChanged("Brush"); } }

        bool m_IsVisible;
        public bool IsVisible { get { return m_IsVisible; } set { m_IsVisible = value; FirePropertyChanged("IsVisible"); } }

        public WindowView() {  }

        public void Init(Window w)
        {
            m_window = w;

            // The window is shown before its size is read and the brush is built, and it is
            // minimized only afterwards.
            w.Show();

            Height = w.Height;
            Width = w.Width;
            Brush = new VisualBrush(w);
            IsVisible = true;
            m_window.Topmost = false;
            m_window.ShowInTaskbar = false;
            m_window.WindowState = WindowState.Minimized;
        }

        public BitmapSource CaptureScreen()
        {
            Visual target = m_window as Visual;
            // The double sizes are truncated, so a width of 320.7 renders 320 pixels wide.
            return CaptureScreen(target, (int)Width, (int)Height);
        }

        /// <summary>
        /// Captures a screen shot
        /// </summary>
        /// <param name="target">the visual object to capture</param>
        /// <param name="p_height">the hight of the captured screen</param>
        /// <param name="p_width">the width of the captured screen</param>
        /// <returns>a BitmapSurce containing the captured screen</returns>
        public BitmapSource CaptureScreen(Visual target, int p_width, int p_height)
        {
            RenderTargetBitmap renderBitmap = null;

            // The calling thread waits 300 ms before the render is queued.
            Thread.Sleep(300);

            // Invoke runs synchronously at Background priority, below layout and rendering work,
            // so renderBitmap is assigned before this method returns.
            Application.Current.Dispatcher.Invoke(
                            DispatcherPriority.Background,
                        (ThreadStart)delegate()
                        {
                            try
                            {
                                m_window.InvalidateVisual();
                                m_window.UpdateLayout();
                                Rect bounds = VisualTreeHelper.GetDescendantBounds(target);
                                // At 96 DPI one pixel equals one device-independent unit.
                                renderBitmap = new RenderTargetBitmap(p_width, p_height, 96.0, 96.0, PixelFormats.Pbgra32);
                                renderBitmap.Render(target);

                                m_window.InvalidateVisual();
                                m_window.UpdateLayout();

                            }
                            catch (Exception e)
                            {
                                // On failure the exception is logged and the method returns null.
                                Calvalin.Mbm.MbmFramework.Debug.LogException(e, "Could not create and save image.", "");
                            }
                        });
            return renderBitmap;

        }


        /// <summary>
        /// Closes the wrapped window; this requires that Init has run.
        /// </summary>
        public void Dispose()
        {
            m_window.Close();

        }

        #region Overrides for ModelObjectBase

        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Empty override method
        /// </summary>
        /// <param name="message"></param>
        protected override void HandleCommandExecute(string message) { }

        #endregion

    }
}
