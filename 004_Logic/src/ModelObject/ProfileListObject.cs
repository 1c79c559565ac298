/*
 * Holds a list of CustomProfile objects, keeps it sorted either by name or grouped into
 * user-defined and system profiles, and tracks a selection by index. UpdateObservableList copies
 * new contents in, falls back to name ordering when grouping would not split the list, re-sorts,
 * and then selects. The sort commands flip direction flags whose setters switch the active
 * ordering and re-sort at once. Every re-sort assigns a fresh list, so listeners always get a
 * change notification.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Framework;

namespace Calvalin.Mbm.ModelObject
{
  public class ProfileListObject : ModelObjectBase
  {
    #region Events

    public event EventHandler SelectionChanged;

    #endregion

    #region Properties

    /// <summary>
    /// Contests the last update of the list.
    /// </summary>
    private object m_listLock = new object();

    /// <summary>
    /// The setter compares by reference, so assigning any other list instance raises the
    /// notification, while Clear and Add on the current list raise nothing.
    /// </summary>
    public List<CustomProfile> ObservableList
    {
      get
      {
        return m_observableList;
      }
      set
      {
        if (value != m_observableList)
        {
          m_observableList = value;
          FirePropertyChanged("ObservableList");
        }
      }
    }

    /// <summary>
    /// Indicates if mouse scrolling is allowed.
    /// </summary>
    public bool CanContentScroll
    {
      get
      {
        // Reports false for any OS build number below 6000 and true otherwise.
        if (Environment.OSVersion.Version.Build < 6000)
        {
          return false;
        }
        else
        {
          return true;
        }
      }
    }

    public bool IsAscendingUserDefinedColumn
    {
      get
      {
        return m_isAscendingUserDefinedColumn;
      }

      set
      {
        if (m_isAscendingUserDefinedColumn != value)
        {
          //Save state
          m_isAscendingUserDefinedColumn = value;
          // Changing the direction also makes this column the active ordering, so the
          // CurrentProfileListOrdering notification fires before this property's own.
          CurrentProfileListOrdering = ProfileListOrderBy.ByUserDefined;
          ReorderObservableList();

          FirePropertyChanged("IsAscendingUserDefinedColumn");
        }
      }
    }

    public bool IsAscendingProfileNameColumn
    {
      get
      {
        return m_isAscendingProfileNameColumn;
      }

      set
      {
        if (m_isAscendingProfileNameColumn != value)
        {
          //Save state
          m_isAscendingProfileNameColumn = value;
          // This direction also sorts inside each group when the user-defined ordering is active;
          // changing it switches the ordering back to by-name.
          CurrentProfileListOrdering = ProfileListOrderBy.ByProfileName;
          ReorderObservableList();

          FirePropertyChanged("IsAscendingProfileNameColumn");
        }
      }
    }

    public ProfileListOrderBy CurrentProfileListOrdering
    {
      get
      {
        return m_currentProfileListOrdering;
      }

      set
      {
        if (value != m_currentProfileListOrdering)
        {
          m_currentProfileListOrdering = value;
          FirePropertyChanged("CurrentProfileListOrdering");
        }
      }
    }

    private bool m_isAscendingUserDefinedColumn;
    private bool m_isAscendingProfileNameColumn = true;

    public CustomProfile SelectedProfile
    {
      get
      {
        return m_selectedProfile;
      }
      set
      {
        if (value != m_selectedProfile)
        {
          m_selectedProfile = value;
          FirePropertyChanged("SelectedProfile");
        }
      }
    }

    private CustomProfile m_selectedProfile;

    public int SelectedProfileIndex
    {
      get
      {
        return m_selectedProfileIndex;
      }
      set
      {
        //Set selected profile
        if (value >= 0 && value < ObservableList.Count)
        {
          // Refreshed on every set, even for an unchanged index: after a reload that keeps index
          // 2, it points at the new item at position 2. Values below 0 or at or past Count, such
          // as -1, give null.
          SelectedProfile = ObservableList[value];
        }
        else
        {
          SelectedProfile = null;
        }

        // SelectionChanged and the notification fire only when the index value itself changes.
        if (value != m_selectedProfileIndex)
        {
          m_selectedProfileIndex = value;
          FireSelectionChangedEvent();
          FirePropertyChanged("SelectedProfileIndex");
        }
      }
    }

    /// <summary>
    /// The List containing the connection profiles.
    /// </summary>
    private List<CustomProfile> m_observableList = new List<CustomProfile>();
    private ProfileListOrderBy m_currentProfileListOrdering = ProfileListOrderBy.ByProfileName;
    private Int32 m_selectedProfileIndex = -1;

    #endregion

    /// <summary>
    /// Default constructor.
    /// </summary>
    public ProfileListObject()
    {
    }

    #region Public methods

    /// <summary>
    /// Updates ObservableList with new list and sets new selected profile.
    /// </summary>
    /// <param name="newProfileList">The new list.</param>
    /// <param name="index">Index of new selected profile.</param>
    public void UpdateObservableList(List<CustomProfile> newProfileList, Int32 index)
    {
      // The index is applied after UpdateList has re-sorted, so it counts positions in the sorted
      // list, not in newProfileList.
      lock (m_listLock)
      {
        UpdateList(newProfileList);
        SelectedProfileIndex = index;
      }
    }

    /// <summary>
    /// Updates ObservableList with new list and sets new selected profile.
    /// </summary>
    /// <param name="newProfileList">The new list.</param>
    /// <param name="newSelectedItem">New profile to be selected.</param>
    public void UpdateObservableList(List<CustomProfile> newProfileList, CustomProfile newSelectedItem)
    {
      // Holding the lock across reload and lookup stops another UpdateObservableList call from
      // replacing the list between the search and the index assignment.
      lock (m_listLock)
      {
        UpdateList(newProfileList);

        Int32 newItemIndex = 0;
        Boolean wasFound = false;
        if (newSelectedItem != null)
        {
          foreach (CustomProfile profile in ObservableList)
          {
            // Profiles match on ProfileName and APN, searched in sorted order: in a sorted list
            // [A, B, C] with newSelectedItem equal to B on both, newItemIndex stops at 1. A null
            // item or no match selects -1.
            if ((profile.ProfileName == newSelectedItem.ProfileName) &&
                (profile.APN == newSelectedItem.APN))
            {
              wasFound = true;
              break;
            }
            newItemIndex++;
          }
        }

        if (wasFound == true)
        {
          SelectedProfileIndex = newItemIndex;
        }
        else
        {
          SelectedProfileIndex = -1;
        }
      }
    }

    private void UpdateList(List<CustomProfile> newList)
    {
      // Contents are copied into the current list; newList must not be null, since foreach over it
      // would throw.
      ObservableList.Clear();
      foreach (CustomProfile profile in newList)
      {
        ObservableList.Add(profile);
      }

      // All is true on an empty list, so an empty list, like a single-kind one, also drops the
      // user-defined ordering to by-name.
      if ((CurrentProfileListOrdering == ProfileListOrderBy.ByUserDefined) &&
          (ObservableList.All(p => p.IsCustom == false) || ObservableList.All(p => p.IsCustom == true)))
      {
        //To avoid crash when sorting in a "none" mixed list
        CurrentProfileListOrdering = ProfileListOrderBy.ByProfileName;
      }
      
      ReorderObservableList();
    }
    #endregion

    #region Private help methods

    private void ReorderObservableList()
    {
      // Sorting works on a copy, and the result is assigned as a new list, which always fires the
      // ObservableList notification.
      List<CustomProfile> temp = ObservableList.ToList();

      switch (CurrentProfileListOrdering)
      {
        case ProfileListOrderBy.ByUserDefined:
          List<CustomProfile> userDefinedProfiles = new List<CustomProfile>();
          List<CustomProfile> systemDefinedProfiles = new List<CustomProfile>();

          //Split the list on system and user defined profiles
          foreach (CustomProfile profile in temp)
          {
            // Profiles with ID above zero form the user-defined group; every other ID, zero or
            // negative, goes to the system group.
            if (profile.ID > 0)
              userDefinedProfiles.Add(profile);
            else
              systemDefinedProfiles.Add(profile);
          }

          //Sort each list by profile name.
          if (IsAscendingProfileNameColumn)
          {
            userDefinedProfiles = userDefinedProfiles.OrderBy(p => p.ProfileName).ToList();
            systemDefinedProfiles = systemDefinedProfiles.OrderBy(p => p.ProfileName).ToList();
          }
          else
          {
            userDefinedProfiles = userDefinedProfiles.OrderByDescending(p => p.ProfileName).ToList();
            systemDefinedProfiles = systemDefinedProfiles.OrderByDescending(p => p.ProfileName).ToList();
          }

          //Put the profiles back in the same list, based on the sorting direction of the column
          temp.Clear();
          // Example: system X with ID 0 and user a and b with IDs 5 and 3, both directions
          // ascending, give [X, a, b]; with the user-defined direction descending they give [a, b,
          // X].
          if (IsAscendingUserDefinedColumn)
          {
            temp.AddRange(systemDefinedProfiles);
            temp.AddRange(userDefinedProfiles);
          }
          else
          {
            temp.AddRange(userDefinedProfiles);
            temp.AddRange(systemDefinedProfiles);
          }
          //temp has now both lists, sorted with the other list on top
          break;
        case ProfileListOrderBy.ByProfileName:
        default:
          if (IsAscendingProfileNameColumn)
          {
            temp = temp.OrderBy(p => p.ProfileName).ToList();
          }
          else
          {
            temp = temp.OrderByDescending(p => p.ProfileName).ToList();
          }
          break;
      }

      ObservableList = new List<CustomProfile>(temp);
    }

    /// <summary>
    /// Indicates if command may be executed.
    /// </summary>
    protected override bool mCanExecute
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Handles all requests of command execute.
    /// </summary>
    /// <param name="message">Execute message.</param>
    protected override void HandleCommandExecute(String message)
    {
      switch (message)
      {
        case "SortUserDefinedColumn":
          CommandSortUserDefinedColumn();
          break;
        case "SortProfileNameColumn":
          CommandSortProfileNameColumn();
          break;
        default:
          // An unknown command string is only logged, and no state changes.
          MbmFramework.Debug.Log(Severity.ERROR, "No such command string: {0}", message);
          break;
      }
    }

    private void CommandSortProfileNameColumn()
    {
      // The setter always sees a change here, so every call re-sorts and switches the active
      // ordering to by-name.
      IsAscendingProfileNameColumn = !IsAscendingProfileNameColumn;
    }

    private void CommandSortUserDefinedColumn()
    {
      //Only sort if at least one profile in both lists exists
      if (ObservableList.Any(p => p.IsCustom))
      {
        if (ObservableList.Any(p => p.IsCustom == false))
        {
          IsAscendingUserDefinedColumn = !IsAscendingUserDefinedColumn;
        }
      }
    }

    private void FireSelectionChangedEvent()
    {
      // Copying the delegate first means an unsubscribe on another thread between the null check
      // and the call cannot leave it null.
      EventHandler eh = SelectionChanged;
      if (eh != null)
      {
        eh(this, new EventArgs());
      }
    }
    #endregion
  }
}
