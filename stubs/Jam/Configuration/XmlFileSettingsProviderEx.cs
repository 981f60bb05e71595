// Stand-in for the maker's framework, Jam.Configuration.XmlFileSettingsProviderEx: a settings provider
// that keeps the settings of an ApplicationSettingsBase class in an XML file.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Jam.Diagnostics.Logging;

namespace Jam.Configuration
{
	/// <summary>
	/// Keeps settings in the XML file <see cref="SettingsFile"/> (<see cref="SettingsFileName"/> in
	/// <see cref="SettingsPath"/>), one element per settings class:
	/// &lt;settings&gt;&lt;ClassName&gt;&lt;setting name="..."&gt;value&lt;/setting&gt;&lt;/ClassName&gt;&lt;/settings&gt;.
	/// </summary>
	public class XmlFileSettingsProviderEx : SettingsProvider
	{
		private static readonly ILog cLogger = LogManager.GetLogger(typeof(XmlFileSettingsProviderEx));

		private const string RootElement = "settings";
		private const string SettingElement = "setting";
		private const string NameAttribute = "name";
		private const string BinaryAttribute = "binary";

		private readonly object mLock = new object();
		private string mSettingsFileName;

		/// <summary>
		/// Files that could not be read and are not to be overwritten (<see cref="SettingsLoadErrorBehavior.Ignore"/>).
		/// </summary>
		private readonly HashSet<string> mProtectedFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		#region Events

		/// <summary>
		/// Raised when a settings file can not be read; the handler chooses what happens next.
		/// </summary>
		public static event EventHandler<SettingsLoadErrorEventArgs> LoadError;

		#endregion

		#region Properties

		/// <inheritdoc />
		public override string ApplicationName { get; set; }

		/// <summary>
		/// The name of the settings file; default: the name of the exe with the extension .settings.xml.
		/// </summary>
		public string SettingsFileName
		{
			get
			{
				if (string.IsNullOrEmpty(mSettingsFileName))
					return GetApplicationName() + ".settings.xml";
				return mSettingsFileName;
			}
			set { mSettingsFileName = value; }
		}

