/*
 * Implements IEditMessageComponent with fixed results. NbrOfCharsInFirstMessage gives 0, and the
 * one-argument SmsContentAdaptedToMaxConcat gives a new SMSObject whatever the input. The
 * two-argument overload returns whatever was last assigned to
 * SmsContentAdaptedToMaxConcatReturnValue, which is null until set.
 */
using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.Model;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    internal class EditMessageComponentMock : ModelComponentBase, IEditMessageComponent
    {
        #region IEditMessageComponent Members
        /// <summary>
        /// Assign this before calling the two-argument overload to choose its result; that overload
        /// ignores its arguments.
        /// </summary>
        public string SmsContentAdaptedToMaxConcatReturnValue { get; set; }
        public event SmsMessageTextBoxUpdateDelegate SmsMessageTextBoxUpdate;

        #endregion

        #region IModelComponentBase

        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {
        }
        #endregion

        #region IModelComponent Members

        public override void InitializeComponent()
        {
        }

        public override void Dispose()
        {
        }

        #endregion

        public int NbrOfCharsInFirstMessage()
        {
            return 0;
        }

        public SMSObject SmsContentAdaptedToMaxConcat(SMSObject smsToEdit)
        {
            return new SMSObject();
        }

        public string SmsContentAdaptedToMaxConcat(SMSObject lastMessage, string newMessage)
        {
            return SmsContentAdaptedToMaxConcatReturnValue;
        }
    }
}
