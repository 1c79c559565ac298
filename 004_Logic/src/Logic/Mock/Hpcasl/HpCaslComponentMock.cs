/*
 * Tracks the HP CASL settings with no device behind them. IsCaslSupported follows the
 * WMIsHpCaslEnabled flag of the shared modem customization. It is read once in the constructor and
 * again whenever that object reports a change under that name. Each setter notifies with the name
 * obtained from a lambda through GetName, so renaming a property keeps its notification in step.
 */
using Calvalin.Mbm.Customization;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Calvalin.Mbm.ModelComponent.Mock {
    internal class HpCaslComponentMock : 
        ModelComponentBase,
        IHpCaslComponent {
        public HpCaslComponentMock()
        {
            // Read before subscribing: a change made between this read and the next line is not
            // picked up until the customization reports another change.
            this.IsCaslSupported = MbmPresentation.Customization.Modem.WMIsHpCaslEnabled;
            MbmPresentation.Customization.Modem.PropertyChanged +=
                          new PropertyChangedEventHandler(Customization_PropertyChanged);
            // Starts controllable, while IsWwanRadioOnGui and HasChanged keep their default of
            // false.
            this.IsWwanControllable = true;
        }

        private void Customization_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only WMIsHpCaslEnabled is handled; other property names fall through the switch and
            // change nothing.
            switch (e.PropertyName)
            {
                case "WMIsHpCaslEnabled":
                    {
                        this.IsCaslSupported = MbmPresentation.Customization.Modem.WMIsHpCaslEnabled;
                        break;
                    }
            }
        }

        #region IHpCaslComponent Members
        private bool mHasChanged;
        public bool HasChanged
        {
            get
            {
                return this.mHasChanged;
            }
            set
            {
                this.mHasChanged = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => this.HasChanged));
            }
        }

        private bool mIsCaslSupported;
        public bool IsCaslSupported
        {
            get
            {
                return this.mIsCaslSupported;
            }
            set
            {
                this.mIsCaslSupported = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => this.IsCaslSupported));
            }
        }

        private bool mIsWwanControllable;
        public bool IsWwanControllable
        {
            get
            {
                return this.mIsWwanControllable;
            }
            set
            {
                this.mIsWwanControllable = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => this.IsWwanControllable));
            }
        }

        private bool mIsWwanRadioOnGui;
        public bool IsWwanRadioOnGui
        {
            get
            {
                return this.mIsWwanRadioOnGui;
            }
            set
            {
                this.mIsWwanRadioOnGui = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => this.IsWwanRadioOnGui));
            }
        }

        /// <summary>
        /// Empty: HasChanged and the other values stay as last assigned.
        /// </summary>
        public void RejectHpCaslConfig() {
        }

        #endregion

        #region IModelComponent Members

        protected override bool mCanExecute {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message) {
        }

        public override void InitializeComponent() {
        }

        public override void Dispose() {
        }

        #endregion
    }
}
