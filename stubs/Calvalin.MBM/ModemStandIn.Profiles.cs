// Stand-in for the modem's device API (Calvalin.MBM, the device's own library, not part of this source):
// the connection profiles. Id 0 is the standard profile of the SIM's operator (automatic selection), user
// profiles get ids from 1, imported profiles from ImportedProfileStartId.

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Calvalin.MBM
{
    public partial class ModemStandIn
    {
        /// <summary>The first id of the profiles imported from a file.</summary>
        public const int ImportedProfileStartId = 30000;

        #region Private Fields

        private List<Profile> mProfiles;
        private int mCurrentProfileId;
        private int mNextProfileId;
        private int mNextImportedProfileId;

        #endregion

        private void InitializeProfiles()
        {
            mProfiles = new List<Profile>(mSettings.Profiles);
            mCurrentProfileId = 0;
            mNextProfileId = 1;
            mNextImportedProfileId = ImportedProfileStartId;
        }

        private static bool IsStandardProfile(int id)
        {
            return id == 0;
        }

        private void NoteProfileStatus(Pending pending, ProfileStatus status)
        {
            pending.Add(EventType.ProfileStatusChangedEvent, new ProfileStatusChangedEventArgs
            {
                ProfileStatus = status,
                Profiles = mProfiles.Where(p => p.id == mCurrentProfileId).ToList(),
                ErrorCode = (int)Errors.NO_ERROR,
            });
        }

        public ArrayList GetProfileList(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return error == (int)Errors.NO_ERROR ? new ArrayList(mProfiles) : new ArrayList();
            }
        }

        public CurrentProfile GetCurrentProfile(ref int error)
        {
            lock (mSync)
            {
                error = SimError();
                if (error != (int)Errors.NO_ERROR)
                {
                    return new CurrentProfile();
                }

                int index = mProfiles.FindIndex(p => p.id == mCurrentProfileId);
                if (index < 0)
                {
                    error = (int)Errors.NO_ACTIVE_PROFILE;
                    return new CurrentProfile();
                }

                Profile profile = mProfiles[index];
                return new CurrentProfile { id = profile.id, profileName = profile.profileName, apn = profile.apn };
            }
        }

        /// <summary>Makes a profile the current one (0: automatic); raises the profile-status event.</summary>
        public int SetCurrentProfile(int id)
        {
            Pending pending = new Pending();
            int result;
            lock (mSync)
            {
                result = DeviceError();
                if (result == (int)Errors.NO_ERROR && !mProfiles.Any(p => p.id == id))
                {
                    result = (int)Errors.NO_PROFILE_MATCHING_ID;
                }

                if (result == (int)Errors.NO_ERROR)
                {
                    mCurrentProfileId = id;
                    NoteProfileStatus(pending, IsStandardProfile(id) ? ProfileStatus.AutoProfileSet : ProfileStatus.ManualProfileSet);
                }
            }

            Raise(pending);
            return result;
        }

        /// <summary>Stores a new user profile; answers its id.</summary>
        public int AddProfile(Profile profile, ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                if (error != (int)Errors.NO_ERROR)
                {
                    return -1;
                }

                profile.id = mNextProfileId++;
                mProfiles.Add(profile);
                return profile.id;
            }
        }

        public int ModifyProfile(Profile profile)
        {
            lock (mSync)
            {
                int result = DeviceError();
                int index = mProfiles.FindIndex(p => p.id == profile.id);
                if (result == (int)Errors.NO_ERROR && index < 0)
                {
                    result = (int)Errors.NO_PROFILE_MATCHING_ID;
                }
                else if (result == (int)Errors.NO_ERROR && IsStandardProfile(profile.id))
                {
                    result = (int)Errors.CANNOT_MODIFY_STANDARD_PROFILES;
                }

                if (result == (int)Errors.NO_ERROR)
                {
                    mProfiles[index] = profile;
                }

                return result;
            }
        }

        /// <summary>Deletes a user profile; when it was the current one, selection goes back to automatic.</summary>
        public int DeleteProfile(int id)
        {
            Pending pending = new Pending();
            int result;
            lock (mSync)
            {
                result = DeviceError();
                if (result == (int)Errors.NO_ERROR && IsStandardProfile(id))
                {
                    result = (int)Errors.CANNOT_DELETE_STANDARD_PROFILES;
                }
                else if (result == (int)Errors.NO_ERROR && mProfiles.RemoveAll(p => p.id == id) == 0)
                {
                    result = (int)Errors.NO_PROFILE_MATCHING_ID;
                }

                if (result == (int)Errors.NO_ERROR && mCurrentProfileId == id)
                {
                    mCurrentProfileId = 0;
                    NoteProfileStatus(pending, ProfileStatus.AutoProfileSet);
                }
            }

            Raise(pending);
            return result;
        }

        /// <summary>
        /// Imports profiles from a CSV file, one profile a line (lines starting with ';' are comments):
        /// ID, Profile Name, APN, Username, Password, DNS, AutoLoad, APN 2, DNS 2, Auth Protocol.
        /// A line without profile name or APN is not imported (it is named by its profile name, else by the
        /// line itself); a profile whose name a user or imported profile already has replaces it. Both lists
        /// come back separated by ", ".
        /// </summary>
        public int OpenImportedProfileList(string fileName, ref string notImportedProfiles, ref string overwrittenProfiles)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(fileName);
            }
            catch (Exception)
            {
                return (int)Errors.NO_VALID_DATA;
            }

            lock (mSync)
            {
                int result = DeviceError();
                if (result != (int)Errors.NO_ERROR)
                {
                    return result;
                }

                List<string> notImported = new List<string>();
                List<string> overwritten = new List<string>();
                foreach (string line in lines)
                {
                    if (line.Trim().Length == 0 || line.StartsWith(";"))
                    {
                        continue;
                    }

                    string[] field = line.Split(',').Select(f => f.Trim()).ToArray();
                    if (field.Length < 3 || field[1].Length == 0 || field[2].Length == 0)
                    {
                        notImported.Add(field.Length > 1 && field[1].Length > 0 ? field[1] : line.Trim());
                        continue;
                    }

                    Profile profile = new Profile
                    {
                        profileName = field[1],
                        apn = field[2],
                        name = field.Length > 3 ? field[3] : string.Empty,
                        password = field.Length > 4 ? field[4] : string.Empty,
                        dns1 = field.Length > 5 ? field[5] : string.Empty,
                        apn2 = field.Length > 7 ? field[7] : string.Empty,
                        dns2 = field.Length > 8 ? field[8] : string.Empty,
                        authenticationProtocols = field.Length > 9 ? field[9] : string.Empty,
                        staticIP = string.Empty,
                        country = string.Empty,
                    };

                    int index = mProfiles.FindIndex(p => !IsStandardProfile(p.id) && p.profileName == profile.profileName);
                    if (index >= 0)
                    {
                        profile.id = mProfiles[index].id;
                        mProfiles[index] = profile;
                        overwritten.Add(profile.profileName);
                    }
                    else
                    {
                        profile.id = mNextImportedProfileId++;
                        mProfiles.Add(profile);
                    }
                }

                notImportedProfiles = string.Join(", ", notImported);
                overwrittenProfiles = string.Join(", ", overwritten);
                return result;
            }
        }

        #region Stand-in only: several operator profiles match the SIM

        /// <summary>
        /// Stand-in only: the modem finds several operator profiles for the SIM and leaves the choice to the
        /// user; raises the profile-status event MultipleAutoProfilesFound with them.
        /// </summary>
        public void FindMultipleProfiles(IEnumerable<Profile> profiles)
        {
            Pending pending = new Pending();
            pending.Add(EventType.ProfileStatusChangedEvent, new ProfileStatusChangedEventArgs
            {
                ProfileStatus = ProfileStatus.MultipleAutoProfilesFound,
                Profiles = profiles.ToList(),
                ErrorCode = (int)Errors.NO_ERROR,
            });
            Raise(pending);
        }

        #endregion
    }
}
