// Stand-in for the host's address book business layer: the contact container that filters, sorts
// and iterates the companies and persons of the database, and the other creatable classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Interop.tsComUtils;
using Interop.tsFactoryManager;
using Interop.tsMiddleLayer;
using Interop.tsMiddleLayerBusiness;
using Interop.tsObjectFactory;

namespace Interop.ABBusinessLayer
{
	public enum CategoryEnum { ocContact = 1 }

	public enum ObjectCategoryEnum { ocBase = 0 }

	public enum ContactCollectionViewEnum { ccvCompany = 10 }

	public enum ContactDetailViewEnum { cdvCompany = 2, cdvCompanyAddresses = 5 }

	public interface ContactContainer : IPersistentObjectSet, ISupportFiltering, ISupportSorting
	{
		new ObjectCategoryEnum ObjectCategory { get; set; }
		object FindObject(string id, out FindResult result);
	}

	[Guid("4E0A1B0C-6C4B-4F0F-9E59-2B3F6C1D7A03"), ClassInterface(ClassInterfaceType.None)]
	public class ContactContainerClass : ContactContainer, IRequireFactoryManager
	{
		private const string DATESTAMP = "_datestamp_";
		private const string TIMESTAMP = "_timestamp_";
		private string folder = FactoryClass.DefaultDataFolder;
		private StringCollection sort;

		public FilterItemCollection Filter { get; set; }

		public bool ReadOnly { get; set; }

		public ObjectCategoryEnum ObjectCategory { get; set; }

		int IPersistentObjectSet.ObjectCategory
		{
			get { return (int)ObjectCategory; }
			set { ObjectCategory = (ObjectCategoryEnum)value; }
		}

		/// <summary>Throws for a property that no contact has.</summary>
		public StringCollection Sort
		{
			get { return sort; }
			set
			{
				foreach (string property in value)
				{
					if (property != DATESTAMP && property != TIMESTAMP && Property(property) == null)
					{
						throw new ArgumentException("Cannot sort on '" + property + "'.");
					}
				}
				sort = value;
			}
		}

		public void SetFactoryManager(Factory pFactoryManager)
		{
			folder = ((FactoryClass)pFactoryManager).DataFolder;
		}

		public IPersistentObjectIterator Begin(out BeginEndResult result)
		{
			List<ContactObject> records = ContactObject.All(folder).FindAll(Matches);
			if (sort != null)
			{
				// OrderBy is stable, so records that compare equal keep the database's order.
				records = records.OrderBy(record => record, Comparer<ContactObject>.Create(Compare)).ToList();
			}
			result = records.Count > 0 ? BeginEndResult.abeSuccess : BeginEndResult.abeNoRecords;
			return new Iterator(records);
		}

		public object FindObject(string id, out FindResult result)
		{
			ContactObject contact = ContactObject.All(folder).Find(c => c.ID == id);
			result = contact == null ? FindResult.notFound : FindResult.found;
			return contact;
		}

		/// <summary>Each item's join links its test to the result of the items before it.</summary>
		private bool Matches(ContactObject contact)
		{
			if (Filter == null)
			{
				return true;
			}
			bool result = true;
			for (int i = 0; i < Filter.Count; i++)
			{
				bool test = Test(contact, Filter[i]);
				result = i == 0 ? test : Filter[i].JoinType == FilterItemJoinType.joinOr ? result || test : result && test;
			}
			return result;
		}

		private static bool Test(ContactObject contact, FilterItem item)
		{
			object value;
			if (!TryGetValue(contact, item.PropertyName, out value))
			{
				return false;
			}
			StringCollection many = value as StringCollection;
			if (many != null)
			{
				return many.Exists(one => Compare(one, item));
			}
			return Compare(value, item);
		}

		private static bool Compare(object value, FilterItem item)
		{
			object wanted = item.Value;
			if (wanted is DateTime)
			{
				// The date stamp compares by date alone, the time stamp by time of day.
				wanted = value is TimeSpan ? (object)((DateTime)wanted).TimeOfDay : ((DateTime)wanted).Date;
			}
			else if (wanted != null && value != null)
			{
				wanted = value is Enum ? Enum.ToObject(value.GetType(), Convert.ToInt32(wanted)) : Convert.ChangeType(wanted, value.GetType());
			}
			int order = CompareValues(value, wanted);
			switch (item.Operation)
			{
				case FilterOperation.foEqual: return order == 0;
				case FilterOperation.foNot_Equal: return order != 0;
				case FilterOperation.fopGREATERTHAN: return order > 0;
				default: return order >= 0;
			}
		}

		private int Compare(ContactObject a, ContactObject b)
		{
			foreach (string property in sort)
			{
				object first, second;
				TryGetValue(a, property, out first);
				TryGetValue(b, property, out second);
				int order = CompareValues(first, second);
				if (order != 0)
				{
					return order;
				}
			}
			return 0;
		}

		private static int CompareValues(object first, object second)
		{
			if (first is string && second is string)
			{
				return string.Compare((string)first, (string)second, StringComparison.OrdinalIgnoreCase);
			}
			return Comparer.Default.Compare(first, second);
		}

		/// <summary>Property names are those of IContact, ICompany and IPerson2, and the two stamps:
		/// the last-saved date and its time of day.</summary>
		private static bool TryGetValue(ContactObject contact, string property, out object value)
		{
			value = null;
			if (property == DATESTAMP || property == TIMESTAMP)
			{
				value = property == DATESTAMP ? (object)contact.Stamp.Date : contact.Stamp.TimeOfDay;
				return true;
			}
			System.Reflection.PropertyInfo declared = (contact is ICompany ? typeof(ICompany) : typeof(IPerson2)).GetProperty(property);
			if (declared == null)
			{
				return false;
			}
			value = declared.GetValue(contact, null);
			return true;
		}

		private static System.Reflection.PropertyInfo Property(string name)
		{
			return typeof(ICompany).GetProperty(name) ?? typeof(IPerson2).GetProperty(name) ?? typeof(IContact).GetProperty(name);
		}

		private class Iterator : IPersistentObjectIterator
		{
			private readonly List<ContactObject> records;
			private int position;

			public Iterator(List<ContactObject> records)
			{
				this.records = records;
			}

			public object Object { get { return position < records.Count ? records[position] : null; } }

			public bool Next()
			{
				position++;
				return position < records.Count;
			}
		}
	}

	public interface IABInitializer
	{
		string Client { get; set; }
	}

	[Guid("4E0A1B0C-6C4B-4F0F-9E59-2B3F6C1D7A04"), ClassInterface(ClassInterfaceType.None)]
	public class ABInitializerClass : IABInitializer, IObjectInitializer
	{
		public string Client { get; set; }
	}

	public interface IABDatabaseUtilities
	{
		void CopyDatabase(string path);
	}

	[Guid("4E0A1B0C-6C4B-4F0F-9E59-2B3F6C1D7A05"), ClassInterface(ClassInterfaceType.None)]
	public class ABDatabaseUtilitiesClass : IABDatabaseUtilities, IRequireFactoryManager
	{
		private string folder = FactoryClass.DefaultDataFolder;

		public void SetFactoryManager(Factory pFactoryManager)
		{
			folder = ((FactoryClass)pFactoryManager).DataFolder;
		}

		/// <summary>Copies the database file into the folder at path.</summary>
		public void CopyDatabase(string path)
		{
			AddressBookDatabase.Write(folder);
			File.Copy(AddressBookDatabase.PathOf(folder), Path.Combine(path, AddressBookDatabase.FileName), true);
		}
	}
}
