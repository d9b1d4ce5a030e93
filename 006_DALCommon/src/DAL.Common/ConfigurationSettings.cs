/*
 * Stores program settings in one XML file in the program's base directory. Each
 * ConfigurationSection works on its own element path, such as configuration/appSettings, and holds
 * key/value entries and typed objects. Every read loads the file anew and every write loads,
 * changes and saves the whole file at once, so no copy is kept in memory. Values whose key
 * contains "Passwort" pass through Encrypt when written and Decrypt when read.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace DAL.Common
{
	/// <summary>
	/// Einstellungen des Programms in der XML-Konfigurationsdatei (ConfigFileName, neben dem Programm).
	/// Passwörter stehen mit CryptoKey verschlüsselt in der Datei.
	/// </summary>
	public class ConfigurationSettings
	{
		public static string ConfigFileName = "GALLELIN.config";
		public static string CryptoKey = "";

		public static readonly ConfigurationSection AppSettings = new ConfigurationSection("configuration/appSettings");
		public static readonly ConfigurationSection UserAppSettings = new ConfigurationSection("configuration/userAppSettings");
		public static readonly ConfigurationSection LocalSettings = new ConfigurationSection("configuration/localSettings");
		public static readonly ConfigurationSection PrinterSettings = new ConfigurationSection("configuration/printerSettings");

		#region Datei
		internal static string FilePath
		{
			get
			{
				return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigFileName);
			}
		}

		/// <summary>
		/// A missing file gives an empty document, so every read then finds nothing and returns
		/// null.
		/// </summary>
		internal static XmlDocument Load()
		{
			XmlDocument doc = new XmlDocument();
			if(File.Exists(FilePath))
				doc.Load(FilePath);
			return doc;
		}

		/// <summary>
		/// Walks the path one name at a time from the document. With Create, missing elements are
		/// appended: "configuration/appSettings" on an empty document yields
		/// &lt;configuration&gt;&lt;appSettings/&gt;&lt;/configuration&gt;. Without Create, the
		/// first missing element ends the walk with null.
		/// </summary>
		internal static XmlElement GetElement(XmlDocument doc, string XmlRoot, bool Create)
		{
			XmlNode node = doc;
			foreach(string Name in XmlRoot.Split('/'))
			{
				XmlNode child = node.SelectSingleNode(Name);
				if(child == null)
				{
					if(!Create)
						return null;
					child = doc.CreateElement(Name);
					node.AppendChild(child);
				}
				node = child;
			}
			return (XmlElement)node;
		}
		#endregion

		#region Verschlüsselung
		/// <summary>
		/// Both Encrypt and Decrypt build the same TripleDES key, an MD5 hash of CryptoKey's UTF-8
		/// bytes, and the same fixed IV on every call. A value can therefore only be read back
		/// while CryptoKey is unchanged.
		/// </summary>
		private static SymmetricAlgorithm Crypto()
		{
			TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
			des.Key = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(CryptoKey));
			des.IV = new byte[8];
			return des;
		}

		internal static string Encrypt(string Value)
		{
			byte[] b = Encoding.UTF8.GetBytes(Value);
			// Base64 turns the cipher bytes into text that fits an XML attribute.
			return Convert.ToBase64String(Crypto().CreateEncryptor().TransformFinalBlock(b, 0, b.Length));
		}

		internal static string Decrypt(string Value)
		{
			byte[] b = Convert.FromBase64String(Value);
			return Encoding.UTF8.GetString(Crypto().CreateDecryptor().TransformFinalBlock(b, 0, b.Length));
		}
		#endregion
	}

	/// <summary>
	/// Ein Abschnitt der Konfigurationsdatei: Werte als &lt;add key="" value=""/&gt;,
	/// Objekte als &lt;object name="" type=""/&gt; (IPersitConfig oder einfacher Wert).
	/// </summary>
	public class ConfigurationSection
	{
		public string XmlRoot;

		public ConfigurationSection(string XmlRoot)
		{
			this.XmlRoot = XmlRoot;
		}

		private static bool IsPasswort(string Key)
		{
			return Key.IndexOf("Passwort") >= 0;
		}

		/// <summary>
		/// Returns null when the section or the key is missing.
		/// </summary>
		public string this[string Key]
		{
			get
			{
				XmlElement root = ConfigurationSettings.GetElement(ConfigurationSettings.Load(), XmlRoot, false);
				XmlElement e = root == null ? null : (XmlElement)root.SelectSingleNode("add[@key=" + XPathString(Key) + "]");
				if(e == null)
					return null;
				string Value = e.GetAttribute("value");
				// Decrypt expects the Base64 cipher text that the setter writes.
				return IsPasswort(Key) ? ConfigurationSettings.Decrypt(Value) : Value;
			}
			set
			{
				XmlDocument doc = ConfigurationSettings.Load();
				XmlElement root = ConfigurationSettings.GetElement(doc, XmlRoot, true);
				// An existing entry keeps its place and only gets a new value; a new key is
				// appended at the end.
				XmlElement e = (XmlElement)root.SelectSingleNode("add[@key=" + XPathString(Key) + "]");
				if(e == null)
				{
					e = doc.CreateElement("add");
					e.SetAttribute("key", Key);
					root.AppendChild(e);
				}
				e.SetAttribute("value", IsPasswort(Key) && value != null ? ConfigurationSettings.Encrypt(value) : value);
				doc.Save(ConfigurationSettings.FilePath);
			}
		}

		/// <summary>
		/// The type attribute holds the assembly-qualified name SaveObject wrote. An unknown type
		/// returns null. IPersitConfig types are created with their parameterless constructor and
		/// read their own element. Other values are converted with the invariant culture, so a
		/// double saved as "12.5" is read back as 12.5 on any locale.
		/// </summary>
		public object LoadObject(string Name)
		{
			XmlElement root = ConfigurationSettings.GetElement(ConfigurationSettings.Load(), XmlRoot, false);
			XmlElement e = root == null ? null : (XmlElement)root.SelectSingleNode("object[@name=" + XPathString(Name) + "]");
			if(e == null)
				return null;
			Type t = Type.GetType(e.GetAttribute("type"));
			if(t == null)
				return null;
			if(typeof(IPersitConfig).IsAssignableFrom(t))
			{
				IPersitConfig o = (IPersitConfig)Activator.CreateInstance(t);
				o.Read(e);
				return o;
			}
			return Convert.ChangeType(e.GetAttribute("value"), t, CultureInfo.InvariantCulture);
		}

		public void SaveObject(string Name, object Value)
		{
			XmlDocument doc = ConfigurationSettings.Load();
			XmlElement root = ConfigurationSettings.GetElement(doc, XmlRoot, true);
			// The old element is removed and a new one appended, so a saved object moves to the
			// end of its section and keeps no attributes from before.
			XmlElement e = (XmlElement)root.SelectSingleNode("object[@name=" + XPathString(Name) + "]");
			if(e != null)
				root.RemoveChild(e);
			e = doc.CreateElement("object");
			e.SetAttribute("name", Name);
			e.SetAttribute("type", Value.GetType().AssemblyQualifiedName);
			if(Value is IPersitConfig)
				((IPersitConfig)Value).Write(e);
			else
				e.SetAttribute("value", Convert.ToString(Value, CultureInfo.InvariantCulture));
			root.AppendChild(e);
			doc.Save(ConfigurationSettings.FilePath);
		}

		/// <summary>
		/// Quotes a literal for the XPath predicate, in double quotes unless it contains one: Key
		/// becomes "Key", a"b becomes 'a"b'.
		/// </summary>
		private static string XPathString(string s)
		{
			return s.IndexOf('"') < 0 ? "\"" + s + "\"" : "'" + s + "'";
		}
	}
}
