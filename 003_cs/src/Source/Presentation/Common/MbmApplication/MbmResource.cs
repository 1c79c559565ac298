namespace Calvalin.Mbm
{
    public static partial class MbmPresentation
    {
        /// <summary>
        /// The message, customization and style of an application together, as the
        /// data context of a window.
        /// </summary>
        /// <typeparam name="TMessage">Type of the message.</typeparam>
        /// <typeparam name="TCustomization">Type of the customization.</typeparam>
        /// <typeparam name="TStyle">Type of the style.</typeparam>
        public class MbmResource<TMessage, TCustomization, TStyle>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="MbmResource{TMessage, TCustomization, TStyle}"/> class.
            /// </summary>
            public MbmResource(TMessage message, TCustomization customization, TStyle style)
            {
                Message = message;
                Customization = customization;
                Style = style;
            }

            public TMessage Message { get; private set; }

            public TCustomization Customization { get; private set; }

            public TStyle Style { get; private set; }
        }
    }
}
