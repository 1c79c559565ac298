/*
 * Holds one branding profile of a customization project: a fixed catalog of customizable
 * properties built in the constructor, the operator's network list and an operator logo. Values
 * are applied in layers. SetGenericBranding loads defaults embedded in the customization assembly,
 * and SetOemBranding then SetOperatorBranding overlay values and images read from files in the
 * project's ResourcePath; UpdateGUICustimization runs the last two in that order. SaveBranding
 * writes changed values to a <Folder>.cust.xml file and, for operator profiles, rewrites that
 * operator's entry in the shared OM.xml, which also stores its networks. CleanUpBeforeRemove
 * deletes that entry and every file of the profile. Paths are built by plain string concatenation,
 * so ResourcePath must end with a directory separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvalin.Mbm.Customization;
using System.Windows.Media;
using System.Reflection;
using System.IO;
using System.Windows.Interop;
using Calvalin.Mbm.Model;
using System.Xml;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using Calvalin.Mbm.ModelObject;
using System.Windows.Data;
using System.Runtime.InteropServices;

namespace Calvalin.Mbm.ModelObject.Customization
{
	/// <summary>
	/// Derives from ModelObjectBase and uses its FirePropertyChanged to notify bindings about
	/// Networks, Logo and any other name passed to RaisePropertyChanged. Project-wide dirty state
	/// is reported separately, by raising HasChanged on CustomizationManager.Instance.Project.
	/// </summary>
	public class Branding : ModelObjectBase
	{
		/// <summary>
		/// One key serves three lookups: the catalog entry's PropertyName, the
		/// CustomizationBase.ImageNames entry that gives the logo's file suffix, and the property
		/// searched on the Modem customization object in SetLogo. It must match a key in ImageNames
		/// and a property on that object, or UpdateLogo and SetLogo fail.
		/// </summary>
		private const string OPERATOR_LOGO_PROPERTY_NAME = "OperatorLogo";
		/// <summary>
		/// Releases the HBITMAP handles that Bitmap.GetHbitmap allocates.
		/// CreateBitmapSourceFromHBitmap copies the pixels into the WPF image, so the handle can be
		/// freed as soon as that image exists.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);
		/// <summary>
		/// Networks (MCC and MNC pairs) assigned to this operator. SetOperatorBranding replaces it
		/// from OM.xml, AddImsiRef and RemoveImsiRef edit it, and SaveBranding writes it back.
		/// Neither loading nor saving touches it when IsOEMGeneric is true.
		/// </summary>
		private List<ImsiRef> m_Networks;
		/// <summary>
		/// Dirty flag for changes the property catalog cannot report, such as network edits.
		/// HasChanged combines it with the per-property flags, and only the OM.xml step of
		/// SaveBranding clears it.
		/// </summary>
		private bool m_hasChanged = false;
		/// <summary>
		/// Flat list of every value that can be stored: catalog entries, with each FontGroup entry
		/// replaced by its members. Loading (SetBranding) and saving (SaveBranding) work on this
		/// list, while CustomizationView and SetBrandedImages use the top-level
		/// CustomizationProperties.
		/// </summary>
		private List<CustomizationProperty> m_allProperties;

		/// <summary>
		/// Marks the OEM-wide profile. When true, CustomizationView shows OEM-specific entries and
		/// SaveBranding selects OEMValue instead of OperatorValue. SetOperatorBranding, the OM.xml
		/// part of SaveBranding and CleanUpBeforeRemove then do nothing.
		/// </summary>
		public bool IsOEMGeneric
		{
			get;
			set;
		}

		/// <summary>
		/// Key of this operator's Operator element in OM.xml. The comparison with the element's
		/// Name attribute is exact and case-sensitive, and it is the only key used to find, replace
		/// or remove the entry.
		/// </summary>
		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Not a directory: it is the file-name prefix inside ResourcePath. It forms
		/// &lt;Folder&gt;.cust.xml and &lt;Folder&gt;.&lt;image name&gt;, and CleanUpBeforeRemove
		/// deletes every file whose name up to the first dot equals it.
		/// </summary>
		public string Folder
		{
			get;
			set;
		}

		/// <summary>
		/// WPF image of the operator logo. SetLogo assigns it from the &lt;Folder&gt; logo file, or
		/// null when that file does not exist.
		/// </summary>
		public ImageSource Logo
		{
			get;
			set;
		}

		public List<ImsiRef> Networks
		{
			get
			{
				// Returns a new list holding the same ImsiRef objects. Adding to or removing from
				// the returned list does not change the profile; AddImsiRef and RemoveImsiRef
				// change it, mark it dirty and raise Networks.
				return this.m_Networks.Select(n => n).ToList<ImsiRef>();
			}
		}

		/// <summary>
		/// Top-level catalog built by InitCustProperties, in display order. Each set of font
		/// settings appears here as one FontGroup entry, and the settings themselves sit in that
		/// entry's PropertyGroup.
		/// </summary>
		public List<CustomizationProperty> CustomizationProperties
		{
			get;
			set;
		}

		public bool HasChanged
		{
			get
			{
				// True when the profile was marked dirty, for example by a network edit, or when
				// any top-level catalog entry reports a change. Font-group members are seen only
				// through whatever their group entry reports.
				if (m_hasChanged)
					return true;
				else
					return CustomizationProperties.FindAll(p => p.HasChanged).Count > 0;
			}
			set
			{
				// The setter stores the flag and notifies the project, not this object. The getter
				// still checks the properties, so setting false does not hide properties that have
				// changed.
				m_hasChanged = value;
				CustomizationManager.Instance.Project.RaisePropertyChanged("HasChanged");
			}
		}

		public CollectionViewSource CustomizationView
		{
			get
			{
				// A new view is built on every read, so each change notification for
				// CustomizationView gives the UI a fresh, regrouped snapshot. For operator
				// profiles the source is a filtered copy made at that moment.
				CollectionViewSource returnValue = new CollectionViewSource();
				// Operator profiles hide entries marked IsOEMSpecific, such as functionality
				// switches and application titles, so those can be edited only in the OEM-generic
				// profile.
				returnValue.Source = IsOEMGeneric ? CustomizationProperties : CustomizationProperties.FindAll(p => !p.IsOEMSpecific);
				PropertyGroupDescription groupDescription = new PropertyGroupDescription("XmlName");
				PropertyGroupDescription treeGroupDescription = new PropertyGroupDescription("TreeName");
				// Grouping has two levels and the order of these calls sets the nesting: the outer
				// groups come from the XmlName property path, and TreeName groups sit inside each
				// of them.
				returnValue.GroupDescriptions.Add(groupDescription);
				returnValue.GroupDescriptions.Add(treeGroupDescription);
				return returnValue;
			}
		}

		/// <summary>
		/// Builds the catalog and an empty network list but loads no values. One of the
		/// Set*Branding methods, or UpdateGUICustimization, must run before the properties hold
		/// data.
		/// </summary>
		public Branding()
		{
			// InitCustProperties reads CustomizationManager.Instance.UserState, so that singleton
			// must be ready before any Branding is constructed.
			InitCustProperties();

			this.m_Networks = new List<ImsiRef>();
		}

		/// <summary>
		/// Loads the built-in defaults: the Customization.xml resource embedded in the assembly
		/// that defines CustomizationBase, then images from resources named "Logic.Resources." plus
		/// each image's ImageNames entry. Every property gets CustLevel Generic, and its
		/// ShallBeSaved flag is not changed.
		/// </summary>
		public void SetGenericBranding()
		{
			Assembly customizationAssembly = Assembly.GetAssembly(typeof(CustomizationBase));
			// GetManifestResourceStream returns null when no resource has that name. SetBranding
			// then sets only CustLevel and loads no values.
			Stream customizationXmlStream = customizationAssembly.GetManifestResourceStream("Calvalin.Mbm.Customization.Customization.xml");
			SetBranding(customizationXmlStream, CustomizationProperty.CustomLevel.Generic);

			SetBrandedImages("Logic.Resources.", false);
		}

		/// <summary>
		/// Overlays OEM values from OEMGeneric.cust.xml and images from OEMGeneric.&lt;image
		/// name&gt; files onto whatever the properties already hold. If the XML file is missing,
		/// every property is still set to OEM level and marked to be saved, but no value changes.
		/// </summary>
		public void SetOemBranding()
		{
			string customizationXml = CustomizationManager.Instance.Project.ResourcePath + "OEMGeneric.cust.xml";
			Stream customizationXmlStream = null;
			if (File.Exists(customizationXml))
			{
				customizationXmlStream = new FileStream(customizationXml, FileMode.Open);
			}
			SetBranding(customizationXmlStream, CustomizationProperty.CustomLevel.OEM);

			// Image files are looked up as OEMGeneric.<ImageNames entry>. A missing file leaves
			// that image as it was.
			SetBrandedImages(CustomizationManager.Instance.Project.ResourcePath + "OEMGeneric.", true);

			if (customizationXmlStream != null)
			{
				customizationXmlStream.Close();
				customizationXmlStream.Dispose();
			}
		}

		/// <summary>
		/// Applies the operator layer on top of the OEM one: values from &lt;Folder&gt;.cust.xml,
		/// images and logo from &lt;Folder&gt;.* files, then the network list from OM.xml. For the
		/// OEM-generic profile it does nothing, so Logo and Networks are left as they are.
		/// </summary>
		public void SetOperatorBranding()
		{
			if (!IsOEMGeneric)
			{
				// Example: with ResourcePath "C:\Res\" and Folder "Op1" this reads
				// C:\Res\Op1.cust.xml, and image files are looked up as C:\Res\Op1.<image name>.
				string customizationXml = CustomizationManager.Instance.Project.ResourcePath + Folder + ".cust.xml";
				Stream customizationXmlStream = null;
				if (File.Exists(customizationXml))
				{
					customizationXmlStream = new FileStream(customizationXml, FileMode.Open);
				}
				SetBranding(customizationXmlStream, CustomizationProperty.CustomLevel.Operator);
				// The stream can be closed here because SetBranding has already parsed the whole
				// document into an XElement.
				if (customizationXmlStream != null)
					customizationXmlStream.Close();

				SetBrandedImages(CustomizationManager.Instance.Project.ResourcePath + Folder + ".", true);
				// SetLogo reads the <Folder> logo file itself and publishes it to the Modem
				// customization object and to Logo, apart from the OperatorLogo value that
				// SetBrandedImages may have loaded.
				SetLogo();

				// Cleared before reading, so the list is replaced rather than merged. If OM.xml is
				// missing or has no matching operator, the profile ends up with no networks.
				m_Networks.Clear();
				string operatorsXml = CustomizationManager.Instance.Project.ResourcePath + "OM.xml";
				if (File.Exists(operatorsXml))
				{
					// The load is outside the try block, so a malformed OM.xml throws to the
					// caller, while errors in individual entries are caught below.
					XElement tempDoc = XElement.Load(operatorsXml);
					try
					{
						// The query is lazy and runs at the Count call. An Operator element
						// without a Name attribute throws there, and the catch then leaves the
						// network list empty.
						IEnumerable<XElement> operatorElements = tempDoc.Elements("Operator").Where(e => (e.Attribute("Name").Value.Equals(Name)));
						if (operatorElements.Count<XElement>() > 0)
						{
							// Only the first element with this name is read. SaveBranding and
							// CleanUpBeforeRemove likewise act only on the first match.
							XElement operatorElement = operatorElements.First();
							foreach (XElement item in operatorElement.Elements("ImsiRef"))
							{
								ImsiRef imsiRef = ModelObjectFactory.Create<ImsiRef>();
								// Example: <ImsiRef MCC="240" MNC="07" ThreeDigitMNC="false"/>
								// gives MCC 240 and MNC 7. int.Parse drops leading zeros, so only
								// the ThreeDigitMNC flag records whether the MNC had two or three
								// digits.
								imsiRef.MCC = int.Parse(item.Attribute("MCC").Value);
								imsiRef.MNC = int.Parse(item.Attribute("MNC").Value);
								// bool.Parse accepts "true" and "false" in any letter case, which
								// covers the text SaveBranding writes. Other text or a missing
								// attribute throws; the loop stops and the networks added so far
								// are kept.
								imsiRef.HasThreeLetterMNC = bool.Parse(item.Attribute("ThreeDigitMNC").Value);
								m_Networks.Add(imsiRef);
							}
						}
					}
					catch { }
				}
			}
		}

		/// <summary>
		/// Writes the current layer to disk in two steps: property values to
		/// &lt;Folder&gt;.cust.xml, then, for operator profiles, this operator's entry in OM.xml.
		/// SetOemBranding reads OEMGeneric.cust.xml, so OEM-generic values load back only if that
		/// profile's Folder is "OEMGeneric".
		/// </summary>
		public void SaveBranding()
		{
			List<CustomizationProperty> propertiesToSave;
			if (IsOEMGeneric)
			{
				// The OEM-generic profile saves entries whose OEMValue is set, and operators save
				// entries whose OperatorValue is set. Image entries are left out, and UpdateImage
				// copies their files into ResourcePath instead. ImageStrip entries pass this
				// filter. Entries whose IsValid is false are not written and keep their changed
				// state.
				propertiesToSave = m_allProperties.Where<CustomizationProperty>(p => p.OEMValue != null && p.Type != CustomizationProperty.PropType.Image && p.IsValid).ToList<CustomizationProperty>();
			}
			else
			{
				propertiesToSave = m_allProperties.Where<CustomizationProperty>(p => p.OperatorValue != null && p.Type != CustomizationProperty.PropType.Image && p.IsValid).ToList<CustomizationProperty>();
			}

			// When nothing qualifies, no file is written and an existing <Folder>.cust.xml stays
			// unchanged. Clearing every value therefore does not empty the file.
			if (propertiesToSave != null && propertiesToSave.Count > 0)
			{
				// The outer constructor copies the inner element, giving a root named
				// Customization. Each value becomes a child element named by PropertyName, which
				// is the flat layout SetBranding reads back with Element(PropertyName).
				XElement xmlDoc = new XElement(new XElement("Customization"));
				foreach (CustomizationProperty cp in propertiesToSave)
				{
					xmlDoc.Add(new XElement(cp.PropertyName, cp.GetValue()));
					// AcceptChanges runs for each property inside this loop, before the Save call
					// below.
					cp.AcceptChanges();
				}

				// Overwrites the whole file, so values that were not selected above are no longer
				// in it.
				xmlDoc.Save(CustomizationManager.Instance.Project.ResourcePath + Folder + ".cust.xml");
			}

			if (!IsOEMGeneric)
			{
				string operatorsXml = CustomizationManager.Instance.Project.ResourcePath + "OM.xml";
				// On the first save OM.xml is created with an empty OperatorMapping root, so the
				// load below always finds a document.
				if (!File.Exists(operatorsXml))
				{
					XElement root = new XElement("OperatorMapping");
					root.Save(operatorsXml);
				}
				XElement tempDoc = XElement.Load(operatorsXml);
				try
				{
					// An existing entry for this Name is removed and a new one is appended, so the
					// operator moves to the end of OM.xml. If any Operator element lacks a Name
					// attribute, this query throws and the catch skips writing OM.xml.
					IEnumerable<XElement> operatorElements = tempDoc.Elements("Operator").Where(e => (e.Attribute("Name").Value.Equals(Name)));
					if (operatorElements.Count<XElement>() > 0)
					{
						operatorElements.First().Remove();
					}

					XElement operatorElement = new XElement("Operator");
					operatorElement.Add(new XAttribute("Name", Name));
					// Folder is stored next to Name, but SetOperatorBranding finds the entry by
					// Name alone.
					operatorElement.Add(new XAttribute("Folder", Folder));
					foreach (ImsiRef imsiRef in m_Networks)
					{
						XElement imsiRefElement = new XElement("ImsiRef");
						imsiRefElement.Add(new XAttribute("MCC", imsiRef.MCC));
						imsiRefElement.Add(new XAttribute("MNC", imsiRef.MNC));
						// Example: MCC 240, MNC 7 and ThreeDigitMNC false are written as MCC="240"
						// MNC="7" ThreeDigitMNC="false", the format SetOperatorBranding parses.
						imsiRefElement.Add(new XAttribute("ThreeDigitMNC", imsiRef.HasThreeLetterMNC));
						operatorElement.Add(imsiRefElement);
					}
					tempDoc.Add(operatorElement);

					tempDoc.Save(operatorsXml);
					// The network dirty flag is reset only here, after OM.xml has been saved. An
					// OEM-generic save never reaches this line, so a dirty flag set on that
					// profile stays set.
					m_hasChanged = false;
					CustomizationManager.Instance.Project.RaisePropertyChanged("HasChanged");
				}
				catch { }
			}
		}

		/// <summary>
		/// Lets the user pick a replacement for an Image or ImageStrip entry, checks it with
		/// IsFormatOK, copies it over &lt;Folder&gt;.&lt;ImageNames entry&gt; in ResourcePath and
		/// stores that path in the property. Entries of other types are ignored.
		/// </summary>
		public void UpdateImage(CustomizationProperty cp)
		{
			if (cp.Type == CustomizationProperty.PropType.Image || cp.Type == CustomizationProperty.PropType.ImageStrip)
			{
				OpenFileDialog fileDialog = new OpenFileDialog();
				// The dialog's result is not checked. On cancel FileName is an empty string,
				// File.Exists returns false for it, and nothing happens.
				fileDialog.ShowDialog();
				if (fileDialog.FileName != null)
				{
					if (File.Exists(fileDialog.FileName))
					{
						//Check the format of the image if it is one of these ones
						if (!IsFormatOK(cp.PropertyName, fileDialog.FileName))
							return;

						// The copy overwrites the profile's image file at once, before any
						// SaveBranding. The target name comes from the entry's ImageNames value,
						// not from the chosen file, so the copy keeps the slot's name whatever
						// extension the chosen file had.
						File.Copy(fileDialog.FileName, CustomizationManager.Instance.Project.ResourcePath + Folder + "." + CustomizationBase.ImageNames[cp.PropertyName], true);
						// The property receives the file path as a string, while SetBrandedImages
						// passes decoded images.
						cp.SetValue(CustomizationManager.Instance.Project.ResourcePath + Folder + "." + CustomizationBase.ImageNames[cp.PropertyName]);
					}
				}
			}
		}

		/// <summary>
		/// Returns false, after showing a message box, when the chosen file breaks a rule for its
		/// target. Both strips must split into equal frames of at most 255 pixels wide and 255
		/// high. Slots whose ImageNames entry ends in .ico need a file ending in .ico. Any other
		/// file passes without being opened.
		/// </summary>
		private bool IsFormatOK(string propertyName, string filePath)
		{
			if (propertyName.Equals("WMStatusImageStrip"))
			{
				System.Drawing.Image strip = System.Drawing.Image.FromFile(filePath);

				// The status strip is read as WMCustomization.MAIN_ICONS_IMAGE_STRIP_COUNT frames
				// side by side. The width must divide evenly by that count, and both the frame
				// width and the strip height must be at most 255.
				if (strip.Width % WMCustomization.MAIN_ICONS_IMAGE_STRIP_COUNT != 0 || strip.Width / WMCustomization.MAIN_ICONS_IMAGE_STRIP_COUNT > 255 || strip.Height > 255)
				{
					MessageBox.Show("Not a valid image format. you have to have 15 equal sized images in the strip, MaxWidth=255 MaxHeight=255");
					return false;
				}
			}
			if (propertyName.Equals("WMTrayImageStrip"))
			{
				System.Drawing.Image strip = System.Drawing.Image.FromFile(filePath);

				// Example for the tray strip: a 144 by 16 image gives 144 % 9 = 0 and 16-pixel
				// frames, so it passes. A width of 150 leaves a remainder of 6, and a width of
				// 2304 gives 256-pixel frames, so both are rejected.
				if (strip.Width % 9 != 0 || strip.Width / 9 > 255 || strip.Height > 255)
				{
					MessageBox.Show("Not a valid image format. you have to have 9 equal sized images in the strip, MaxWidth=255 MaxHeight=255");
					return false;
				}
			}

			// Keys.Contains guards the indexer, so names without an ImageNames entry skip this
			// rule. The extension test is case-sensitive, so a file ending in .ICO is rejected.
			if (CustomizationBase.ImageNames.Keys.Contains(propertyName) &&
				CustomizationBase.ImageNames[propertyName].EndsWith(".ico") &&
				!filePath.EndsWith(".ico"))
			{
				MessageBox.Show("Not a valid image format. It has to be an icon file.");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reloads the OEM layer, then the operator layer on top of it, lets each top-level entry
		/// refresh itself, and sets the logo again. The order matters: swapping the first two calls
		/// would let OEM values overwrite operator values and leave CustLevel at OEM.
		/// </summary>
		public void UpdateGUICustimization()
		{
			SetOemBranding();
			SetOperatorBranding();
			foreach (CustomizationProperty cp in CustomizationProperties)
			{
				cp.UpdateGUICustimization();
			}
			// For operator profiles SetOperatorBranding has already called SetLogo. This call also
			// reloads the logo for the OEM-generic profile, whose logo file is likewise
			// <Folder>.<logo name>.
			SetLogo();
		}

		/// <summary>
		/// Appends without checking for null or duplicates. The profile is marked dirty, which
		/// notifies the project, before the list changes and Networks is raised.
		/// </summary>
		public void AddImsiRef(ImsiRef imsiRef)
		{
			HasChanged = true;
			this.m_Networks.Add(imsiRef);
			FirePropertyChanged("Networks");
		}

		/// <summary>
		/// Removes what an operator profile left on disk: its entry in OM.xml and every file in
		/// ResourcePath whose name up to the first dot equals Folder. The OEM-generic profile is
		/// left untouched.
		/// </summary>
		public void CleanUpBeforeRemove()
		{
			if (IsOEMGeneric)
				return;

			string operatorsXml = CustomizationManager.Instance.Project.ResourcePath + "OM.xml";
			if (File.Exists(operatorsXml))
			{
				// As in SetOperatorBranding, a malformed OM.xml throws from this load. A failure
				// in the query is caught, and the file is then not saved.
				XElement tempDoc = XElement.Load(operatorsXml);
				try
				{
					IEnumerable<XElement> operatorElements = tempDoc.Elements("Operator").Where(e => (e.Attribute("Name").Value.Equals(Name)));
					if (operatorElements.Count<XElement>() > 0)
					{
						// Only the first entry with this Name is removed; any later duplicates
						// stay.
						operatorElements.First().Remove();
					}
					tempDoc.Save(operatorsXml);
				}
				catch { }
			}
			//Remove the files too
			string[] filesInFolder = Directory.GetFiles(CustomizationManager.Instance.Project.ResourcePath);
			// File deletion runs whether or not OM.xml existed.
			foreach (string file in filesInFolder)
			{
				string[] fileDirectorySplit = file.Split(Path.DirectorySeparatorChar);
				if (fileDirectorySplit.Length > 0)
				{
					// Example: with Folder "Op1", the files Op1.cust.xml and Op1.x.png match,
					// because the text before the first dot is "Op1", and are deleted;
					// Op1x.cust.xml and OM.xml are kept. A Folder that contains a dot never
					// matches, and the comparison is case-sensitive.
					string filename = fileDirectorySplit[fileDirectorySplit.Length - 1].Split('.')[0];
					if (filename.Equals(Folder))
					{
						File.Delete(file);
					}
				}
			}
		}

		/// <summary>
		/// Copies a file the user picks over the operator logo file &lt;Folder&gt;.&lt;logo
		/// name&gt; and reloads it through SetLogo. The change is on disk at once and takes effect
		/// without SaveBranding.
		/// </summary>
		public void UpdateLogo()
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.ShowDialog();
			// As in UpdateImage, a cancelled dialog leaves FileName empty and the File.Exists
			// check stops the copy.
			if (fileDialog.FileName != null)
			{
				if (File.Exists(fileDialog.FileName))
				{
					string propertyFileName = CustomizationManager.Instance.Project.ResourcePath + Folder + "." + CustomizationBase.ImageNames[OPERATOR_LOGO_PROPERTY_NAME];
					System.IO.File.Copy(fileDialog.FileName, propertyFileName, true);
					SetLogo();
				}
			}
		}

		/// <summary>
		/// A null selection is ignored. Otherwise the profile is marked dirty even if the object is
		/// not in the list, and List.Remove removes only the first element equal to it.
		/// </summary>
		public void RemoveImsiRef(ImsiRef SelectedImsiRef)
		{
			if (SelectedImsiRef != null)
			{
				HasChanged = true;
				this.m_Networks.Remove(SelectedImsiRef);
				FirePropertyChanged("Networks");
			}
		}

		#region INIT
		/// <summary>
		/// Builds the fixed catalog in display order and derives m_allProperties from it. Each
		/// PropertyName is the element name in *.cust.xml and, for images, the key into
		/// CustomizationBase.ImageNames. The tree and XML groups drive CustomizationView. Entries
		/// that depend on UserState.ShowSingleAppCustimization are added only if that flag is set
		/// when the Branding is constructed.
		/// </summary>
		private void InitCustProperties()
		{
			// Creates a new list, so any call replaces every entry and its loaded values.
			CustomizationProperties = new List<CustomizationProperty>();

			if (CustomizationManager.Instance.UserState.ShowSingleAppCustimization)
			{
				// Added first, and only when single-app customization is enabled. IsOEMSpecific
				// hides it from operator profiles in CustomizationView.
				CustomizationProperties.Add(new CustomizationProperty
				{
					PropertyName = "RunInSingleAppMode",
					DisplayName = "Single App",
					Type = CustomizationProperty.PropType.boolean,
					TreeGroup = CustomizationProperty.TreeGroups.GenericFunctionality,
					XmlGroup = CustomizationProperty.XmlGroups.Generic,
					HasChanged = false,
					IsOEMSpecific = true
				});
			}

			#region Generic Files

			// Generic-group entries without IsOEMSpecific can be edited in both OEM and operator
			// profiles. As for every entry, SetBranding passes the element's text to SetValue as a
			// string; how the Xaml type uses it is up to CustomizationProperty.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericMainWindowBgColor",
				DisplayName = "Main window background color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			// A boolean switch stored in the same Generic XML group as the colours around it, so
			// it is saved and loaded under its own element name like them.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "UseImageAsMainBackground",
				DisplayName = "Use image as main background",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			// Image-typed: SetBrandedImages loads it from a resource or file named by its
			// ImageNames entry, SaveBranding skips it, and UpdateImage replaces its file. Every
			// Image or ImageStrip entry needs an ImageNames key, or those methods throw.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericMainBgImage",
				DisplayName = "Main window background image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericMessageBoxBGColor",
				DisplayName = "Message boxes background color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericOtherWindowsBgColor",
				DisplayName = "Other windows background color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});

			// The main-tab entries here and the inner-tab entries below follow the same passive,
			// active and mouse-over pattern. Each is saved and loaded under its own element, and
			// nothing ties the three values together.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericMainTabPassiveBgColor",
				DisplayName = "Main tab: Passive",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericMainTabActiveBgColor",
				DisplayName = "Main tab: Active",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericMainTabMouseOverBgColor",
				DisplayName = "Main tab: MouseOver",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericMainTabBorderColor",
				DisplayName = "Main tab border",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericInnerTabPassiveBgColor",
				DisplayName = "Inner tab: Passive",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericInnerTabActiveBgColor",
				DisplayName = "Inner tab: Active",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericInnerTabMouseOverBgColor",
				DisplayName = "Inner tab: MouseOver",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericGroupBoxBorderColor",
				DisplayName = "GroupBox border",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});

			//App
			List<CustomizationProperty> cpAppTitleFont = new List<CustomizationProperty>();
			// Font-group members are not added to CustomizationProperties. They are reached only
			// through the group entry's PropertyGroup, which m_allProperties expands so each
			// member is still loaded and saved on its own.
			cpAppTitleFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericAppTitleFontColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpAppTitleFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericAppTitleFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpAppTitleFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericAppTitleFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			// The group entry has an empty PropertyName and holds no value. m_allProperties leaves
			// it out, so it is never looked up in or written to the XML files.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Application title",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false,
				PropertyGroup = cpAppTitleFont
			});
			//Init
			List<CustomizationProperty> cpInitFont = new List<CustomizationProperty>();
			// Same colour, size and weight triple as the application-title group. Only the
			// PropertyName values matter for loading and saving, and they must match the element
			// names already in existing files.
			cpInitFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericInitializingFontColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpInitFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericInitializingFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpInitFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericInitializingFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Initializing text",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false,
				PropertyGroup = cpInitFont
			});

			//Content
			List<CustomizationProperty> cpContentFont = new List<CustomizationProperty>();
			cpContentFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericContentFontColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpContentFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericContentFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpContentFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericContentFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Content text",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false,
				PropertyGroup = cpContentFont
			});

			//Header
			List<CustomizationProperty> cpHeaderFont = new List<CustomizationProperty>();
			cpHeaderFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericHeaderFontColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpHeaderFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericHeaderFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpHeaderFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericHeaderFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Header text",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false,
				PropertyGroup = cpHeaderFont
			});

			//MainTab
			List<CustomizationProperty> cpMainTabFont = new List<CustomizationProperty>();
			cpMainTabFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericMainTabFontColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpMainTabFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericMainTabFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpMainTabFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericMainTabFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Main tab menu",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false,
				PropertyGroup = cpMainTabFont
			});

			//InnerTab
			List<CustomizationProperty> cpInnerTabFont = new List<CustomizationProperty>();
			cpInnerTabFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericInnerTabFontColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpInnerTabFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericInnerTabFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpInnerTabFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericInnerTabFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Inner tab menu",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false,
				PropertyGroup = cpInnerTabFont
			});

			//Link
			List<CustomizationProperty> cpLinkFont = new List<CustomizationProperty>();
			cpLinkFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericInnerTabLinkFontColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpLinkFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericInnerTabLinkFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpLinkFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericInnerTabLinkFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Inner tab: Links",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false,
				PropertyGroup = cpLinkFont
			});

			//MBContent
			List<CustomizationProperty> cpMBContentFont = new List<CustomizationProperty>();
			cpMBContentFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericMessageBoxContentFontColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpMBContentFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericMessageBoxContentFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpMBContentFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericMessageBoxContentFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Message box content",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false,
				PropertyGroup = cpMBContentFont
			});

			//Helplink
			List<CustomizationProperty> cpHelpLinkFont = new List<CustomizationProperty>();
			cpHelpLinkFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericHelpLinkFontColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpHelpLinkFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericHelpLinkFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpHelpLinkFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericHelpLinkFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Help & utility links",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.GenericFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false,
				PropertyGroup = cpHelpLinkFont
			});

			//GenericImages
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMHelpIcon",
				DisplayName = "Help Link Icon",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.GenericImages,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			// A second help image next to WMHelpIcon. IsFormatOK demands a .ico file for it only
			// if its ImageNames entry ends in .ico.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "HelpIcon",
				DisplayName = "Help Link Icon (.ico)",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.GenericImages,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});

			//Button
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericNeutralButtonColor",
				DisplayName = "Neutral button",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericButton,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			// Button colours are separate entries in the GenericButton tree group. The button font
			// group below uses that tree group too, not GenericFontStyle.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericMouseOverButtonColor",
				DisplayName = "MouseOver button",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericButton,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericPressedButtonColor",
				DisplayName = "Pressed button",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericButton,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericDisabledButtonColor",
				DisplayName = "Disabled button",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericButton,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericButtonStrokeColor",
				DisplayName = "Button stroke",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericButton,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GenericDisabledButtonStrokeColor",
				DisplayName = "Disabled button stroke",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericButton,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			//ButtonFont
			List<CustomizationProperty> cpButtonFont = new List<CustomizationProperty>();
			cpButtonFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericButtonFontColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericButton,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpButtonFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericButtonFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.GenericButton,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			cpButtonFont.Add(new CustomizationProperty
			{
				PropertyName = "GenericButtonFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericButton,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false
			});
			// Placed under GenericButton instead of GenericFontStyle, so CustomizationView shows
			// it among the button colours rather than with the other generic font groups.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Button text",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.GenericButton,
				XmlGroup = CustomizationProperty.XmlGroups.Generic,
				HasChanged = false,
				PropertyGroup = cpButtonFont
			});

			#endregion

			#region WM

			// The WM branding texts are IsOEMSpecific, so operator profiles cannot edit them in
			// CustomizationView. SetBranding still loads them from an operator's file when the
			// element is present, because it walks every flattened entry.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMApplicationTitle",
				DisplayName = "Application Title",
				Type = CustomizationProperty.PropType.Text,
				TreeGroup = CustomizationProperty.TreeGroups.WMBranding,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "AboutCopyrightText",
				DisplayName = "Copyright Text",
				Type = CustomizationProperty.PropType.Text,
				TreeGroup = CustomizationProperty.TreeGroups.WMBranding,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "AboutSupportText",
				DisplayName = "Support URL",
				Type = CustomizationProperty.PropType.Text,
				TreeGroup = CustomizationProperty.TreeGroups.WMBranding,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});

			//FuncSetts
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMFunctionShowRadioConnectionSetting",
				DisplayName = "Radio: Show manage radio (regular)",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMIsHpCaslEnabled",
				DisplayName = "Radio [FABRIKAM]: Show manage radio (Enable CASL)",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			// Element names are matched exactly, so this name, unlike its neighbours without a WM
			// prefix, must stay as written for existing files to load.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "ImportedProfilesActive",
				DisplayName = "Show import profiles button",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMFunctionShowRadioSetting",
				DisplayName = "Radio: Show radio state",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMFunctionPossibleToChooseRAT",
				DisplayName = "Radio: Show RAT",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMShowFrequencyBandSelection",
				DisplayName = "Radio: Show frequency band",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			// Changing this PropertyName would stop existing .cust.xml files from loading the
			// value, because SetBranding looks the element up by the exact name.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMFuntionShowAutoConnectionSetting",
				DisplayName = "Connection: Show connection handling",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "NeverDisplayNoNetwork",
				DisplayName = "Never display No Network",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMShowRoamingAgreed",
				DisplayName = "Show roaming agreement pop-up",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMCloseConnectionWhenExitWM",
				DisplayName = "Close connection on exit",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMShowGpsLink",
				DisplayName = "Show GPS link",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMDisplay3GWithUMTS",
				DisplayName = "Show 3G/UMTS not UMTS",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});

			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "ActivationReminderSupported",
				DisplayName = "[CONTOSO] Show Activation Reminder",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMShowSimToolkitSettings",
				DisplayName = "Show SIM Toolkit Settings",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				IsOEMSpecific = true
			});

			// Checks the single-app flag a second time. These two WM switches exist only when the
			// flag was set at construction, and files saved without them simply lack those
			// elements.
			if (CustomizationManager.Instance.UserState.ShowSingleAppCustimization)
			{
				this.CustomizationProperties.Add(new CustomizationProperty
				{
					PropertyName = "WMDisplayHSPAnot3G",
					DisplayName = "Display HSPA not 3G",
					Type = CustomizationProperty.PropType.boolean,
					TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
					XmlGroup = CustomizationProperty.XmlGroups.WM,
					HasChanged = false,
					IsOEMSpecific = true
				});
				this.CustomizationProperties.Add(new CustomizationProperty
				{
					PropertyName = "WMShowHelpLink",
					DisplayName = "Show Help link",
					Type = CustomizationProperty.PropType.boolean,
					TreeGroup = CustomizationProperty.TreeGroups.WMFunctionality,
					XmlGroup = CustomizationProperty.XmlGroups.WM,
					HasChanged = false,
					IsOEMSpecific = true
				});
			}

			//BG
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMStatusWindowBgColor",
				DisplayName = "Status window background color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GenericBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			// The status window colour just above sits in the generic background tree while
			// belonging to the WM XML group. From here on the reception bar colours use the WM
			// background tree.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMStatusBarConnectedColor",
				DisplayName = "Reception bar: Connected",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMStatusBarDisconnectedColor",
				DisplayName = "Reception bar: Disconnected",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMStatusBarStrokeColor",
				DisplayName = "Reception bar: Stroke",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMBackgroundColors,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});

			//WMTextboxFont
			List<CustomizationProperty> cpWMTextBoxFont = new List<CustomizationProperty>();
			// These members carry their own display names, unlike the generic font-group members,
			// and the group entry below still has its own DisplayName.
			cpWMTextBoxFont.Add(new CustomizationProperty
			{
				PropertyName = "WMTextboxFieldColor",
				DisplayName = "WM Textbox Field Color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			cpWMTextBoxFont.Add(new CustomizationProperty
			{
				PropertyName = "WMTextboxFieldFontSize",
				DisplayName = "WM Textbox Field Font Size",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			cpWMTextBoxFont.Add(new CustomizationProperty
			{
				PropertyName = "WMTextboxFieldFontWeight",
				DisplayName = "WM Textbox Field Font Weight",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Textbox Field",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				PropertyGroup = cpWMTextBoxFont
			});

			//WMTextOperatorFont
			List<CustomizationProperty> cpWMStatusWindowManageRadioMessageFont = new List<CustomizationProperty>();
			cpWMStatusWindowManageRadioMessageFont.Add(new CustomizationProperty
			{
				PropertyName = "WMTextOperatorColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			cpWMStatusWindowManageRadioMessageFont.Add(new CustomizationProperty
			{
				PropertyName = "WMTextOperatorFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			cpWMStatusWindowManageRadioMessageFont.Add(new CustomizationProperty
			{
				PropertyName = "WMTextOperatorFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Operator and network",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				PropertyGroup = cpWMStatusWindowManageRadioMessageFont
			});

			//WMStatusBarServiceType
			List<CustomizationProperty> cpWMStatusBarServiceTypeFont = new List<CustomizationProperty>();
			cpWMStatusBarServiceTypeFont.Add(new CustomizationProperty
			{
				PropertyName = "WMTextServiceTypeColor",
				DisplayName = "Service Type Text Color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			cpWMStatusBarServiceTypeFont.Add(new CustomizationProperty
			{
				PropertyName = "WMTextServiceTypeFontSize",
				DisplayName = "Service Type Text Font Size",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			cpWMStatusBarServiceTypeFont.Add(new CustomizationProperty
			{
				PropertyName = "WMTextServiceTypeFontWeight",
				DisplayName = "Service Type Text Font Weight",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Service Type",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				PropertyGroup = cpWMStatusBarServiceTypeFont
			});

			//StatusWindowApplicationTitle
			List<CustomizationProperty> cpStatusConnectionStateTitleFont = new List<CustomizationProperty>();
			cpStatusConnectionStateTitleFont.Add(new CustomizationProperty
			{
				PropertyName = "StatusWindowTitleFontColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			cpStatusConnectionStateTitleFont.Add(new CustomizationProperty
			{
				PropertyName = "StatusWindowTitleFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			cpStatusConnectionStateTitleFont.Add(new CustomizationProperty
			{
				PropertyName = "StatusWindowTitleFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Status window: Application title",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				PropertyGroup = cpStatusConnectionStateTitleFont
			});
			//StatusWindowConnectionState
			List<CustomizationProperty> cp3GConnectionStateFont = new List<CustomizationProperty>();
			cp3GConnectionStateFont.Add(new CustomizationProperty
			{
				PropertyName = "StatusWindowHeaderFontColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			cp3GConnectionStateFont.Add(new CustomizationProperty
			{
				PropertyName = "StatusWindowHeaderFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			cp3GConnectionStateFont.Add(new CustomizationProperty
			{
				PropertyName = "StatusWindowHeaderFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Status: Connection state",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				PropertyGroup = cp3GConnectionStateFont
			});
			//StatusWindowContentFont
			List<CustomizationProperty> cpOtherStatusWindowFont = new List<CustomizationProperty>();
			cpOtherStatusWindowFont.Add(new CustomizationProperty
			{
				PropertyName = "StatusWindowContentFontColor",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			cpOtherStatusWindowFont.Add(new CustomizationProperty
			{
				PropertyName = "StatusWindowContentFontSize",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			cpOtherStatusWindowFont.Add(new CustomizationProperty
			{
				PropertyName = "StatusWindowContentFontWeight",
				DisplayName = "",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Status: Content",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.WMFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false,
				PropertyGroup = cpOtherStatusWindowFont
			});

			//Images
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMApplicationIcon",
				DisplayName = "WM Application Icon (.ico)",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.WMImages,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			// WM images are all Image-typed and top-level, so SetBrandedImages loads them
			// directly. Each needs an ImageNames key and a matching property on one of the
			// customization objects it searches.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMMainIcon",
				DisplayName = "Main Image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.WMImages,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMMobileBroadbandBlack",
				DisplayName = "Logo",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.WMImages,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMSmsLinkIcon",
				DisplayName = "SMS Link Image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.WMImages,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMUploadIcon",
				DisplayName = "Upload Image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.WMImages,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMDownloadIcon",
				DisplayName = "Download Image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.WMImages,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMDurationIcon",
				DisplayName = "Duration Image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.WMImages,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			// Uses OPERATOR_LOGO_PROPERTY_NAME, so besides UpdateLogo and SetLogo this entry is
			// also loaded by SetBrandedImages and can be replaced through UpdateImage. All these
			// paths write the same <Folder> file.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = OPERATOR_LOGO_PROPERTY_NAME,
				DisplayName = "Operator Image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.WMImages,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			// ImageStrip entries are decoded to a Bitmap by SetBrandedImages and checked by
			// IsFormatOK for frame layout. Unlike Image entries they pass SaveBranding's type
			// filter.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMStatusImageStrip",
				DisplayName = "Status Images",
				Type = CustomizationProperty.PropType.ImageStrip,
				TreeGroup = CustomizationProperty.TreeGroups.WMImages,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "WMTrayImageStrip",
				DisplayName = "Tray Icons",
				Type = CustomizationProperty.PropType.ImageStrip,
				TreeGroup = CustomizationProperty.TreeGroups.WMImages,
				XmlGroup = CustomizationProperty.XmlGroups.WM,
				HasChanged = false
			});

			#endregion

			#region SMS

			// The SMS and GPS regions follow the WM layout: an OEM-specific title, OEM-only
			// switches, then colours, font groups and images, all in their own XML group.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSApplicationTitle",
				DisplayName = "Application Title",
				Type = CustomizationProperty.PropType.Text,
				TreeGroup = CustomizationProperty.TreeGroups.SMSBranding,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false,
				IsOEMSpecific = true
			});

			//Functionality
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SmsDefaultConcatNumber",
				DisplayName = "Default value: Concat sms",
				Type = CustomizationProperty.PropType.ComboBoxInt,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false,
				IsOEMSpecific = true
			});

			//Backgrounds
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSMessageHeaderBG",
				DisplayName = "Message header",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSBackgrounds,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			// SMS background colours are plain Xaml entries, editable by both OEM and operator
			// profiles since none is marked IsOEMSpecific.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSMessageContentBG",
				DisplayName = "Message content",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSBackgrounds,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSVCCExpanderHeaderBG",
				DisplayName = "VCContact message header",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSBackgrounds,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSVCCExpanderContentBG",
				DisplayName = "VCContact message content",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSBackgrounds,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSInfoMessageBG",
				DisplayName = "Information message",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSBackgrounds,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSCompressedPhonebookBG",
				DisplayName = "Small phonebook",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSBackgrounds,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSContactHeaderBG",
				DisplayName = "Contacts header",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSBackgrounds,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSContactContentBG",
				DisplayName = "Contacts content",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSBackgrounds,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSGroupHeaderBG",
				DisplayName = "Groups header",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSBackgrounds,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSGroupContentBG",
				DisplayName = "Groups content",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSBackgrounds,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSSelectionBorder",
				DisplayName = "Selection border",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSBackgrounds,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});

			//SmsMessageHeaderFont
			List<CustomizationProperty> cpSmsMessageHeaderFont = new List<CustomizationProperty>();
			// Like the WM textbox group, these members have their own display names. The XML
			// element names remain the PropertyName values.
			cpSmsMessageHeaderFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSMessageHeaderColor",
				DisplayName = "SMS Message Header Color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsMessageHeaderFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSMessageHeaderFontSize",
				DisplayName = "SMS Message Header Font Size",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsMessageHeaderFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSMessageHeaderFontWeight",
				DisplayName = "SMS Message Header Font Weight",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Message Header",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false,
				PropertyGroup = cpSmsMessageHeaderFont
			});

			//SmsMessageContentFont
			List<CustomizationProperty> cpSmsMessageContentFont = new List<CustomizationProperty>();
			cpSmsMessageContentFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSMessageContentColor",
				DisplayName = "SMS Message Content Color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsMessageContentFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSMessageContentFontSize",
				DisplayName = "SMS Message Content Font Size",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsMessageContentFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSMessageContentFontWeight",
				DisplayName = "SMS Message Content Font Weight",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Message Content",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false,
				PropertyGroup = cpSmsMessageContentFont
			});

			//SmsContactHeaderFont
			List<CustomizationProperty> cpSmsContactHeaderFont = new List<CustomizationProperty>();
			cpSmsContactHeaderFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSContactHeaderColor",
				DisplayName = "Contact Name Color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsContactHeaderFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSContactHeaderFontSize",
				DisplayName = "Contact Name Font Size",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsContactHeaderFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSContactHeaderFontWeight",
				DisplayName = "Contact Name Font Weight",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Contact Header",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false,
				PropertyGroup = cpSmsContactHeaderFont
			});

			//SmsContactContentFont
			List<CustomizationProperty> cpSmsContactContentFont = new List<CustomizationProperty>();
			cpSmsContactContentFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSContactContentColor",
				DisplayName = "SMS Contact Content Color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsContactContentFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSContactContentFontSize",
				DisplayName = "SMS Contact Content Font Size",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsContactContentFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSContactContentFontWeight",
				DisplayName = "SMS Contact Content Font Weight",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Contact Content",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false,
				PropertyGroup = cpSmsContactContentFont
			});

			//SmsGroupHeaderFont
			List<CustomizationProperty> cpSmsGroupHeaderFont = new List<CustomizationProperty>();
			cpSmsGroupHeaderFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSGroupHeaderColor",
				DisplayName = "SMS Group Header Color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsGroupHeaderFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSGroupHeaderFontSize",
				DisplayName = "SMS Group Header Font Size",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsGroupHeaderFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSGroupHeaderFontWeight",
				DisplayName = "SMS Group Header Font Weight",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Group Header",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false,
				PropertyGroup = cpSmsGroupHeaderFont
			});

			//SmsGroupContentFont
			List<CustomizationProperty> cpSmsGroupContentFont = new List<CustomizationProperty>();
			cpSmsGroupContentFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSGroupContentColor",
				DisplayName = "SMS Group Content Color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsGroupContentFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSGroupContentFontSize",
				DisplayName = "SMS Group Content Font Size",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsGroupContentFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSGroupContentFontWeight",
				DisplayName = "SMS Group Content Font Weight",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Group Content",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false,
				PropertyGroup = cpSmsGroupContentFont
			});

			//SmsSmallPhonebookFont
			List<CustomizationProperty> cpSmsSmallPhonebookFont = new List<CustomizationProperty>();
			cpSmsSmallPhonebookFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSSmallPhonebookContentColor",
				DisplayName = "SMS Small Phonebook Content Color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsSmallPhonebookFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSSmallPhonebookContentFontSize",
				DisplayName = "SMS Small Phonebook Content Font Size",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsSmallPhonebookFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSSmallPhonebookContentFontWeight",
				DisplayName = "SMS Small Phonebook Content Font Weight",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Small Phonebook Content",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false,
				PropertyGroup = cpSmsSmallPhonebookFont
			});

			//SmsTextboxContentFont
			List<CustomizationProperty> cpSmsTextboxContentFont = new List<CustomizationProperty>();
			cpSmsTextboxContentFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSTextboxFieldColor",
				DisplayName = "SMS Textbox Field Color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsTextboxContentFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSTextboxFieldFontSize",
				DisplayName = "SMS Textbox Field Font Size",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsTextboxContentFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSTextboxFieldFontWeight",
				DisplayName = "SMS Textbox Field Font Weight",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Textbox Field",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false,
				PropertyGroup = cpSmsTextboxContentFont
			});

			//SmsLenghtFont
			List<CustomizationProperty> cpSmsLengthFont = new List<CustomizationProperty>();
			cpSmsLengthFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSLengthColor",
				DisplayName = "Length Color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsLengthFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSLengthFontSize",
				DisplayName = "Length Font Size",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			cpSmsLengthFont.Add(new CustomizationProperty
			{
				PropertyName = "SMSLengthFontWeight",
				DisplayName = "Length Font Weight",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});

			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "Message Length",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.SMSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false,
				PropertyGroup = cpSmsLengthFont
			});

			//SMSImages
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSApplicationIcon",
				DisplayName = "Window Application Icon (.ico)",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			// Every SMS image needs an ImageNames key and a property with the same name, ignoring
			// case, on the Modem, Messaging, Positioning or SingleApp customization object;
			// otherwise SetBrandedImages throws once the image file or resource is found.
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSMainIcon",
				DisplayName = "Main image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSInboxIcon",
				DisplayName = "Inbox image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSDraftIcon",
				DisplayName = "Draft image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSOutboxIcon",
				DisplayName = "Outbox image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSSentIcon",
				DisplayName = "Sent image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSNewSms",
				DisplayName = "New SMS image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSNewSmsAnimation",
				DisplayName = "New SMS animation image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSHomeIcon",
				DisplayName = "Phone number home image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSOfficeIcon",
				DisplayName = "Phone number office image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSMobileIcon",
				DisplayName = "Phone number mobile image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSOtherIcon",
				DisplayName = "Other number mobile image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSSavedOnSimIcon",
				DisplayName = "SMS saved on SIM image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSNotSavedOnSimIcon",
				DisplayName = "SMS not saved on SIM image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSDeleteIcon",
				DisplayName = "Delete image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSSaveIcon",
				DisplayName = "Save image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSSendIcon",
				DisplayName = "Send image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSForwardIcon",
				DisplayName = "Forward SMS image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSReplyIcon",
				DisplayName = "Reply to SMS image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSRestoreIcon",
				DisplayName = "Restore SMS image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSClearIcon",
				DisplayName = "Clear SMS Utility image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSResendIcon",
				DisplayName = "Resend SMS image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSCloseIcon",
				DisplayName = "Close image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSEditIcon",
				DisplayName = "Edit image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSContactsIcon",
				DisplayName = "Contact image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSContactsAddIcon",
				DisplayName = "Add contact image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSGroupsIcon",
				DisplayName = "Group image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "SMSGroupsAddIcon",
				DisplayName = "Add group image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.SMSImages,
				XmlGroup = CustomizationProperty.XmlGroups.SMS,
				HasChanged = false
			});
			#endregion

			#region GPS

			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GPSApplicationTitle",
				DisplayName = "Application Title",
				Type = CustomizationProperty.PropType.Text,
				TreeGroup = CustomizationProperty.TreeGroups.GPSBranding,
				XmlGroup = CustomizationProperty.XmlGroups.GPS,
				HasChanged = false,
				IsOEMSpecific = true
			});

			//Functionality
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GPSShowNoFixTimerPopUp",
				DisplayName = "Show No fix PopUp",
				Type = CustomizationProperty.PropType.boolean,
				TreeGroup = CustomizationProperty.TreeGroups.GPSFunctionality,
				XmlGroup = CustomizationProperty.XmlGroups.GPS,
				HasChanged = false,
				IsOEMSpecific = true
			});

			//Backgrounds
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GPSNotificationBoxBG",
				DisplayName = "Notification Box",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GPSBackgrounds,
				XmlGroup = CustomizationProperty.XmlGroups.GPS,
				HasChanged = false
			});

			// The NMEA log group has four members, a FontFamily entry added to the usual colour,
			// size and weight.
			List<CustomizationProperty> cpGpsLogFont = new List<CustomizationProperty>();
			cpGpsLogFont.Add(new CustomizationProperty
			{
				PropertyName = "GPSLogColor",
				DisplayName = "Log Color",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GPSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.GPS,
				HasChanged = false
			});
			cpGpsLogFont.Add(new CustomizationProperty
			{
				PropertyName = "GPSLogFontSize",
				DisplayName = "Log Font Size",
				Type = CustomizationProperty.PropType.Int,
				TreeGroup = CustomizationProperty.TreeGroups.GPSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.GPS,
				HasChanged = false
			});
			cpGpsLogFont.Add(new CustomizationProperty
			{
				PropertyName = "GPSLogFont",
				DisplayName = "Log Font",
				Type = CustomizationProperty.PropType.FontFamily,
				TreeGroup = CustomizationProperty.TreeGroups.GPSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.GPS,
				HasChanged = false
			});
			cpGpsLogFont.Add(new CustomizationProperty
			{
				PropertyName = "GPSLogFontWeight",
				DisplayName = "Log Font Weight",
				Type = CustomizationProperty.PropType.Xaml,
				TreeGroup = CustomizationProperty.TreeGroups.GPSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.GPS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "",
				DisplayName = "NMEA Log",
				Type = CustomizationProperty.PropType.FontGroup,
				TreeGroup = CustomizationProperty.TreeGroups.GPSFontStyle,
				XmlGroup = CustomizationProperty.XmlGroups.GPS,
				HasChanged = false,
				PropertyGroup = cpGpsLogFont
			});

			//GPSImages
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GPSApplicationIcon",
				DisplayName = "Window Application Icon",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.GPSImages,
				XmlGroup = CustomizationProperty.XmlGroups.GPS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GPSMainIcon",
				DisplayName = "Main Image",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.GPSImages,
				XmlGroup = CustomizationProperty.XmlGroups.GPS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GPSLogoBlack",
				DisplayName = "Logo",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.GPSImages,
				XmlGroup = CustomizationProperty.XmlGroups.GPS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GPSConnectedImage",
				DisplayName = "GPS Connected",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.GPSImages,
				XmlGroup = CustomizationProperty.XmlGroups.GPS,
				HasChanged = false
			});
			this.CustomizationProperties.Add(new CustomizationProperty
			{
				PropertyName = "GPSDisconnectedImage",
				DisplayName = "GPS Disconnected",
				Type = CustomizationProperty.PropType.Image,
				TreeGroup = CustomizationProperty.TreeGroups.GPSImages,
				XmlGroup = CustomizationProperty.XmlGroups.GPS,
				HasChanged = false
			});

			#endregion
			// Single-app entries come last, only when the flag is set, and unlike the
			// RunInSingleAppMode switch they are not marked OEM-specific.
			if (CustomizationManager.Instance.UserState.ShowSingleAppCustimization)
			{
				#region SingleApp
				this.CustomizationProperties.Add(new CustomizationProperty
				{
					PropertyName = "SAMainWindowContent",
					DisplayName = "Main Window",
					Type = CustomizationProperty.PropType.Xaml,
					TreeGroup = CustomizationProperty.TreeGroups.SingleApp,
					XmlGroup = CustomizationProperty.XmlGroups.SingleApp,
					HasChanged = false
				});
				this.CustomizationProperties.Add(new CustomizationProperty
				{
					PropertyName = "SAApplicationTitle",
					DisplayName = "Title",
					Type = CustomizationProperty.PropType.Text,
					TreeGroup = CustomizationProperty.TreeGroups.SingleApp,
					XmlGroup = CustomizationProperty.XmlGroups.SingleApp,
					HasChanged = false
				});
				this.CustomizationProperties.Add(new CustomizationProperty
				{
					PropertyName = "SAApplicationIcon",
					DisplayName = "Icon",
					Type = CustomizationProperty.PropType.Image,
					TreeGroup = CustomizationProperty.TreeGroups.SingleApp,
					XmlGroup = CustomizationProperty.XmlGroups.SingleApp,
					HasChanged = false
				});
				this.CustomizationProperties.Add(new CustomizationProperty
				{
					PropertyName = "SAButtonStyle",
					DisplayName = "Button Style",
					Type = CustomizationProperty.PropType.Xaml,
					TreeGroup = CustomizationProperty.TreeGroups.SingleApp,
					XmlGroup = CustomizationProperty.XmlGroups.SingleApp,
					HasChanged = false
				});
				#endregion
			}
			// Built once the catalog is complete: non-group entries first in catalog order, then
			// each font group's members in group order. The same objects are shared, so a value
			// loaded through this list is what the grouped view shows.
			m_allProperties = new List<CustomizationProperty>();
			m_allProperties.AddRange(CustomizationProperties.FindAll(p => p.Type != CustomizationProperty.PropType.FontGroup));
			foreach (CustomizationProperty cp in CustomizationProperties.FindAll(p => p.Type == CustomizationProperty.PropType.FontGroup))
			{
				// Members are added by reference, one level deep. A group nested inside a group
				// would not be expanded.
				m_allProperties.AddRange(cp.PropertyGroup);
			}
		}
		#endregion

		/// <summary>
		/// Applies one layer to every flattened property. It sets each property's CustLevel, marks
		/// it ShallBeSaved for OEM and operator layers, and where the root has a child named like
		/// the property, passes that text to SetValue and accepts it. Properties without an element
		/// keep their value, which lets OEM and operator files overlay the generic layer. A null
		/// stream changes only the level and the flag.
		/// </summary>
		private void SetBranding(Stream xmlStream, CustomizationProperty.CustomLevel custLevelToSet)
		{
			XElement customizationDoc = null;
			if (xmlStream != null)
			{
				// The whole document is parsed here, so the caller may close the stream as soon as
				// this method returns.
				customizationDoc = XElement.Load(XmlReader.Create(xmlStream));
			}

			foreach (CustomizationProperty property in m_allProperties)
			{
				property.CustLevel = custLevelToSet;

				if (custLevelToSet != CustomizationProperty.CustomLevel.Generic)
				{
					// This method sets ShallBeSaved to true but never back to false, so it stays
					// set after any OEM or operator load.
					property.ShallBeSaved = true;
				}

				// Starts from the root for each property; the lookup below reuses the variable for
				// the child element.
				XElement elementToGetValueFrom = customizationDoc;
				if (elementToGetValueFrom != null)
				{
					switch (property.XmlGroup)
					{
						case CustomizationProperty.XmlGroups.Generic:
							break;
						case CustomizationProperty.XmlGroups.WM:
							break;
						case CustomizationProperty.XmlGroups.SMS:
							break;
						case CustomizationProperty.XmlGroups.GPS:
							break;
						default:
							break;
					}
					if (elementToGetValueFrom != null)
					{
						// Searches only direct children of the root, matching the flat layout
						// SaveBranding writes. Element returns the first child with that name.
						elementToGetValueFrom = elementToGetValueFrom.Element(property.PropertyName);
						if (elementToGetValueFrom != null)
						{
							property.SetValue(elementToGetValueFrom.Value);
							// Accepting right after setting makes the loaded value the baseline,
							// so HasChanged reports only edits made after loading.
							property.AcceptChanges();
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads every top-level Image and ImageStrip entry from embedded resources (fromFile
		/// false) or from files, each named path plus its ImageNames entry, and stores the decoded
		/// image as an accepted value. A missing resource or file is skipped and the previous image
		/// stays.
		/// </summary>
		private void SetBrandedImages(string path, bool fromFile)
		{
			List<CustomizationProperty> imageProperties = CustomizationProperties.Where<CustomizationProperty>(prop => prop.Type == CustomizationProperty.PropType.Image || prop.Type == CustomizationProperty.PropType.ImageStrip).ToList<CustomizationProperty>();

			Assembly customizationAssembly = Assembly.GetAssembly(typeof(CustomizationBase));
			foreach (CustomizationProperty cp in imageProperties)
			{
				Stream imageStream = null;
				// Resource names are joined the same way as file paths, for example
				// "Logic.Resources." followed by the ImageNames entry.
				if (!fromFile)
					imageStream = customizationAssembly.GetManifestResourceStream(path + CustomizationBase.ImageNames[cp.PropertyName]);
				else
					if (System.IO.File.Exists(path + CustomizationBase.ImageNames[cp.PropertyName]))
					{
						imageStream = new FileStream(path + CustomizationBase.ImageNames[cp.PropertyName], FileMode.Open);
					}
				if (imageStream != null)
				{
					// Searches the Modem, Messaging, Positioning and SingleApp customization
					// objects in that order, ignoring case, and the first match wins. The
					// descriptor is used only for its Name in the .ico test below, so a non-strip
					// image with no matching property throws there.
					PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(MbmPresentation.Customization.Modem).Find(cp.PropertyName, true);
					if (propertyDescriptor == null)
					{
						propertyDescriptor = TypeDescriptor.GetProperties(MbmPresentation.Customization.Messaging).Find(cp.PropertyName, true);
					}
					if (propertyDescriptor == null)
					{
						propertyDescriptor = TypeDescriptor.GetProperties(MbmPresentation.Customization.Positioning).Find(cp.PropertyName, true);
					}
					if (propertyDescriptor == null)
					{
						propertyDescriptor = TypeDescriptor.GetProperties(MbmPresentation.Customization.SingleApp).Find(cp.PropertyName, true);
					}
					if (cp.Type == CustomizationProperty.PropType.ImageStrip)
					{
						// The strip is copied into a new Bitmap inside the using block because a
						// GDI+ image created from a stream depends on that stream, which is closed
						// at the end of this iteration.
						using (System.Drawing.Image stripImage = System.Drawing.Image.FromStream(imageStream))
						{
							cp.SetValue(new Bitmap(stripImage));
						}
					}
					else
						if (!CustomizationBase.ImageNames[propertyDescriptor.Name].EndsWith(".ico"))
						{
							using (System.Drawing.Image imageToConvert = System.Drawing.Image.FromStream(imageStream))
							{
								// Raster images reach WPF through an HBITMAP. The cast expects
								// FromStream to have produced a Bitmap.
								IntPtr hBitmap = ((Bitmap)imageToConvert).GetHbitmap();
								ImageSource imageSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty,
									System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
								// Frees the GDI handle once WPF has its own copy of the pixels;
								// each load otherwise keeps one handle allocated.
								DeleteObject(hBitmap);
								cp.SetValue(imageSource);
							}
						}
						else
						{
							// For .ico targets the stream goes straight to WPF's
							// BitmapFrame.Create instead of through GDI+.
							cp.SetValue(System.Windows.Media.Imaging.BitmapFrame.Create(imageStream));
						}
					// Marks the loaded image as the baseline and then closes the stream.
					cp.AcceptChanges();
					imageStream.Close();
				}
			}
		}

		/// <summary>
		/// Reads &lt;Folder&gt;.&lt;logo name&gt; from ResourcePath and publishes it in two places:
		/// the OperatorLogo property of the Modem customization object, with a change notification
		/// there, and this object's Logo. With no such file both become null, so a missing file
		/// clears an earlier logo.
		/// </summary>
		private void SetLogo()
		{
			// Null if the Modem object has no such property, in which case the SetValue calls
			// below throw.
			PropertyDescriptor operatorLogoPropertyDescriptor = TypeDescriptor.GetProperties(MbmPresentation.Customization.Modem).Find(OPERATOR_LOGO_PROPERTY_NAME, true);

			string propertyFileName = CustomizationManager.Instance.Project.ResourcePath + Folder + "." + CustomizationBase.ImageNames[OPERATOR_LOGO_PROPERTY_NAME];
			Stream logoUrlStream = null;
			if (System.IO.File.Exists(propertyFileName))
			{
				logoUrlStream = new FileStream(propertyFileName, FileMode.Open);
			}

			if (logoUrlStream != null)
			{
				System.Drawing.Image logo = System.Drawing.Image.FromStream(logoUrlStream);
				// Converted through an HBITMAP as in SetBrandedImages. The resulting ImageSource
				// holds its own pixels, so the stream can be closed after publishing.
				ImageSource imageSource = Imaging.CreateBitmapSourceFromHBitmap((logo as Bitmap).GetHbitmap(), IntPtr.Zero, System.Windows.Int32Rect.Empty,
					System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
				// Writes through the descriptor, so no compile-time property is needed. The
				// notification raised on the Modem object uses the descriptor's DisplayName as the
				// property name.
				operatorLogoPropertyDescriptor.SetValue(MbmPresentation.Customization.Modem, imageSource);
				((ICustomization)MbmPresentation.Customization.Modem).RaisePropertyChanged(operatorLogoPropertyDescriptor.DisplayName);
				Logo = imageSource;
				FirePropertyChanged("Logo");
				logoUrlStream.Close();
			}
			else
			{
				// Both targets are cleared and notified as well, so bound views drop an old logo
				// instead of keeping it.
				operatorLogoPropertyDescriptor.SetValue(MbmPresentation.Customization.Modem, null);
				((ICustomization)MbmPresentation.Customization.Modem).RaisePropertyChanged(operatorLogoPropertyDescriptor.DisplayName);
				Logo = null;
				FirePropertyChanged("Logo");
			}
		}

		/// <summary>
		/// Public entry so other classes can raise PropertyChanged on this object for any name,
		/// since FirePropertyChanged is reached through the base class.
		/// </summary>
		public void RaisePropertyChanged(string propertyName)
		{
			FirePropertyChanged(propertyName);
		}

		public void RaisePropertyChangedAll()
		{
			// Raises a notification for every property TypeDescriptor reports on this object, by
			// display name, which for members without a DisplayName attribute is the property
			// name. Bound views then re-read everything, including CustomizationView, which is
			// rebuilt on each read.
			IEnumerable<string> propertyNames = TypeDescriptor.GetProperties(this).Cast<PropertyDescriptor>().Select(property => property.DisplayName);
			foreach (string propertyName in propertyNames)
				FirePropertyChanged(propertyName);
		}

		protected override bool mCanExecute
		{
			// Always true, so the base class never reports commands on this object as disabled.
			get { return true; }
		}

		protected override void HandleCommandExecute(string message)
		{
		}
	}
}
