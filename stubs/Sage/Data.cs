// Stand-in for the host's data access and query engine (Sage.Data.CRE, Sage.Data.MetaData) and its
// formatting service (Sage.Formatting, Sage.Business.CRE): the session, the data bridge over the
// address book database, the data dictionary's metadata, and the stored procedure attributes that
// the query engine reads.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml;
using Interop.ABBusinessLayer;
using Interop.tsObjectFactory;
using Sage.Data.MetaData;

namespace Sage.Data.CRE
{
	public class CRESession
	{
		/// <summary>AB_DATA_FOLDER, or the running program's folder.</summary>
		public string CompanyDataFolder { get { return FactoryClass.DefaultDataFolder; } }
	}

	public static class CRESessionFactory
	{
		public static CRESession GetCRESession()
		{
			return new CRESession();
		}
	}

	public enum LockAction { None }

	public interface IDataBridge
	{
		DataTable ExecuteScan(string table, string filter, Hashtable parameters, Hashtable likes, StringCollection items,
			Hashtable oldNames, LockAction lockAction, string sort);
	}

	public class DataBridge : IDataBridge
	{
		private readonly string folder;

		public DataBridge(string dataFolder)
		{
			folder = dataFolder;
		}

		/// <summary>
		/// The item columns of the table's rows that match the filter, sorted by sort. Each parameter
		/// token in the filter is bound to its value as an escaped literal.
		/// </summary>
		public DataTable ExecuteScan(string table, string filter, Hashtable parameters, Hashtable likes, StringCollection items,
			Hashtable oldNames, LockAction lockAction, string sort)
		{
			foreach (DictionaryEntry parameter in parameters)
			{
				string literal = "'" + ((string)parameter.Value).Replace("'", "''") + "'";
				filter = Regex.Replace(filter, @"\b" + Regex.Escape((string)parameter.Key) + @"\b", match => literal);
			}
			string[] columns = new string[items.Count];
			items.CopyTo(columns, 0);
			DataView rows = new DataView(AddressBookDatabase.Open(folder).Tables[table], filter, sort, DataViewRowState.CurrentRows);
			return rows.ToTable(table, false, columns);
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class StoredProcedureColumnsAttribute : Attribute
	{
		public StoredProcedureColumnsAttribute(string[] columns) { Columns = columns; }
		public string[] Columns { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class StoredProcedureTableNameAttribute : Attribute
	{
		public StoredProcedureTableNameAttribute(string tableName) { TableName = tableName; }
		public string TableName { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class StoredProcedureCallAttribute : Attribute
	{
		public StoredProcedureCallAttribute(string call) { Call = call; }
		public string Call { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class StoredProcedureAliasInformationAttribute : Attribute
	{
		public StoredProcedureAliasInformationAttribute(string[] columnAliases, string[] columns, string[] tableAliases, string[] tables)
		{
			ColumnAliases = columnAliases;
			Columns = columns;
			TableAliases = tableAliases;
			Tables = tables;
		}
		public string[] ColumnAliases { get; private set; }
		public string[] Columns { get; private set; }
		public string[] TableAliases { get; private set; }
		public string[] Tables { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class StoredProcedureOriginalQueryAttribute : Attribute
	{
		public StoredProcedureOriginalQueryAttribute(string query) { Query = query; }
		public string Query { get; private set; }
	}

	public class StoredProcedureException : Exception
	{
		public StoredProcedureException(string message) : base(message) { }
	}

	public class SystemConnectionInfo { }

	public static class CurrentConnectionInfo
	{
		internal static SystemConnectionInfo SystemInfo { get; private set; }

		public static void SetSystemInfo(SystemConnectionInfo info)
		{
			SystemInfo = info;
		}
	}

	/// <summary>Reads a table's fields from the data dictionary.</summary>
	public class MetaDataLoader
	{
		public enum ConnectionType { SystemDb }

		public IMetaDataTable GetMetaData(string table, ConnectionType connection)
		{
			if (CurrentConnectionInfo.SystemInfo == null)
			{
				throw new InvalidOperationException("The system connection information is not set.");
			}
			XmlElement found = (XmlElement)AddressBookDatabase.Dictionary.SelectSingleNode("/Dictionary/Table[@Name='" + table + "']");
			if (found == null)
			{
				throw new ArgumentException("The data dictionary has no table " + table + ".");
			}
			return new MetaDataTable(found);
		}

		private class MetaDataTable : IMetaDataTable
		{
			private readonly XmlElement table;

			public MetaDataTable(XmlElement table)
			{
				this.table = table;
			}

			public IDataField this[string shortName]
			{
				get
				{
					foreach (XmlElement field in table.SelectNodes("Field"))
					{
						if (field.GetAttribute("Name") == shortName)
						{
							return new DataField(field);
						}
					}
					throw new ArgumentException("The table " + table.GetAttribute("Name") + " has no field " + shortName + ".");
				}
			}
		}

		private class DataField : IDataField
		{
			public DataField(XmlElement field)
			{
				FieldType = field.GetAttribute("Type");
				FieldLength = int.Parse(field.GetAttribute("Length"));
				FieldDescription = field.GetAttribute("Description");
			}

			public string FieldType { get; private set; }
			public int FieldLength { get; private set; }
			public string FieldDescription { get; private set; }
		}
	}
}

namespace Sage.Data.MetaData
{
	public interface IMetaDataTable
	{
		IDataField this[string shortName] { get; }
	}

	public interface IDataField
	{
		string FieldType { get; }
		int FieldLength { get; }
		string FieldDescription { get; }
	}
}

namespace Sage.Formatting
{
	public interface IFormattingService
	{
		string ReplaceRawDescriptions(string rawDescription);
	}
}

namespace Sage.Business.CRE
{
	/// <summary>The dictionary's descriptions are already display text, so they pass through trimmed.</summary>
	public class FormattingService : Sage.Formatting.IFormattingService
	{
		public string ReplaceRawDescriptions(string rawDescription)
		{
			return rawDescription.Trim();
		}
	}
}
