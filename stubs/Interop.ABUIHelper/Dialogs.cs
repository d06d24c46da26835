// Stand-in for the host's address book dialogs and pick lists (Interop.ABUIHelper and the classes
// behind 004's SingleCompanyClass, SinglePersonClass, SinglePicklistClass and
// MultiplePicklistClass). No window is shown: AB_DIALOG_ANSWER (OK, the default, or Cancel) says
// how each dialog and pick list closes.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Interop.ABBusinessLayer;
using Interop.ABPresentationLayer;
using Interop.tsComUtils;
using Interop.tsFactoryManager;
using Interop.tsMiddleLayer;
using Interop.tsMiddleLayerBusiness;
using Interop.tsObjectFactory;
using Sage.Business.Security;

namespace Interop.ABUIHelper
{
	internal static class Dialog
	{
		public const int OK = 1;
		public const int CANCEL = 2;

		public static int Answer()
		{
			string answer = Environment.GetEnvironmentVariable("AB_DIALOG_ANSWER");
			return string.Equals(answer, "Cancel", StringComparison.OrdinalIgnoreCase) ? CANCEL : OK;
		}

		/// <summary>An ID pair alone loads that record; otherwise a new record takes each pair's value by name.</summary>
		public static void Initialize(object record, PairCollection pairs, Action<string> load, Action create)
		{
			if (pairs.Count == 1 && pairs[0].Name == "ID")
			{
				load((string)pairs[0].Value);
				return;
			}
			create();
			foreach (Pair pair in pairs)
			{
				System.Reflection.PropertyInfo property = record.GetType().GetProperty(pair.Name);
				if (property != null && property.CanWrite && property.PropertyType.IsInstanceOfType(pair.Value))
				{
					property.SetValue(record, pair.Value, null);
				}
			}
		}
	}

	[Guid("E196D830-F1FC-485F-9438-CCECFDC329A5"), ClassInterface(ClassInterfaceType.None)]
	public class SingleCompanyDialog : SingleCompany, IRequireFactoryManager
	{
		private Factory factory;
		private Company company;

		public void SetFactoryManager(Factory pFactoryManager) { factory = pFactoryManager; }

		public void InitializeCompany(PairCollection pProperties)
		{
			company = (Company)factory.CreateObjectEx(typeof(CompanyClass).GUID, typeof(ICompany).GUID);
			Dialog.Initialize(company, pProperties, company.Load, company.New);
		}

		public Company GetCompany() { return company; }

		public bool IsAllowedAccessCompanySetup() { return SecurityServices.AccessAllowed(3100, "AB"); }

		public bool IsAllowedAccessPJCompanySetup() { return SecurityServices.AccessAllowed(4100, "PJ"); }

		public void DisallowDelete(bool bDisallow) { }
	}

	[Guid("D1ACBDEC-D6AB-419F-9CFE-C31FE3AEC2B2"), ClassInterface(ClassInterfaceType.None)]
	public class SinglePersonDialog : SinglePerson, IRequireFactoryManager
	{
		private Factory factory;
		private Person person;

		public void SetFactoryManager(Factory pFactoryManager) { factory = pFactoryManager; }

		public void InitializePerson(PairCollection pProperties)
		{
			person = (Person)factory.CreateObjectEx(typeof(PersonClass).GUID, typeof(IPerson2).GUID);
			Dialog.Initialize(person, pProperties, person.Load, person.New);
		}

		public IPerson GetPerson() { return person; }

		public bool IsAllowedAccessPersonSetup() { return SecurityServices.AccessAllowed(3200, "AB"); }

		public bool IsAllowedAccessPJPersonSetup() { return SecurityServices.AccessAllowed(4200, "PJ"); }

		public void DisallowDelete(bool bDisallow) { }
	}

	/// <summary>A pick list keeps its views; accepting it selects from the initial view.</summary>
	public abstract class PicklistDialog : IRequireFactoryManager
	{
		private readonly List<Func<List<IContact>>> views = new List<Func<List<IContact>>>();
		private int initialView;
		private Factory factory;

		public string ViewButtonText { get; private set; }

		public void SetFactoryManager(Factory pFactoryManager) { factory = pFactoryManager; }

		public void AddStockView(PicklistStockViewEnum view, bool bInitialView)
		{
			Add(() => Records(StockView(view)), bInitialView);
		}

		public void AddFilteredView(PicklistFilteredViewEnum view, string sViewName, string sSortName, IPersistentObjectSet pContactSet, bool bInitialView)
		{
			Add(() => Records(pContactSet), bInitialView);
		}

