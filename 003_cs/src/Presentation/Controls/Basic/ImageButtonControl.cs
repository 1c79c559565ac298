/*
 * A Button whose content is a StackPanel holding one image and one text block, both chosen by the
 * Toggle flag: ImageTrue and TextTrue when it is true, ImageFalse and TextFalse when it is false.
 * The constructor fills in size and margin defaults through the dependency properties. The content
 * is then built once at EndInit and rebuilt on every change of Toggle. Each rebuild throws away
 * the old children and creates a fresh Image and TextBlock from the current property values. No
 * other property has a change callback, so a new value for any of them shows only at the next
 * rebuild.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Calvalin.Mbm.Controls
{
    public class ImageButtonControl : Button
    {
        #region Private data

        /// <summary>
        /// The button's Content for the control's whole lifetime; only its children are replaced on
        /// each rebuild.
        /// </summary>
        StackPanel panel;
        /// <summary>
        /// Becomes true once UpDateImageAndText has run, so EndInit does not build the content a
        /// second time after an earlier Toggle change has already built it.
        /// </summary>
        bool initButton;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds only the empty panel and the defaults. The image and text are added later because
        /// values set in markup are not yet applied while the constructor runs.
        /// </summary>
        public ImageButtonControl()
            : base()
        {
            // Create pararent container
            panel = new StackPanel();

            // Set up default properties
            SetDefaultProperties();

            // Add pararent container as content
            this.Content = panel;
        }

        /// <summary>
        /// Writes the defaults through the dependency properties, so values set later in markup or
        /// code replace them: 16 by 16 images, device-pixel snapping, and margins that leave space
        /// on the left.
        /// </summary>
        private void SetDefaultProperties()
        {
            // The orientation set here is overwritten by StackPanelOrientation as soon as the
            // content is built.
            panel.Orientation = Orientation.Horizontal;
            panel.HorizontalAlignment = HorizontalAlignment.Left;
            ImageWidth = 16;
            ImageHeight = 16;
            ImageSnapsToDevicePixels = true;
            ImageMargin = new Thickness(10, 0, 0, 0);
            TextMargin = new Thickness(10, 5, 5, 5);
        }

        #endregion

        /// <summary>
        /// Called when all snytaxic decorations has been applied to control
        /// </summary>
        public override void EndInit()
        {
            // The base runs first, so initialization is complete before the children are built
            // from the property values.
            base.EndInit();
            // Skipped when a Toggle change during loading has already built the content.
            if (!initButton)
                UpDateImageAndText();
        }

        /// <summary>
        /// Rebuilds the content from scratch. It is reached from EndInit and from the Toggle change
        /// callback, whichever comes first.
        /// </summary>
        private void UpDateImageAndText()
        {
            initButton = true; // Set flag showing that this method has been run once
            Image buttonImage;
            TextBlock buttonText;

            // Clear old Image and Text Blocks from panel
            panel.Children.Clear();

            // Reapplies the orientation property on every rebuild, replacing the horizontal value
            // set at construction.
            panel.Orientation = StackPanelOrientation;

            // Add Image From ToggleImages
            buttonImage = GetImage();
            // Add TextBlock From ToggleText
            buttonText = GetTextBlock();

            // The image and the text follow the same flag. For example, Toggle true shows
            // ImageTrue beside TextTrue, and a null image source leaves the Image blank.
            if (Toggle)
            {
                buttonImage.Source = ImageTrue;
                buttonText.Text = TextTrue;
            }
            else
            {
                buttonImage.Source = ImageFalse;
                buttonText.Text = TextFalse;
            }

            // The image is added before the text, so a horizontal panel shows the picture on the
            // left and a vertical panel shows it on top.
            panel.Children.Add(buttonImage);
            panel.Children.Add(buttonText);
        }

        /// <summary>
        /// Creates a new Image on every call, sized and spaced from the current dependency property
        /// values.
        /// </summary>
        private Image GetImage()
        {
            return new Image()
            {
                Width = ImageWidth,
                Height = ImageHeight,
                SnapsToDevicePixels = ImageSnapsToDevicePixels,
                Margin = ImageMargin
            };
        }

        private TextBlock GetTextBlock()
        {
            TextBlock tb = new TextBlock();
            tb.Margin = TextMargin;
            // A size of zero or less counts as unset and leaves the TextBlock's inherited font
            // size in place.
            if (TextFontSize > 0)
                tb.FontSize = TextFontSize;
            tb.FontWeight = TextFontWeight;
            return tb;
        }

        #region Properties

        /// <summary>
        /// Binds two-way by default, so a markup binding written without a mode also pushes values
        /// set on the control back to its source. The callback rebuilds the content on each change.
        /// </summary>
        public static readonly DependencyProperty ToggleProperty =
            DependencyProperty.Register(
            "Toggle",
            typeof(Boolean),
            typeof(ImageButtonControl),
            new FrameworkPropertyMetadata()
            {
                DefaultValue = false,
                IsNotDataBindable = false,
                BindsTwoWayByDefault = true,
                PropertyChangedCallback = new PropertyChangedCallback(OnToggleChanged)
            }
        );
        public bool Toggle
        {
            get { return (bool)GetValue(ToggleProperty); }
            set { SetValue(ToggleProperty, value); }
        }
        /// <summary>
        /// Runs on every value change, including one made while the control is still loading, which
        /// is then the first build.
        /// </summary>
        private static void OnToggleChanged(
          DependencyObject sender,
          DependencyPropertyChangedEventArgs e)
        {
            ImageButtonControl imageButton = (ImageButtonControl)sender;
            imageButton.UpDateImageAndText();
        }



        /// <summary>
        /// Text shown while Toggle is true; it defaults to empty.
        /// </summary>
        public static readonly DependencyProperty TextTrueProperty =
            DependencyProperty.Register(
                "TextTrue",
                typeof(String),
                typeof(ImageButtonControl),
                new UIPropertyMetadata(string.Empty));
        public string TextTrue
        {
            get { return (string)GetValue(TextTrueProperty); }
            set { SetValue(TextTrueProperty, value); }
        }


        /// <summary>
        /// Image shown while Toggle is true; with no source set the Image stays blank.
        /// </summary>
        public static readonly DependencyProperty ImageTrueProperty =
            DependencyProperty.Register("ImageTrue",
            typeof(ImageSource),
            typeof(ImageButtonControl),
            new UIPropertyMetadata(null));
        public ImageSource ImageTrue
        {
            get { return (ImageSource)GetValue(ImageTrueProperty); }
            set { SetValue(ImageTrueProperty, value); }
        }

        /// <summary>
        /// Text shown while Toggle is false; it defaults to empty.
        /// </summary>
        public static readonly DependencyProperty TextFalseProperty =
            DependencyProperty.Register(
                "TextFalse",
                typeof(String),
                typeof(ImageButtonControl),
                new UIPropertyMetadata(string.Empty));
        public string TextFalse
        {
            get { return (string)GetValue(TextFalseProperty); }
            set { SetValue(TextFalseProperty, value); }
        }

        public static readonly DependencyProperty ImageFalseProperty =
            DependencyProperty.Register("ImageFalse",
            typeof(ImageSource),
            typeof(ImageButtonControl),
            new UIPropertyMetadata(null));
        public ImageSource ImageFalse
        {
                        get { return (ImageSource)GetValue(ImageFalseProperty); }
            set { SetValue(ImageFalseProperty, value); }
        }
            
        /// <summary>
        /// Read only when an Image is created, so a change takes effect at the next rebuild. The
        /// same holds for the height, margin and snapping properties below.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty =
            DependencyProperty.Register("ImageWidth",
            typeof(Double),
            typeof(ImageButtonControl),
            new UIPropertyMetadata(null));
        public Double ImageWidth
        {
            get { return (Double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public static readonly DependencyProperty ImageHeightProperty =
            DependencyProperty.Register("ImageHeight",
            typeof(Double),
            typeof(ImageButtonControl),
            new UIPropertyMetadata(null));
        public Double ImageHeight
        {
            get { return (Double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        public static readonly DependencyProperty ImageMarginProperty =
            DependencyProperty.Register("ImageMargin",
            typeof(Thickness),
            typeof(ImageButtonControl),
            new UIPropertyMetadata(null));
        public Thickness ImageMargin
        {
            get { return (Thickness)GetValue(ImageMarginProperty); }
            set { SetValue(ImageMarginProperty, value); }
        }

        public static readonly DependencyProperty ImageSnapsToDevicePixelsProperty =
            DependencyProperty.Register("ImageSnapsToDevicePixels",
            typeof(Boolean),
            typeof(ImageButtonControl),
            new UIPropertyMetadata(null));
        public Boolean ImageSnapsToDevicePixels
        {
            get { return (Boolean)GetValue(ImageSnapsToDevicePixelsProperty); }
            set { SetValue(ImageSnapsToDevicePixelsProperty, value); }
        }

        public static readonly DependencyProperty TextMarginProperty =
            DependencyProperty.Register("TextMargin",
            typeof(Thickness),
            typeof(ImageButtonControl),
            new UIPropertyMetadata(null));
        public Thickness TextMargin
        {
            get { return (Thickness)GetValue(TextMarginProperty); }
            set { SetValue(TextMarginProperty, value); }
        }

        public static readonly DependencyProperty TextForegroundProperty =
            DependencyProperty.Register("TextForeground",
            typeof(Brush),
            typeof(ImageButtonControl),
            new UIPropertyMetadata(null));
        public System.Windows.Media.Brush TextForeground
        {
            get { return (Brush)GetValue(TextForegroundProperty); }
            set { SetValue(TextForegroundProperty, value); }
        }

        /// <summary>
        /// Used only when it is above zero; see GetTextBlock.
        /// </summary>
        public static readonly DependencyProperty TextFontSizeProperty =
            DependencyProperty.Register("TextFontSize",
            typeof(Double),
            typeof(ImageButtonControl),
            new UIPropertyMetadata(null));
        public Double TextFontSize
        {
            get { return (Double)GetValue(TextFontSizeProperty); }
            set { SetValue(TextFontSizeProperty, value); }
        }

        public static readonly DependencyProperty TextFontFamilyProperty =
            DependencyProperty.Register("TextFontFamily",
            typeof(FontFamily),
            typeof(ImageButtonControl),
            new UIPropertyMetadata(null));
        public FontFamily TextFontFamily
        {
            get { return (FontFamily)GetValue(TextFontFamilyProperty); }
            set { SetValue(TextFontFamilyProperty, value); }
        }

        public static readonly DependencyProperty TextFontWeightProperty =
            DependencyProperty.Register("TextFontWeight",
            typeof(FontWeight),
            typeof(ImageButtonControl),
            new UIPropertyMetadata(null));
        public FontWeight TextFontWeight
        {
            get { return (FontWeight)GetValue(TextFontWeightProperty); }
            set { SetValue(TextFontWeightProperty, value); }
        }

        /// <summary>
        /// Applied to the panel at every rebuild.
        /// </summary>
        public static readonly DependencyProperty StackPanelOrientationProperty =
            DependencyProperty.Register("StackPanelOrientation",
            typeof(Orientation),
            typeof(ImageButtonControl),
            new UIPropertyMetadata(null));
        public Orientation StackPanelOrientation
        {
            get { return (Orientation)GetValue(StackPanelOrientationProperty); }
            set { SetValue(StackPanelOrientationProperty, value); }
        }

        #endregion
    }
}
