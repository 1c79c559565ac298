// Stand-in for the modem's device API (Calvalin.MBM, the device's own library, not part of this source):
// SMS (storage on the SIM, sending, settings, incoming messages) and the phone book on the SIM.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Calvalin.MBM
{
    public partial class ModemStandIn
    {
        #region Private Fields

        private SortedDictionary<int, SMSContent> mSmsStorage;
        private SMSConfig mSmsConfig;
        private SMSMode mSmsMode;
        private int mNextDeliveryReference;
        private int mNextMessageReference;
        private Dictionary<int, SMSSentEventArgs> mSmsBeingSent;
        private List<Timer> mSmsTimers;
        private SortedDictionary<int, PhoneBookPost> mPhoneBook;

        #endregion

        private void InitializeMessaging()
        {
            mSmsStorage = new SortedDictionary<int, SMSContent>();
            mSmsConfig = DefaultSmsConfig;
            mSmsMode = SMSMode.Off;
            mNextDeliveryReference = 1;
            mSmsBeingSent = new Dictionary<int, SMSSentEventArgs>();
            mSmsTimers = new List<Timer>();
            mPhoneBook = new SortedDictionary<int, PhoneBookPost>();
            foreach (PhoneBookPost post in mSettings.PhoneBook)
            {
                mPhoneBook[post.index] = post;
            }
        }

        private SMSConfig DefaultSmsConfig
        {
            get
            {
                return new SMSConfig
                {
                    serviceCenter = mSettings.ServiceCenter,
                    validityPeriod = SMSValidityPeriod.OneWeek,
                    deliveryReport = false,
                    requestReply = false,
                    connectionType = SMSConnectionType.CSPrefered,
                };
            }
        }

        #region SMS storage on the SIM

        private SMSStorageStatus SmsStorageStatus
        {
            get
            {
                return new SMSStorageStatus
                {
                    nbrOfSMSOnSIM = mSmsStorage.Count,
                    spaceOnSIM = mSettings.SmsCapacity,
                    simFull = mSmsStorage.Count >= mSettings.SmsCapacity,
                };
            }
        }

        /// <summary>Stores an SMS in the first free place; answers the index, or 0 when the SIM is full.</summary>
        private int StoreSms(Pending pending, SMSContent sms)
        {
            int index = Enumerable.Range(1, mSettings.SmsCapacity).FirstOrDefault(i => !mSmsStorage.ContainsKey(i));
            if (index == 0)
            {
                return 0;
            }

            sms.index = index;
            mSmsStorage[index] = sms;
            if (SmsStorageStatus.simFull)
            {
                pending.Add(EventType.SMSMemoryFullEvent, new SMSMemoryFullEventArgs { StorageStatus = SmsStorageStatus });
            }

            return index;
        }

        /// <summary>How the modem hands incoming SMS to the application; with Off they stay on the SIM unannounced.</summary>
        public void SetSMSMode(SMSMode mode)
        {
            lock (mSync)
            {
                if (DeviceError() == (int)Errors.NO_ERROR)
                {
                    mSmsMode = mode;
                }
            }
        }

        public List<SMSContent> GetSMSList(ref int error)
        {
            lock (mSync)
            {
                error = SimError();
                return error == (int)Errors.NO_ERROR ? mSmsStorage.Values.ToList() : new List<SMSContent>();
            }
        }

        /// <summary>Saves an SMS on the SIM; answers its index (0 and SAVE_SMS_FAILED_MEMORY_FULL when full).</summary>
        public int SaveSMS(SMSContent sms, ref int error)
        {
            Pending pending = new Pending();
            int index = 0;
            lock (mSync)
            {
                error = SimError();
                if (error == (int)Errors.NO_ERROR)
                {
                    sms.isOnSIM = true;
                    index = StoreSms(pending, sms);
                    if (index == 0)
                    {
                        error = (int)Errors.SAVE_SMS_FAILED_MEMORY_FULL;
                    }
                }
            }

            Raise(pending);
            return index;
        }

        public void DeleteSMS(int index, ref int error)
        {
            lock (mSync)
            {
                error = SimError();
                if (error == (int)Errors.NO_ERROR && !mSmsStorage.Remove(index))
                {
                    error = (int)Errors.INVALID_PARAMETER;
                }
            }
        }

        public SMSStorageStatus GetSMSStorageStatus(ref int error)
        {
            lock (mSync)
            {
                error = SimError();
                return SmsStorageStatus;
            }
        }

        #endregion

        #region Sending

        /// <summary>
        /// Sends an SMS; answers the delivery reference the SMS-sent event will carry with the message
        /// reference the network gave. Without network service the event carries the error.
        /// </summary>
        public int SendSMS(SMSContent sms, out int error)
        {
            lock (mSync)
            {
                error = SimError();
                if (error == (int)Errors.NO_ERROR && string.IsNullOrEmpty(sms.phoneNumber))
                {
                    error = (int)Errors.SEND_SMS_FAILED_NO_RECIVER;
                }

                if (error != (int)Errors.NO_ERROR)
                {
                    return 0;
                }

                int deliveryReference = mNextDeliveryReference++;
                SMSSentEventArgs sent = new SMSSentEventArgs { DeliveryReference = deliveryReference };
                if (HasService)
                {
                    sent.MessageReference = mNextMessageReference;
                    mNextMessageReference = (mNextMessageReference + 1) % 256;
                    sent.ErrorCode = (int)Errors.NO_ERROR;
                }
                else
                {
                    sent.ErrorCode = (int)Errors.SEND_SMS_FAILED_NO_NETWORK_SERVICE;
                }

                mSmsBeingSent.Add(deliveryReference, sent);
                Timer timer = null;
                timer = new Timer(state =>
                {
                    lock (mSync)
                    {
                        mSmsTimers.Remove(timer);
                    }

                    timer.Dispose();
                    RaiseSmsSent(deliveryReference);
                });
                mSmsTimers.Add(timer);
                timer.Change(mSettings.SmsSentDelay, Timeout.Infinite);

                return deliveryReference;
            }
        }

        private void RaiseSmsSent(int deliveryReference)
        {
            SMSSentEventArgs sent;
            lock (mSync)
            {
                if (!mSmsBeingSent.TryGetValue(deliveryReference, out sent))
                {
                    return;
                }

                mSmsBeingSent.Remove(deliveryReference);
            }

            Raise(EventType.SMSSentEvent, sent);
        }

        private void StopSmsTimers()
        {
            foreach (Timer timer in mSmsTimers)
            {
                timer.Dispose();
            }

            mSmsTimers.Clear();
        }

        #endregion

        #region Settings

        public SMSConfig GetSMSConfig(ref int error)
        {
            lock (mSync)
            {
                error = SimError();
                return mSmsConfig;
            }
        }

        public void SetSMSConfig(SMSConfig config)
        {
            lock (mSync)
            {
                if (SimError() == (int)Errors.NO_ERROR)
                {
                    mSmsConfig = config;
                }
            }
        }

        /// <summary>Sets the SMS settings back to those of the SIM (its service centre) and answers them.</summary>
        public SMSConfig SetSMSDefaultConfig(ref int error)
        {
            lock (mSync)
            {
                error = SimError();
                if (error == (int)Errors.NO_ERROR)
                {
                    mSmsConfig = DefaultSmsConfig;
                }

                return mSmsConfig;
            }
        }

        #endregion

        #region Stand-in only: incoming messages

        /// <summary>
        /// Stand-in only: an SMS arrives. The modem stores it on the SIM (isOnSIM false: not saved by the user)
        /// and, unless the SMS mode is Off, raises the SMS-received event. Answers the index on the SIM, or 0
        /// when the SIM is not ready or full (then the memory-full event tells).
        /// </summary>
        public int ReceiveSms(string phoneNumber, string text)
        {
            Pending pending = new Pending();
            int index = 0;
            lock (mSync)
            {
                if (!IsSimReady)
                {
                    return 0;
                }

                SMSContent sms = new SMSContent
                {
                    phoneNumber = phoneNumber,
                    text = text,
                    dateTime = DateTime.Now,
                    smsStatus = SMSStatus.New,
                    smsClass = SMSClass.Module,
                    smsAttachment = SMSAttachment.None,
                    validityPeriod = mSmsConfig.validityPeriod,
                    isOnSIM = false,
                };
                index = StoreSms(pending, sms);
                if (index == 0)
                {
                    pending.Add(EventType.SMSMemoryFullEvent, new SMSMemoryFullEventArgs { StorageStatus = SmsStorageStatus });
                }
                else if (mSmsMode != SMSMode.Off)
                {
                    sms.index = index;
                    pending.AddFirst(EventType.SMSRecivedEvent, new SMSRecivedEventArgs { SMS = sms });
                }
            }

            Raise(pending);
            return index;
        }

        /// <summary>Stand-in only: a class-0 (flash) SMS arrives; it is not stored, only announced unless the SMS mode is Off.</summary>
        public void ReceiveClassZeroSms(string phoneNumber, string text)
        {
            lock (mSync)
            {
                if (!IsSimReady || mSmsMode == SMSMode.Off)
                {
                    return;
                }
            }

            Raise(EventType.SMSRecivedClassZeroEvent, new SMSRecivedClassZeroEventArgs { PhoneNumber = phoneNumber, Message = text });
        }

        /// <summary>Stand-in only: the network reports the delivery of a sent SMS (by its message reference).</summary>
        public void ReceiveDeliveryReport(int messageReference, SMSDeliveryStatus status)
        {
            Raise(EventType.SMSRecivedDeliveryReportEvent, new SMSRecivedDeliveryReportEventArgs
            {
                MessageReference = messageReference,
                Status = status,
                TimeStamp = DateTime.Now,
            });
        }

        /// <summary>Stand-in only: the current SMS mode.</summary>
        public SMSMode SmsMode
        {
            get { lock (mSync) { return mSmsMode; } }
        }

        #endregion

        #region Phone book

        public List<PhoneBookPost> GetPhoneBook(ref int error)
        {
            lock (mSync)
            {
                error = SimError();
                return error == (int)Errors.NO_ERROR ? mPhoneBook.Values.ToList() : new List<PhoneBookPost>();
            }
        }

        /// <summary>Writes a post at its index (1 up to the capacity), replacing what was there.</summary>
        public int SavePostToPhoneBook(PhoneBookPost post)
        {
            lock (mSync)
            {
                int result = SimError();
                if (result == (int)Errors.NO_ERROR && (post.index < 1 || post.index > mSettings.PhoneBookCapacity))
                {
                    result = (int)Errors.INVALID_PARAMETER;
                }

                if (result == (int)Errors.NO_ERROR)
                {
                    mPhoneBook[post.index] = post;
                }

                return result;
            }
        }

        public void DeletePostInPhoneBook(PhoneBookPost post)
        {
            lock (mSync)
            {
                if (SimError() == (int)Errors.NO_ERROR)
                {
                    mPhoneBook.Remove(post.index);
                }
            }
        }

        public PhoneBookStorageStatus GetPhoneBookStorageStatus(ref int error)
        {
            lock (mSync)
            {
                error = SimError();
                return new PhoneBookStorageStatus { nbrOfPostsOnSIM = mPhoneBook.Count, spaceOnSIM = mSettings.PhoneBookCapacity };
            }
        }

        #endregion
    }
}
