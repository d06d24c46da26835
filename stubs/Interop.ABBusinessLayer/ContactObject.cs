// Stand-in for the host's address book business layer: what companies and persons share, their
// reading and writing of the database's contact, address and trade rows.
using System;
using System.Collections.Generic;
using System.Data;
using Interop.tsComUtils;
using Interop.tsFactoryManager;
using Interop.tsObjectFactory;

namespace Interop.ABBusinessLayer
{
	public abstract class ContactObject : IRequireFactoryManager
	{
		private static readonly string[] addressFields = { "Address1=AADD1", "Address2=AADD2", "Address3=AADD3", "Address4=AADD4", "City=ACITY", "State=ASTATE", "PostalCode=APSTLCD", "Country=ACNTRY" };
		private const string ADDRESSES = "ABM_MASTER_COMPANY_PERSON_ADDRESS";
		private const string TRADES = "ABM_MASTER_COMPANY_TRADE";

		private readonly Dictionary<string, string> values = new Dictionary<string, string>();
		private readonly string table, idColumn, stampColumn;
		private readonly string[] columns, addressTypes;
		private string id = "";
		private string folder = FactoryClass.DefaultDataFolder;
		protected StringCollection trades = new StringCollection();

		protected ContactObject(string table, string idColumn, string stampColumn, string[] columns, string[] addressTypes)
		{
			this.table = table;
			this.idColumn = idColumn;
			this.stampColumn = stampColumn;
			this.columns = columns;
			this.addressTypes = addressTypes;
			Clear();
		}

		public string ID { get { return id; } }

		/// <summary>The last-saved date and time.</summary>
		internal DateTime Stamp { get; private set; }

		public void SetFactoryManager(Factory pFactoryManager)
		{
			folder = ((FactoryClass)pFactoryManager).DataFolder;
		}

		protected DataSet Database { get { return AddressBookDatabase.Open(folder); } }

		protected string Get(string property) { return values[property]; }

		protected void Set(string property, string value) { values[property] = value; }

		public void New()
		{
			Clear();
			id = Guid.NewGuid().ToString().ToUpperInvariant();
		}

		public void Load(string contactId)
		{
			DataRow row = Find(Database.Tables[table], idColumn, contactId);
			if (row == null)
			{
				throw new ArgumentException("No contact has the ID '" + contactId + "'.");
			}
			Read(row);
		}

		/// <summary>Fills this object from its row, its address rows and its trade rows.</summary>
		internal void Read(DataRow row)
		{
			Clear();
			id = (string)row[idColumn];
			Stamp = (DateTime)row[stampColumn];
			foreach (string map in columns)
			{
				string[] pair = map.Split('=');
				Set(pair[0], (string)row[pair[1]]);
			}
			foreach (DataRow address in Rows(ADDRESSES, "ACTID"))
			{
				string type = addressTypes[(int)address["ATYPE"] - 1];
				foreach (string map in addressFields)
				{
					string[] pair = map.Split('=');
					Set(type + pair[0], (string)address[pair[1]]);
				}
			}
			foreach (DataRow trade in Rows(TRADES, "TCCTID"))
			{
				trades.Add((string)trade["TTRADE"]);
			}
		}

		public void Save()
		{
			DataTable contacts = Database.Tables[table];
			DataRow row = Find(contacts, idColumn, id);
			if (row == null)
			{
				row = contacts.NewRow();
				row[idColumn] = id;
				contacts.Rows.Add(row);
			}
			foreach (string map in columns)
			{
				string[] pair = map.Split('=');
				row[pair[1]] = Get(pair[0]);
			}
			Stamp = DateTime.Now;
			row[stampColumn] = Stamp;

			RemoveRows(ADDRESSES, "ACTID");
			for (int type = 0; type < addressTypes.Length; type++)
			{
				DataRow address = Database.Tables[ADDRESSES].NewRow();
				address["ACTID"] = id;
				address["ATYPE"] = type + 1;
				bool given = false;
				foreach (string map in addressFields)
				{
					string[] pair = map.Split('=');
					string value = Get(addressTypes[type] + pair[0]);
					address[pair[1]] = value;
					given |= value.Length > 0;
				}
				if (given)
				{
					Database.Tables[ADDRESSES].Rows.Add(address);
				}
			}

			RemoveRows(TRADES, "TCCTID");
			foreach (string trade in trades)
			{
				Database.Tables[TRADES].Rows.Add(id, trade);
			}
			AddressBookDatabase.Write(folder);
		}

		public void Delete()
		{
			DataRow row = Find(Database.Tables[table], idColumn, id);
			if (row != null)
			{
				row.Table.Rows.Remove(row);
			}
			RemoveRows(ADDRESSES, "ACTID");
			RemoveRows(TRADES, "TCCTID");
			AddressBookDatabase.Write(folder);
		}

		/// <summary>Every company and person of a data folder's database, loaded.</summary>
		internal static List<ContactObject> All(string folder)
		{
			List<ContactObject> all = new List<ContactObject>();
			DataSet database = AddressBookDatabase.Open(folder);
			foreach (DataRow row in database.Tables["ABM_MASTER_COMPANY"].Rows)
			{
				all.Add(Loaded(new CompanyClass(), folder, row));
			}
			foreach (DataRow row in database.Tables["ABM_MASTER_PERSON"].Rows)
			{
				all.Add(Loaded(new PersonClass(), folder, row));
			}
			return all;
		}

		private static ContactObject Loaded(ContactObject contact, string folder, DataRow row)
		{
			contact.folder = folder;
			contact.Read(row);
			return contact;
		}

		private void Clear()
		{
			values.Clear();
			foreach (string map in columns)
			{
				string property = map.Split('=')[0];
				values[property] = property.StartsWith("Is") ? "False" : "";
			}
			foreach (string type in addressTypes)
			{
				foreach (string map in addressFields)
				{
					values[type + map.Split('=')[0]] = "";
				}
			}
			trades = new StringCollection();
		}

		private static DataRow Find(DataTable rows, string column, string value)
		{
			DataRow[] found = rows.Select(column + " = '" + value.Replace("'", "''") + "'");
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>The rows of the table whose column holds this contact's ID.</summary>
		protected DataRow[] Rows(string rowsTable, string column)
		{
			return Database.Tables[rowsTable].Select(column + " = '" + id.Replace("'", "''") + "'");
		}

		private void RemoveRows(string rowsTable, string column)
		{
			foreach (DataRow row in Rows(rowsTable, column))
			{
				row.Table.Rows.Remove(row);
			}
		}
	}
}
