/*
 * Keeps a component's settings as string pairs in two dictionaries: currentValues holds edits in
 * progress and originalValues holds the last accepted state. InitializeComponent seeds keys from
 * public properties listed in EditableProperties, loads values from Storage, fills gaps from
 * DefaultValues and then copies everything into originalValues. Subclass properties read and write
 * through Get and Set. The "Apply", "Reject" and "SetDefault" commands end in AcceptChanges, which
 * makes originalValues match currentValues again and refreshes every bound property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvalin.Mbm.ModelComponent;
using System.Reflection;
using Calvalin.Mbm.Debug;

namespace Calvalin.Mbm.Settings
{
    internal abstract class SettingsComponentBase : ModelComponentBase
    {
        protected Dictionary<string, string> currentValues;
        protected Dictionary<string, string> originalValues;

        /// <summary>
        /// Marks a key whose value has not been loaded yet; ReadValueFromStore also returns it for
        /// a key missing from the store.
        /// </summary>
        protected string NotInitialized = "NotInitialized";

        protected abstract ISettingsStorage Storage { get; }
        protected abstract Dictionary<string, bool> EditableProperties { get; }
        protected abstract Dictionary<string, string> DefaultValues { get; }

        protected abstract bool Apply();
        protected abstract void Reject();
        protected abstract void SetDefault();
        protected abstract void InitializeSettings();

        public SettingsComponentBase()
        {
            currentValues = new Dictionary<string, string>();
            originalValues = new Dictionary<string, string>();
        }

        /// <summary>
        /// Every key in currentValues must also be in DefaultValues, or the default-filling loop
        /// throws. Read also adds keys flagged true even without a matching public property.
        /// </summary>
        public override void InitializeComponent()
        {
            PropertyInfo[] properties = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

            originalValues = new Dictionary<string, string>();
            currentValues = new Dictionary<string, string>();

            //adds all properties to the dictionary. | The properties names should be of the same name as in the architecture.
            foreach (PropertyInfo property in properties)
            {
                if (EditableProperties.Keys.Contains(property.Name))
                {
                    originalValues.Add(property.Name, NotInitialized);
                    currentValues.Add(property.Name, NotInitialized);
                }
            }

            Read();
            InitializeSettings();

            //populate empty properties with the default values. This should only happen on first boot.
            foreach (String key in currentValues.Keys.ToList())
            {
                if (currentValues[key] == null || currentValues[key].Equals(NotInitialized))
                    currentValues[key] = DefaultValues[key];

                originalValues[key] = currentValues[key]; //set initial values of originalValues.
            }

            FirePropertyChangedEvents(); //used to fill the diplayed data.

            IsInitialized = true;

        }

        /// <summary>
        /// Only keys flagged true are loaded. If any is missing from storage, all true-flagged keys
        /// are written back once. For example, with EditableProperties {A:true, B:false} and an
        /// empty store, A takes its default and Write saves just {A}.
        /// </summary>
        private void Read()
        {
            bool updateNeeded = false;
            Dictionary<string, string> configProperties = Storage.Read();

            foreach (String key in EditableProperties.Keys)
            {
                if (EditableProperties[key] == false)
                    continue;

                if (configProperties.Keys.Contains(key))
                {
                    currentValues[key] = configProperties[key];
                }
                else //if the key isn't found in the config file it will be added with the default value.
                {
                    currentValues[key] = DefaultValues[key];
                    updateNeeded = true;
                }
            }

            if (updateNeeded == true)
                Write();
        }

        protected Dictionary<string, string> ReadConfig()
        {
            return (Storage.Read());
        }

        /// <summary>
        /// saves the provided config key.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        protected void SaveValueToStore(string name, string value)
        {
            // Storage.Write receives only this one pair, not the full set of settings.
            var saveThis = new Dictionary<string, string>();
            saveThis.Add(name, value);
            Storage.Write(saveThis);
        }

        /// <summary>
        /// returns the stored value of the provided config key.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected string ReadValueFromStore(string name)
        {
            // The whole store is read on each call.
            Dictionary<string, string> configProperties = Storage.Read();
            if (configProperties.Keys.Contains(name))
                return (configProperties[name]);
            else
                return (NotInitialized);
        }

        private void Write()
        {
            // Keys flagged false are kept in memory but never persisted.
            Dictionary<string, string> dict = new Dictionary<string, string>();

            foreach (String key in EditableProperties.Keys)
            {
                if (EditableProperties[key])
                    dict.Add(key, currentValues[key]);
            }

            Storage.Write(dict);
        }

        public bool HasChanged
        {
            get { return (HasSettingsChanged()); }
        }

        public bool IsDefault
        {
            get { return (IsSettingsDefault()); }
        }

        /// <summary>
        /// Returns true as soon as one current value differs from its accepted value.
        /// </summary>
        private bool HasSettingsChanged()
        {
            foreach (String key in currentValues.Keys)
            {
                if (!currentValues[key].Equals(originalValues[key]))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Compares originalValues, not currentValues, so an edit counts toward IsDefault only
        /// after it has been applied.
        /// </summary>
        private bool IsSettingsDefault()
        {
            foreach (String key in currentValues.Keys)
            {
                if (!originalValues[key].Equals(DefaultValues[key]))
                    return false;
            }
            return true;
        }

        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// An unknown message is only logged and changes no state.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                case "Apply":
                    ApplyChanges();
                    break;

                case "Reject":
                    RejectChanges();
                    break;

                case "SetDefault":
                    SetDefaultSettings();
                    break;

                default:
                    MbmFramework.Debug.Log(Severity.Warning, "Found no matching command: {0}", message);
                    break;
            }
        }

        /// <summary>
        /// Defaults go into currentValues before the SetDefault hook runs, so the hook and Apply
        /// both see them. If Apply returns false, originalValues keep the old values and HasChanged
        /// stays true.
        /// </summary>
        public void SetDefaultSettings()
        {

            foreach (String key in currentValues.Keys.ToList())
            {
                currentValues[key] = DefaultValues[key];
            }

            SetDefault(); //ports references here.

            ApplyChanges();
        }

        /// <summary>
        /// Restores the accepted values and refreshes the GUI, but writes nothing to storage.
        /// </summary>
        public void RejectChanges()
        {
            foreach (String key in currentValues.Keys.ToList())
            {
                currentValues[key] = originalValues[key];
            }
            Reject(); //ports references here.
            AcceptChanges();
            
            
        }

        /// <summary>
        /// When Apply returns false, both dictionaries stay as they are and "ApplyDone" is not
        /// fired.
        /// </summary>
        public void ApplyChanges()
        {
            bool isSuccesful = Apply(); //all components can have custom methods

            if (isSuccesful)
            {
                Write();
                AcceptChanges();
                FireModelEvent("ApplyDone"); //used to disable apply & reject buttons (tested)
            }
        }

        private void FirePropertyChangedEvents()
        {
            // This covers every public instance property, including HasChanged and IsDefault.
            PropertyInfo[] properties = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public); //find all properties in the component.

            foreach (PropertyInfo property in properties)
            {
                FirePropertyChanged(property.Name);
            }
        }

        protected void AcceptChanges()
        {
            foreach (String key in currentValues.Keys.ToList())
            {
                originalValues[key] = currentValues[key];
            }
            FirePropertyChangedEvents(); //used to discard changes on the GUI
        }

        /// <summary>
        /// Before initialization it returns the default, so properties read early still get a
        /// value.
        /// </summary>
        protected string Get(string propertyName)
        {
            if (!IsInitialized)
                return DefaultValues[propertyName];

            return currentValues[propertyName];
        }

        /// <summary>
        /// Returns the last accepted value and ignores any edit that has not been applied.
        /// </summary>
        public string GetStoredValue(string propertyName)
        {
            if (!IsInitialized)
                return DefaultValues[propertyName];
            
            return originalValues[propertyName];
        }

        protected void Set(String propertyName, string value)
        {
            // The indexer adds the key if it is missing. Set does not check IsInitialized.
            currentValues[propertyName] = value;

            // Also send events for HasChanged and IsDefault since
            // those depend on the current values.
            FirePropertyChanged("HasChanged");
            FirePropertyChanged("IsDefault");
            // Send event for the property set.
            FirePropertyChanged(propertyName);
        }

    }
}