		public void ReplaceViewButtonWithText(string sText) { ViewButtonText = sText; }

		public void SetRegistryKey(string sKey) { }

		internal void SelectInitialView()
		{
			Select(views.Count == 0 ? new List<IContact>() : views[initialView]());
		}

		protected abstract void Select(List<IContact> records);

		private void Add(Func<List<IContact>> view, bool initial)
		{
			if (initial)
			{
				initialView = views.Count;
			}
			views.Add(view);
		}

		private static List<IContact> Records(IPersistentObjectSet set)
		{
			List<IContact> records = new List<IContact>();
			BeginEndResult result;
			IPersistentObjectIterator iterator = set.Begin(out result);
			for (bool more = result == BeginEndResult.abeSuccess; more; more = iterator.Next())
			{
				records.Add((IContact)iterator.Object);
			}
			return records;
		}

		/// <summary>The stock views list active contacts of their kind, or inactive ones where the kind says so.</summary>
		private IPersistentObjectSet StockView(PicklistStockViewEnum view)
		{
			FilterItemCollection filter = new FilterItemCollection();
			if (view != PicklistStockViewEnum.eCompanyAndPersonView)
			{
				bool persons = view == PicklistStockViewEnum.ePersonView || view == PicklistStockViewEnum.eInactivePersonView;
				filter.Add(Item("Type", persons ? ContactTypeEnum.ctPerson : ContactTypeEnum.ctCompany));
			}
			bool inactive = view == PicklistStockViewEnum.eInactiveCompanyView || view == PicklistStockViewEnum.eInactivePersonView;
			filter.Add(Item("IsInactive", inactive));
			if (view == PicklistStockViewEnum.eEstimatingVendorView)
			{
				filter.Add(Item("IsEstimatingVendor", true));
			}
			ContactContainer container = (ContactContainer)factory.CreateObjectEx(typeof(ContactContainerClass).GUID, typeof(IPersistentObjectSet).GUID);
			container.Filter = filter;
			container.Sort = new StringCollection { "Name" };
			return container;
		}

		private static FilterItem Item(string property, object value)
		{
			return new FilterItem { JoinType = FilterItemJoinType.joinAnd, PropertyName = property, Operation = FilterOperation.foEqual, Value = value };
		}
	}

	[Guid("A0759F40-E265-42F5-9D4E-408F6EAAA554"), ClassInterface(ClassInterfaceType.None)]
	public class SinglePicklistDialog : PicklistDialog, SinglePicklist
	{
		private IContact selected;

		public IContact GetSelectedContact() { return selected; }

		protected override void Select(List<IContact> records)
		{
			selected = records.Count > 0 ? records[0] : null;
		}
	}

	[Guid("C91B2846-B070-4162-8F31-5D160086FEF9"), ClassInterface(ClassInterfaceType.None)]
	public class MultiplePicklistDialog : PicklistDialog, MultiplePicklist
	{
		private StringCollection selected;

		public void SetSelectedContactIDs(StringCollection pContactIDs) { selected = pContactIDs; }

		public StringCollection GetSelectedContacts() { return selected; }

		protected override void Select(List<IContact> records)
		{
			selected = new StringCollection();
			records.ForEach(record => selected.Add(record.ID));
		}
	}

	public class ABCompanyUIHelper
	{
		/// <summary>OK saves the company and returns 1; Cancel returns 2.</summary>
		public int DisplayCompany(object company, int hWnd)
		{
			int answer = Dialog.Answer();
			if (answer == Dialog.OK)
			{
				((ICompanyUI)company).GetCompany().Save();
			}
			return answer;
		}

		public int DisplayPickList(object picklist, int hWnd)
		{
			int answer = Dialog.Answer();
			if (answer == Dialog.OK)
			{
				((PicklistDialog)picklist).SelectInitialView();
			}
			return answer;
		}
	}

	public interface ABPersonUIHelper
	{
		int DisplayPerson(object person, int hWnd);
		int DisplayPickList(object picklist, int hWnd);
	}

	public class ABPersonUIHelperClass : ABCompanyUIHelper, ABPersonUIHelper
	{
		/// <summary>OK saves the person and returns 1; Cancel returns 2.</summary>
		public int DisplayPerson(object person, int hWnd)
		{
			int answer = Dialog.Answer();
			if (answer == Dialog.OK)
			{
				((IPersonUI)person).GetPerson().Save();
			}
			return answer;
		}
	}
}