		/// <summary>
		/// The folder of the settings file; default: the application's folder in the user's application data.
		/// </summary>
		public virtual string SettingsPath
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), GetApplicationName()); }
		}

		/// <summary>
		/// The full path of the settings file.
		/// </summary>
		public string SettingsFile
		{
			get { return Path.Combine(SettingsPath, SettingsFileName); }
		}

		#endregion

		#region SettingsProvider

		/// <summary>
		/// Initializes the provider; without a name it is named after its type, which is the key under
		/// which ApplicationSettingsBase.Providers holds it.
		/// </summary>
		public override void Initialize(string pName, NameValueCollection pConfig)
		{
			base.Initialize(string.IsNullOrEmpty(pName) ? GetType().FullName : pName, pConfig);
			if (string.IsNullOrEmpty(ApplicationName))
				ApplicationName = GetApplicationName();
		}

		/// <summary>
		/// Reads the values of <paramref name="pProperties"/> from the settings file; a setting missing
		/// from the file has its default value.
		/// </summary>
		public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext pContext, SettingsPropertyCollection pProperties)
		{
			Dictionary<string, XElement> lStored = new Dictionary<string, XElement>();
			XElement lGroup = LoadGroup(GetGroupName(pContext));
			if (lGroup != null)
			{
				foreach (XElement lSetting in lGroup.Elements(SettingElement))
				{
					var lName = (string)lSetting.Attribute(NameAttribute);
					if (lName != null)
						lStored[lName] = lSetting;
				}
			}

			var lValues = new SettingsPropertyValueCollection();
			foreach (SettingsProperty lProperty in pProperties)
			{
				var lValue = new SettingsPropertyValue(lProperty) { IsDirty = false };
				XElement lSetting;
				if (lStored.TryGetValue(lProperty.Name, out lSetting))
				{
					if ((bool?)lSetting.Attribute(BinaryAttribute) == true)
						lValue.SerializedValue = Convert.FromBase64String(lSetting.Value);
					else
						lValue.SerializedValue = lSetting.Value;
				}
				lValues.Add(lValue);
			}
			return lValues;
		}

		/// <summary>
		/// Writes the changed values of <paramref name="pValues"/> into the settings file (a plain save writes only
		/// changed values, see the core's SettingsBaseExtensions.Save), keeping the other stored values and the other
		/// settings classes' elements.
		/// </summary>
		public override void SetPropertyValues(SettingsContext pContext, SettingsPropertyValueCollection pValues)
		{
			string lFile = SettingsFile;
			lock (mLock)
			{
				if (mProtectedFiles.Contains(lFile))
				{
					cLogger.WarnFormat("Settings are not saved: {0} could not be read and is kept.", lFile);
					return;
				}
				XDocument lDocument = null;
				if (File.Exists(lFile))
				{
					try
					{
						lDocument = XDocument.Load(lFile);
					}
					catch (XmlException)
					{
						// The unreadable file is written anew (ResumeWithDefaultValues).
					}
				}
				if (lDocument == null || lDocument.Root == null || lDocument.Root.Name != RootElement)
					lDocument = new XDocument(new XElement(RootElement));

				string lGroupName = GetGroupName(pContext);
				XElement lGroup = lDocument.Root.Element(lGroupName);
				if (lGroup == null)
				{
					lGroup = new XElement(lGroupName);
					lDocument.Root.Add(lGroup);
				}
				foreach (SettingsPropertyValue lValue in pValues)
				{
					if (!lValue.IsDirty)
						continue;
					lGroup.Elements(SettingElement).Where(e => (string)e.Attribute(NameAttribute) == lValue.Name).Remove();
					object lSerialized = lValue.SerializedValue;
					if (lSerialized == null)
						continue;
					var lSetting = new XElement(SettingElement, new XAttribute(NameAttribute, lValue.Name));
					var lBytes = lSerialized as byte[];
					if (lBytes != null)
					{
						lSetting.Add(new XAttribute(BinaryAttribute, true));
						lSetting.Value = Convert.ToBase64String(lBytes);
					}
					else
					{
						lSetting.Value = lSerialized.ToString();
					}
					lGroup.Add(lSetting);
					lValue.IsDirty = false;
				}

				Directory.CreateDirectory(Path.GetDirectoryName(lFile));
				string lTempFile = lFile + ".tmp";
				lDocument.Save(lTempFile);
				if (File.Exists(lFile))
					File.Delete(lFile);
				File.Move(lTempFile, lFile);
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Returns the element of the settings class <paramref name="pGroupName"/> from the settings file,
		/// or null when the file or the element does not exist or the file can not be read.
		/// </summary>
		private XElement LoadGroup(string pGroupName)
		{
			string lFile = SettingsFile;
			lock (mLock)
			{
				if (!File.Exists(lFile))
					return null;
				try
				{
					XDocument lDocument = XDocument.Load(lFile);
					if (lDocument.Root == null || lDocument.Root.Name != RootElement)
						throw new XmlException(lFile + " is no settings file.");
					mProtectedFiles.Remove(lFile);
					return lDocument.Root.Element(pGroupName);
				}
				catch (Exception lException) when (lException is XmlException || lException is IOException || lException is UnauthorizedAccessException)
				{
					cLogger.Error("The settings file " + lFile + " could not be read.", lException);
					var lArgs = new SettingsLoadErrorEventArgs(lFile, lException);
					EventHandler<SettingsLoadErrorEventArgs> lHandler = LoadError;
					if (lHandler != null)
						lHandler(this, lArgs);
					if (lArgs.Behavior == SettingsLoadErrorBehavior.Ignore)
						mProtectedFiles.Add(lFile);
					return null;
				}
			}
		}

		/// <summary>
		/// The name of the settings class, which names its element in the file.
		/// </summary>
		private static string GetGroupName(SettingsContext pContext)
		{
			string lName = pContext == null ? null : pContext["GroupName"] as string;
			if (string.IsNullOrEmpty(lName))
				return "Settings";
			int lDot = lName.LastIndexOf('.');
			return XmlConvert.EncodeLocalName(lDot >= 0 ? lName.Substring(lDot + 1) : lName);
		}

		private static string GetApplicationName()
		{
			Assembly lEntry = Assembly.GetEntryAssembly();
			return lEntry != null ? lEntry.GetName().Name : AppDomain.CurrentDomain.FriendlyName;
		}

		#endregion
	}
}
