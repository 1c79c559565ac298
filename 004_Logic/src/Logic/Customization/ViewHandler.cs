/*
 * Holds the customization view state and the option lists that the settings screens bind to, and
 * forwards setup and teardown to the modem, positioning and messaging views. The brush,
 * font-weight, language and one-to-ten dictionaries are each built once on first read and then
 * cached. Changing Language pushes the new value into the three message classes before raising the
 * change notification. The modem, positioning and messaging views are looked up through
 * ModelComponentFactory on every access, and InitializeComponent and Dispose reach them only
 * through that lookup.
 */
namespace Calvalin.Mbm.ModelComponent.Customization
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Media;

    using Calvalin.Mbm.Debug;
    using Calvalin.Mbm.Enums;
    using Calvalin.Mbm.Message;

    
    /// <summary>
    /// Single instance, created on first access of Instance through the private constructor.
    /// </summary>
    class ViewHandler : ModelComponentBase
    {
        #region Properties
        private CustomizationUserState UserState { get { return ModelComponentFactory.GetInstance<CustomizationUserState>(); } }

        public ModemView Modem { get { return ModelComponentFactory.GetInstance<ModemView>(); } }

        public PositioningView Positioning { get { return ModelComponentFactory.GetInstance<PositioningView>(); } }

        public MessagingView Messaging { get { return ModelComponentFactory.GetInstance<MessagingView>(); } }

        Dictionary<string, Brush> mColors;
        public Dictionary<string, Brush> Colors
        {
            // The first read fills the cache and later reads return the same dictionary, so
            // entries added by callers persist.
            get
            {
                if (mColors == null)
                {
                    mColors = new Dictionary<string, Brush>();
                    // Brushes exposes only static properties, so GetValue is called with a null
                    // target; each key is the property name (for example "Red") mapped to that
                    // brush.
                    foreach (PropertyInfo pi in typeof(Brushes).GetProperties())
                    {
                        mColors.Add(pi.Name, (System.Windows.Media.Brush)pi.GetValue(null, null));
                    }
                }

                return mColors;
            }
        }

        Dictionary<string, FontWeight> mWeights;
        public Dictionary<string, FontWeight> Weights
        {
            get
            {
                if (mWeights == null)
                {
                    mWeights = new Dictionary<string, FontWeight>();
                    // Same reflection pattern as Colors, keyed by FontWeights property names such
                    // as "Bold".
                    foreach (PropertyInfo pi in typeof(FontWeights).GetProperties())
                    {
                        mWeights.Add(pi.Name, (System.Windows.FontWeight)pi.GetValue(null, null));
                    }
                }

                return mWeights;
            }
        }

        Dictionary<string, Enums.SupportedLanguages> mLanguages;
        public Dictionary<string, Enums.SupportedLanguages> Languages
        {
            get
            {
                if (mLanguages == null)
                {
                    mLanguages = new Dictionary<string, Enums.SupportedLanguages>();
                    foreach (Enums.SupportedLanguages l in Enum.GetValues(typeof(Enums.SupportedLanguages)))
                    {
                        // Uses the indexer rather than Add, so if two enum values map to the same
                        // language code the later one replaces the earlier instead of throwing.
                        mLanguages[MbmPresentation.MbmMessage.ModemMessage.GetLanguageCodeFromSupportedLanguage(l)] = l;
                    }
                }

                return mLanguages;
            }
        }

        SupportedLanguages m_language;
        public Enums.SupportedLanguages Language
        {
            get
            {
                return m_language;
            }

            set
            {
                // Assigning the current value does nothing, so no SetLanguage calls and no
                // PropertyChanged event are raised.
                if(value != m_language)
                {
                    m_language = value;
                    // The three message classes are updated before the notification, so handlers
                    // of "Language" already see the new language in all of them.
                    MbmPresentation.MbmMessage.ModemMessage.SetLanguage(m_language);
                    MbmPresentation.MbmMessage.MessagingMessage.SetLanguage(m_language);
                    MbmPresentation.MbmMessage.PositioningMessage.SetLanguage(m_language);

                    this.FirePropertyChanged("Language");
                }
            }
        }
               
        Dictionary<string, int> mRangeOnetoTen;
        public Dictionary<string, int> RangeOnetoTen
        {
            get
            {
                if (mRangeOnetoTen == null)
                {
                    // Keys are the display strings "1" to "10", each mapped to its integer value.
                    mRangeOnetoTen = new Dictionary<string, int>();
                    mRangeOnetoTen.Add("1", 1);
                    mRangeOnetoTen.Add("2", 2);
                    mRangeOnetoTen.Add("3", 3);
                    mRangeOnetoTen.Add("4", 4);
                    mRangeOnetoTen.Add("5", 5);
                    mRangeOnetoTen.Add("6", 6);
                    mRangeOnetoTen.Add("7", 7);
                    mRangeOnetoTen.Add("8", 8);
                    mRangeOnetoTen.Add("9", 9);
                    mRangeOnetoTen.Add("10", 10);
                }

                return mRangeOnetoTen;
            }
        }
        #endregion

        #region Singleton

        static ViewHandler mInstance;

        public static ViewHandler Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new ViewHandler();

                return mInstance;
            }
        }

        private ViewHandler()
        {
        }
        #endregion

        /// <summary>
        /// Disposes the three views as returned by the factory; this component keeps no other
        /// resources.
        /// </summary>
        public override void Dispose()
        {
            Modem.Dispose();
            Positioning.Dispose();
            Messaging.Dispose();
        }

        protected override bool mCanExecute
        {
            get { return true;}
        }

        /// <summary>
        /// Commands are accepted (mCanExecute is true) but nothing is done with them.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {           
        }

        /// <summary>
        /// Initializes the modem, positioning and messaging views in that order.
        /// </summary>
        public override void InitializeComponent()
        {
            Modem.InitializeComponent();
            Positioning.InitializeComponent();
            Messaging.InitializeComponent();
        }
    }
}
