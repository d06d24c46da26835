// Stand-in for the host's address book database: one DataSet file, AddressBook.xml, in the
// company data folder, with its tables and column types taken from the data dictionary.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

namespace Interop.ABBusinessLayer
{
	public static class AddressBookDatabase
	{
		public const string FileName = "AddressBook.xml";

		private static readonly Dictionary<string, DataSet> open = new Dictionary<string, DataSet>();
		private static XmlDocument dictionary;

		/// <summary>The data dictionary: Table elements holding Field Name, Type, Length, Description.</summary>
		public static XmlDocument Dictionary
		{
			get
			{
				if (dictionary == null)
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(typeof(AddressBookDatabase).Assembly.GetManifestResourceStream("AddressBook.dictionary.xml"));
					dictionary = doc;
				}
				return dictionary;
			}
		}

		public static string PathOf(string folder)
		{
			return Path.Combine(Path.GetFullPath(folder), FileName);
		}

		/// <summary>The database of a data folder, read from its file or created empty.</summary>
		public static DataSet Open(string folder)
		{
			string file = PathOf(folder);
			lock (open)
			{
				DataSet data;
				if (!open.TryGetValue(file, out data))
				{
					data = new DataSet("AddressBook");
					foreach (XmlElement table in Dictionary.DocumentElement.SelectNodes("Table"))
					{
						DataTable created = data.Tables.Add(table.GetAttribute("Name"));
						foreach (XmlElement field in table.SelectNodes("Field"))
						{
							created.Columns.Add(field.GetAttribute("Name"), ColumnType(field.GetAttribute("Type")));
						}
					}
					if (File.Exists(file))
					{
						data.ReadXml(file, XmlReadMode.IgnoreSchema);
					}
					open[file] = data;
				}
				return data;
			}
		}

		public static void Write(string folder)
		{
			Open(folder).WriteXml(PathOf(folder));
		}

		private static Type ColumnType(string fieldType)
		{
			switch (fieldType)
			{
				case "INT": return typeof(int);
				case "DATETIME": return typeof(DateTime);
				default: return typeof(string);
			}
		}
	}
}
