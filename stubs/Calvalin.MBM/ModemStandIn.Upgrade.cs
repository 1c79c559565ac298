// Stand-in for the modem's device API (Calvalin.MBM, the device's own library, not part of this source):
// the module-upgrade part. An upgrade the network offers (OfferUpgrade) is installed when the user accepts it
// (VerifyUpgrade); the new firmware runs once its activation is accepted (VerifyUpgradeActivation).

namespace Calvalin.MBM
{
    public partial class ModemStandIn
    {
        #region Private Fields

        private readonly ModuleUpgradePart mModuleUpgrade;
        private string mFirmwareVersion;

        #endregion

        public IModuleUpgrade ModuleUpgrade
        {
            get { return mModuleUpgrade; }
        }

        /// <summary>Stand-in only: the network offers an upgrade to targetConfig (Confirmed: the user decides).</summary>
        public void OfferUpgrade(ModuleUpgradeType type, string targetConfig)
        {
            mModuleUpgrade.Offer(type, targetConfig);
        }

        /// <summary>Stand-in only: the module reports the progress of an installation now (e.g. a late report).</summary>
        public void RaiseUpgradeStatus(int fileProgress, int updateProgress)
        {
            mModuleUpgrade.RaiseStatus(fileProgress, updateProgress);
        }

        /// <summary>Stand-in only: the next accepted upgrade stops half way and reports GenericError.</summary>
        public void FailNextUpgrade()
        {
            mModuleUpgrade.FailNext();
        }

        private class ModuleUpgradePart : IModuleUpgrade
        {
            private readonly ModemStandIn mModem;
            private UpgradeInfo mInfo;
            private bool mIsWaitingForActivation;
            private bool mIsNextUpgradeFailing;

            public ModuleUpgradePart(ModemStandIn modem)
            {
                mModem = modem;
                mInfo = new UpgradeInfo
                {
                    Type = modem.mSettings.UpgradeType,
                    Model = modem.mSettings.DeviceType,
                    CurrentConfig = modem.mSettings.FirmwareVersion,
                    TargetConfig = string.Empty,
                };
            }

            public event UpgradeNotificationEventhandler UpgradeNotification;
            public event UpgradeResultEventhandler UpgradeResult;
            public event UpgradeStatusChangeEventhandler UpgradeStatusChange;

            public UpgradeInfo GetUpgradeInfo(ref int error)
            {
                lock (mModem.mSync)
                {
                    error = mModem.DeviceError();
                    return mInfo;
                }
            }

            public void Offer(ModuleUpgradeType type, string targetConfig)
            {
                UpgradeInfo info;
                lock (mModem.mSync)
                {
                    mInfo.Type = type;
                    mInfo.TargetConfig = targetConfig;
                    info = mInfo;
                }

                UpgradeNotificationEventhandler handler = UpgradeNotification;
                if (handler != null)
                {
                    handler(mModem, new UpgradeNotificationEventArgs { Info = info });
                }
            }

            public void FailNext()
            {
                lock (mModem.mSync)
                {
                    mIsNextUpgradeFailing = true;
                }
            }

            /// <summary>Accepted: the package is installed (status events), then activation is asked for.</summary>
            public void VerifyUpgrade(bool isAccepted)
            {
                bool isFailing;
                lock (mModem.mSync)
                {
                    if (mInfo.Type != ModuleUpgradeType.Confirmed && mInfo.Type != ModuleUpgradeType.Notified)
                    {
                        return;
                    }

                    if (!isAccepted)
                    {
                        mInfo.Type = ModuleUpgradeType.NoUpgradeNeeded;
                        mInfo.TargetConfig = string.Empty;
                        return;
                    }

                    isFailing = mIsNextUpgradeFailing;
                    mIsNextUpgradeFailing = false;
                    mIsWaitingForActivation = !isFailing;
                    if (isFailing)
                    {
                        mInfo.Type = ModuleUpgradeType.NoUpgradeNeeded;
                        mInfo.TargetConfig = string.Empty;
                    }
                }

                for (int progress = 25; progress <= (isFailing ? 50 : 100); progress += 25)
                {
                    RaiseStatus(progress, progress);
                }

                RaiseResult(isFailing ? ModuleUpgradeResultType.GenericError : ModuleUpgradeResultType.Confirmed);
            }

            public void RaiseStatus(int fileProgress, int updateProgress)
            {
                UpgradeStatusChangeEventhandler status = UpgradeStatusChange;
                if (status != null)
                {
                    status(mModem, new UpgradeStatusChangeEventArgs { FileProgress = fileProgress, UpdateProgress = updateProgress });
                }
            }

            /// <summary>Accepted: the new firmware runs; declined: it waits for the next time.</summary>
            public void VerifyUpgradeActivation(bool isAccepted)
            {
                lock (mModem.mSync)
                {
                    if (!mIsWaitingForActivation || !isAccepted)
                    {
                        return;
                    }

                    mIsWaitingForActivation = false;
                    mModem.mFirmwareVersion = mInfo.TargetConfig;
                    mInfo.CurrentConfig = mInfo.TargetConfig;
                    mInfo.TargetConfig = string.Empty;
                    mInfo.Type = ModuleUpgradeType.NoUpgradeNeeded;
                }

                RaiseResult(ModuleUpgradeResultType.Activated);
            }

            private void RaiseResult(ModuleUpgradeResultType type)
            {
                UpgradeResultEventhandler handler = UpgradeResult;
                if (handler != null)
                {
                    handler(mModem, new UpgradeResultEventArgs { UpgradeResult = new Calvalin.MBM.UpgradeResult { Type = type } });
                }
            }
        }
    }
}
