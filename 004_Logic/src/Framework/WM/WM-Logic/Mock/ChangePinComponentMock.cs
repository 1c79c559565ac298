/*
 * Stands in for the PIN change component. It holds the entered old PIN, new PIN and repeated new
 * PIN, an error text and two enable flags as plain bindable properties. The change operation and
 * the command, initialization and disposal hooks do no work.
 */
namespace Calvalin.Mbm.ModelComponent.Mock
{
  using System;

  class ChangePinComponentMock : ModelComponentBase, IChangePinComponent
  {
    #region IChangePinComponent Members

    private string mChangePin;
    private string mChangePinNew;
    private string mChangePinNewTest;
    private string mErrorText;
    private Boolean mIsOkToChangePin;
    private Boolean mIsOkToCleanPin;

    /// <summary>
    /// Each setter stores the value and raises a change notification on every assignment, even when
    /// the value has not changed.
    /// </summary>
    public string ChangePin
    {
      get { return mChangePin; }
      set { mChangePin = value; FirePropertyChanged("ChangePin"); }
    }

    public string ChangePinNew
    {
      get { return mChangePinNew; }
      set { mChangePinNew = value; FirePropertyChanged("ChangePinNew"); }
    }

    public string ChangePinNewTest
    {
      get { return mChangePinNewTest; }
      set { mChangePinNewTest = value; FirePropertyChanged("ChangePinNewTest"); }
    }

    public string ErrorText
    {
      get { return mErrorText; }
      set { mErrorText = value; FirePropertyChanged("ErrorText"); }
    }
    public Boolean IsOkToChangePin
    {
      get { return mIsOkToChangePin; }
      set { mIsOkToChangePin = value; FirePropertyChanged("IsOkToChangePin"); }
    }

    public Boolean IsOkToCleanPin
    {
      get { return mIsOkToCleanPin; }
      set { mIsOkToCleanPin = value; FirePropertyChanged("IsOkToCleanPin"); }
    }

    /// <summary>
    /// Ignores all three arguments and reports failure, leaving the stored PINs and ErrorText
    /// untouched.
    /// </summary>
    public bool ChangePinCode(string p_oldPin, string p_newPin, string p_newPinTest)
    {
      return false;
    }

    #endregion

    protected override bool mCanExecute
    {
      get { return true; }
    }

    protected override void HandleCommandExecute (string message)
    {
    }

    #region IModelComponent Members

    public override void InitializeComponent()
    {
    }

    #endregion

    #region IDisposable Members

    public override void Dispose()
    {
    }

    #endregion
  }
}
