/*
 * Stands in for the SUPL configuration model, keeping every value in this object's own fields.
 * Each editable property stores its value and raises a change notification named after itself. The
 * three lookup dictionaries are built lazily from localized text on first read. A language change
 * drops the yes/no and IP-type dictionaries so that the next read rebuilds them. The settings-base
 * hooks return null or false or have empty bodies, and the config-struct methods neither read nor
 * write these fields.
 */
using System;
using System.Collections.Generic;

using Calvalin.Mbm.Settings;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Debug;

using Severity = Calvalin.Mbm.Debug.Severity;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    internal class SuplConfigMock : SettingsComponentBase, ISuplConfig
    {
        #region Fields

        /// <summary>
        /// These are the keys of AuthenticationProtocolList, and each has its single 1 in a
        /// different position; AuthenticationProtocols stores whatever string it is given and is
        /// not checked against them.
        /// </summary>
        private const string AUTH_PROTOCOL_STRING_NONE = "00001";
        private const string AUTH_PROTOCOL_STRING_PAP = "00010";
        private const string AUTH_PROTOCOL_STRING_CHAP = "00100";
        private const string AUTH_PROTOCOL_STRING_MSCHAPV2 = "10000";

        /// <summary>
        /// Lazily built caches where null means rebuild on the next read, which is how
        /// Message_LanguageChanged forces relocalized labels.
        /// </summary>
        private Dictionary<bool, string> mYesNoList;
        private Dictionary<Enums.IpType, string> m_ipv4OrIpv6;
        private Enums.IpType m_selectedIpType;
        private bool mAllowNetworkInitiatedSupl;
        private string mAPN;
        private Dictionary<string, string> m_authenticationProtocolList;
        private string mAuthenticationProtocols;
        private bool mEnableSupl;
        private bool mIsAutoConfig;
        private bool mIsSlpAddressAutoConfig;
        private string mPassword;
        private string mSLPAddress;
        private string mUserName;

        #endregion Fields

        #region Properties

        public Dictionary<bool, string> YesNoList
        {
            get
            {
                // Labels come from Message at the moment of the first read, so they follow the
                // language active then; true maps to Message.Yes and false to Message.No.
                if (mYesNoList == null)
                {
                    mYesNoList = new Dictionary<bool, string>();
                    mYesNoList.Add(true, Message.Yes);
                    mYesNoList.Add(false, Message.No);
                }
                return mYesNoList;
            }
        }

        public Dictionary<Enums.IpType, string> Ipv4OrIpv6List
        {
            get
            {
                // Only IPV4_TYPE and IPV6_TYPE are offered, but SelectedIpType accepts any enum
                // value without checking that it is a key here.
                if (m_ipv4OrIpv6 == null)
                {
                    m_ipv4OrIpv6 = new Dictionary<Enums.IpType, string>();
                    m_ipv4OrIpv6.Add(Enums.IpType.IPV4_TYPE, Message.IPv4);
                    m_ipv4OrIpv6.Add(Enums.IpType.IPV6_TYPE, Message.IPv6);
                }
                return m_ipv4OrIpv6;
            }
        }

        public Enums.IpType SelectedIpType
        {
            get { return m_selectedIpType; }
            set
            {
                m_selectedIpType = value;
                // The name is taken from a lambda rather than a literal, so renaming the property
                // carries over; like every setter here, it notifies even when the new value equals
                // the old one.
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => SelectedIpType));
            }
        }

        // Editable config parameters.
        public bool AllowNetworkInitiatedSupl
        {
            get { return mAllowNetworkInitiatedSupl; }
            set
            {
                mAllowNetworkInitiatedSupl = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => AllowNetworkInitiatedSupl));
            }
        }
        public string APN
        {
            get { return mAPN; }
            set
            {
                mAPN = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => APN));
            }
        }

        public Dictionary<string, string> AuthenticationProtocolList
        {
            get
            {
                if (m_authenticationProtocolList == null)
                {
                    // Add throws on a duplicate key, so the four constants must stay distinct or
                    // the first read of this property fails.
                    m_authenticationProtocolList = new Dictionary<string, string>();
                    m_authenticationProtocolList.Add(AUTH_PROTOCOL_STRING_NONE, Message.AuthNone);
                    m_authenticationProtocolList.Add(AUTH_PROTOCOL_STRING_PAP, Message.AuthPap);
                    m_authenticationProtocolList.Add(AUTH_PROTOCOL_STRING_CHAP, Message.AuthChap);
                    m_authenticationProtocolList.Add(AUTH_PROTOCOL_STRING_MSCHAPV2, Message.AuthMsChapv2);
                }
                return m_authenticationProtocolList;
            }
        }

        public string AuthenticationProtocols
        {
            get { return mAuthenticationProtocols; }
            set
            {
                mAuthenticationProtocols = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => AuthenticationProtocols));
            }
        }

        public bool EnableSupl
        {
            get { return mEnableSupl; }
            set
            {
                mEnableSupl = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => EnableSupl));
            }
        }
        public bool IsAutoConfig
        {
            get { return mIsAutoConfig; }
            set
            {
                mIsAutoConfig = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsAutoConfig));
            }
        }
        public bool IsSlpAddressAutoConfig
        {
            get { return mIsSlpAddressAutoConfig; }
            set
            {
                mIsSlpAddressAutoConfig = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsSlpAddressAutoConfig));
            }
        }

        public string Password
        {
            get { return mPassword; }
            set
            {
                mPassword = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => Password));
            }
        }

        public string SLPAddress
        {
            get { return mSLPAddress; }
            set
            {
                mSLPAddress = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => SLPAddress));
            }
        }

        public string UserName
        {
            get { return mUserName; }
            set
            {
                mUserName = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => UserName));
            }
        }

        #endregion Properties

        #region Methods

        public MBM.GpsSuplConfig GetGpsSuplConfigStruct()
        {
            // A newly constructed GpsSuplConfig is returned on each call, so none of the values
            // set through the properties above appear in it.
            return new MBM.GpsSuplConfig();
        }

        /// <summary>
        /// The argument is ignored and the properties keep their current values.
        /// </summary>
        public void SetGpsSuplConfigStruct(MBM.GpsSuplConfig config)
        {
            // Not needed, mock only.
        }

        #endregion Methods


        #region SettingsBase

        /// <summary>
        /// No storage, editable-property map or defaults are supplied, Apply reports false, and
        /// Reject, SetDefault, InitializeSettings and Dispose have empty bodies.
        /// </summary>
        protected override ISettingsStorage Storage
        {
            get { return null; }
        }
        protected override Dictionary<string, bool> EditableProperties
        {
            get { return null; }
        }

        protected override Dictionary<string, string> DefaultValues
        {
            get { return null; }
        }
        protected override bool Apply()
        {
            return false;
        }
        protected override void Reject()
        {
        }
        protected override void SetDefault()
        {
        }
        protected override void InitializeSettings()
        {
        }

        public override void Dispose()
        {
        }

        #endregion SettingsBase

        /// <summary>
        /// This is read through on each access rather than cached, so the constructor and the list
        /// builders use whatever positioning message object the presentation layer exposes at that
        /// time.
        /// </summary>
        private GpsMessage Message
        {
            get { return MbmPresentation.MbmMessage.PositioningMessage; }
        }

        public SuplConfigMock()
        {
            Message.LanguageChanged += Message_LanguageChanged;
        }

        private void Message_LanguageChanged()
        {
            mYesNoList = null;
            // These literal names must match YesNoList and Ipv4OrIpv6List exactly, because unlike
            // the setters they do not use the lambda form; renaming either property would silently
            // stop the refresh.
            FirePropertyChanged("YesNoList");
            m_ipv4OrIpv6 = null;
            FirePropertyChanged("Ipv4OrIpv6List");
        }

        void ISuplConfig.RejectChanges()
        {
            // The explicit implementation exposes the base class's RejectChanges through
            // ISuplConfig without adding a public member to the class itself.
            base.RejectChanges();
        }
    }
}
