// Stand-in for the host's address book business layer (Interop.ABBusinessLayer): the company
// and person objects over the address book database. Interfaces redeclare what they inherit, as
// generated interop does, because the translators reflect ICompany and IPerson2 alone.
using System.Runtime.InteropServices;
using Interop.tsComUtils;

namespace Interop.ABBusinessLayer
{
	public enum ContactTypeEnum { ctCompany = 1, ctEnumCompany = 1, ctPerson = 2, ACCPAC_PERSON = 2, Person = 2 }

	public interface IContact
	{
		string ID { get; }
		ContactTypeEnum Type { get; }
	}

	public interface ICompany : IContact
	{
		new string ID { get; }
		new ContactTypeEnum Type { get; }
		string Name { get; set; }
		string SortAs { get; set; }
		string Location { get; set; }
		string Region { get; set; }
		string CompanyType { get; set; }
		string PrimaryPhone { get; set; }
		string PrimaryFax { get; set; }
		string OtherPhone1 { get; set; }
		string OtherPhone2 { get; set; }
		string OtherPhone3 { get; set; }
		string EmailAddress { get; set; }
		string WebAddress { get; set; }
		string PrimaryContactID { get; set; }
		string EstimatingContactID { get; set; }
		string AccountsPayableContactID { get; set; }
		string BillingContactID { get; set; }
		string EstimatingSubNumber { get; set; }
		string MiscCode { get; set; }
		string SubGroup { get; set; }
		string Currency { get; set; }
		string CRMType { get; set; }
		string IsInactive { get; set; }
		string IsEstimatingVendor { get; set; }
		string StreetAddress1 { get; set; }
		string StreetAddress2 { get; set; }
		string StreetAddress3 { get; set; }
		string StreetAddress4 { get; set; }
		string StreetCity { get; set; }
		string StreetState { get; set; }
		string StreetPostalCode { get; set; }
		string StreetCountry { get; set; }
		string ShippingAddress1 { get; set; }
		string ShippingAddress2 { get; set; }
		string ShippingAddress3 { get; set; }
		string ShippingAddress4 { get; set; }
		string ShippingCity { get; set; }
		string ShippingState { get; set; }
		string ShippingPostalCode { get; set; }
		string ShippingCountry { get; set; }
		string RemittanceAddress1 { get; set; }
		string RemittanceAddress2 { get; set; }
		string RemittanceAddress3 { get; set; }
		string RemittanceAddress4 { get; set; }
		string RemittanceCity { get; set; }
		string RemittanceState { get; set; }
		string RemittancePostalCode { get; set; }
		string RemittanceCountry { get; set; }
		string OtherAddress1 { get; set; }
		string OtherAddress2 { get; set; }
		string OtherAddress3 { get; set; }
		string OtherAddress4 { get; set; }
		string OtherCity { get; set; }
		string OtherState { get; set; }
		string OtherPostalCode { get; set; }
		string OtherCountry { get; set; }
		StringCollection Trades { get; set; }
		void New();
		void Load(string id);
		void Save();
		void Delete();
		bool CanDelete(out string constraints);
	}

	public interface Company : ICompany { }

	public interface IPerson : IContact
	{
		new string ID { get; }
		new ContactTypeEnum Type { get; }
		string Name { get; set; }
		string SortAs { get; set; }
		string JobTitle { get; set; }
		string Department { get; set; }
		string CompanyID { get; set; }
		string CompanySortAs { get; set; }
		string BusinessPhone { get; set; }
		string BusinessFax { get; set; }
		string BusinessExtension { get; set; }
		string MobilePhone { get; set; }
		string Pager { get; set; }
		string OtherPhone1 { get; set; }
		string OtherPhone2 { get; set; }
		string EmailAddress { get; set; }
		string WebAddress { get; set; }
		string IsInactive { get; set; }
		string BusinessAddress1 { get; set; }
		string BusinessAddress2 { get; set; }
		string BusinessAddress3 { get; set; }
		string BusinessAddress4 { get; set; }
		string BusinessCity { get; set; }
		string BusinessState { get; set; }
		string BusinessPostalCode { get; set; }
		string BusinessCountry { get; set; }
		void New();
		void Load(string id);
		void Save();
		void Delete();
		bool CanDelete(out string constraints);
	}

	public interface IPerson2 : IPerson
	{
		new string ID { get; }
		new ContactTypeEnum Type { get; }
		new string Name { get; set; }
		new string SortAs { get; set; }
		new string JobTitle { get; set; }
		new string Department { get; set; }
		new string CompanyID { get; set; }
		new string CompanySortAs { get; set; }
		new string BusinessPhone { get; set; }
		new string BusinessFax { get; set; }
		new string BusinessExtension { get; set; }
		new string MobilePhone { get; set; }
		new string Pager { get; set; }
		new string OtherPhone1 { get; set; }
		new string OtherPhone2 { get; set; }
		new string EmailAddress { get; set; }
		new string WebAddress { get; set; }
		new string IsInactive { get; set; }
		new string BusinessAddress1 { get; set; }
		new string BusinessAddress2 { get; set; }
		new string BusinessAddress3 { get; set; }
		new string BusinessAddress4 { get; set; }
		new string BusinessCity { get; set; }
		new string BusinessState { get; set; }
		new string BusinessPostalCode { get; set; }
		new string BusinessCountry { get; set; }
		new void New();
		new void Load(string id);
		new void Save();
		new void Delete();
		new bool CanDelete(out string constraints);
	}

	public interface Person : IPerson2 { }

	[Guid("4E0A1B0C-6C4B-4F0F-9E59-2B3F6C1D7A01"), ClassInterface(ClassInterfaceType.None)]
	public class CompanyClass : ContactObject, Company
	{
		private static readonly string[] columns = { "Name=CNAME", "SortAs=CSORTAS", "Location=CLOC", "Region=CREGION", "CompanyType=CTYPE", "PrimaryPhone=CPRIPHN", "PrimaryFax=CPRIFAX", "OtherPhone1=COTHPH1", "OtherPhone2=COTHPH2", "OtherPhone3=COTHPH3", "EmailAddress=CEMAIL", "WebAddress=CWEB", "PrimaryContactID=CPRICID", "EstimatingContactID=CESTCID", "AccountsPayableContactID=CAPCID", "BillingContactID=CBILCID", "EstimatingSubNumber=CESTSUB", "MiscCode=CMISCCD", "SubGroup=CSUBGRP", "Currency=CCURREN", "CRMType=CCRMTYP", "IsInactive=CINACTV", "IsEstimatingVendor=CESTVND" };
		private static readonly string[] addressTypes = { "Street", "Shipping", "Remittance", "Other" };

		public CompanyClass() : base("ABM_MASTER_COMPANY", "CCTID", "CSTAMP", columns, addressTypes) { }

		public ContactTypeEnum Type { get { return ContactTypeEnum.ctCompany; } }
		public string Name { get { return Get("Name"); } set { Set("Name", value); } }
		public string SortAs { get { return Get("SortAs"); } set { Set("SortAs", value); } }
		public string Location { get { return Get("Location"); } set { Set("Location", value); } }
		public string Region { get { return Get("Region"); } set { Set("Region", value); } }
		public string CompanyType { get { return Get("CompanyType"); } set { Set("CompanyType", value); } }
		public string PrimaryPhone { get { return Get("PrimaryPhone"); } set { Set("PrimaryPhone", value); } }
		public string PrimaryFax { get { return Get("PrimaryFax"); } set { Set("PrimaryFax", value); } }
		public string OtherPhone1 { get { return Get("OtherPhone1"); } set { Set("OtherPhone1", value); } }
		public string OtherPhone2 { get { return Get("OtherPhone2"); } set { Set("OtherPhone2", value); } }
		public string OtherPhone3 { get { return Get("OtherPhone3"); } set { Set("OtherPhone3", value); } }
		public string EmailAddress { get { return Get("EmailAddress"); } set { Set("EmailAddress", value); } }
		public string WebAddress { get { return Get("WebAddress"); } set { Set("WebAddress", value); } }
		public string PrimaryContactID { get { return Get("PrimaryContactID"); } set { Set("PrimaryContactID", value); } }
		public string EstimatingContactID { get { return Get("EstimatingContactID"); } set { Set("EstimatingContactID", value); } }
		public string AccountsPayableContactID { get { return Get("AccountsPayableContactID"); } set { Set("AccountsPayableContactID", value); } }
		public string BillingContactID { get { return Get("BillingContactID"); } set { Set("BillingContactID", value); } }
		public string EstimatingSubNumber { get { return Get("EstimatingSubNumber"); } set { Set("EstimatingSubNumber", value); } }
		public string MiscCode { get { return Get("MiscCode"); } set { Set("MiscCode", value); } }
		public string SubGroup { get { return Get("SubGroup"); } set { Set("SubGroup", value); } }
		public string Currency { get { return Get("Currency"); } set { Set("Currency", value); } }
		public string CRMType { get { return Get("CRMType"); } set { Set("CRMType", value); } }
		public string IsInactive { get { return Get("IsInactive"); } set { Set("IsInactive", value); } }
		public string IsEstimatingVendor { get { return Get("IsEstimatingVendor"); } set { Set("IsEstimatingVendor", value); } }
		public string StreetAddress1 { get { return Get("StreetAddress1"); } set { Set("StreetAddress1", value); } }
		public string StreetAddress2 { get { return Get("StreetAddress2"); } set { Set("StreetAddress2", value); } }
		public string StreetAddress3 { get { return Get("StreetAddress3"); } set { Set("StreetAddress3", value); } }
		public string StreetAddress4 { get { return Get("StreetAddress4"); } set { Set("StreetAddress4", value); } }
		public string StreetCity { get { return Get("StreetCity"); } set { Set("StreetCity", value); } }
		public string StreetState { get { return Get("StreetState"); } set { Set("StreetState", value); } }
		public string StreetPostalCode { get { return Get("StreetPostalCode"); } set { Set("StreetPostalCode", value); } }
		public string StreetCountry { get { return Get("StreetCountry"); } set { Set("StreetCountry", value); } }
		public string ShippingAddress1 { get { return Get("ShippingAddress1"); } set { Set("ShippingAddress1", value); } }
		public string ShippingAddress2 { get { return Get("ShippingAddress2"); } set { Set("ShippingAddress2", value); } }
		public string ShippingAddress3 { get { return Get("ShippingAddress3"); } set { Set("ShippingAddress3", value); } }
		public string ShippingAddress4 { get { return Get("ShippingAddress4"); } set { Set("ShippingAddress4", value); } }
		public string ShippingCity { get { return Get("ShippingCity"); } set { Set("ShippingCity", value); } }
		public string ShippingState { get { return Get("ShippingState"); } set { Set("ShippingState", value); } }
		public string ShippingPostalCode { get { return Get("ShippingPostalCode"); } set { Set("ShippingPostalCode", value); } }
		public string ShippingCountry { get { return Get("ShippingCountry"); } set { Set("ShippingCountry", value); } }
		public string RemittanceAddress1 { get { return Get("RemittanceAddress1"); } set { Set("RemittanceAddress1", value); } }
		public string RemittanceAddress2 { get { return Get("RemittanceAddress2"); } set { Set("RemittanceAddress2", value); } }
		public string RemittanceAddress3 { get { return Get("RemittanceAddress3"); } set { Set("RemittanceAddress3", value); } }
		public string RemittanceAddress4 { get { return Get("RemittanceAddress4"); } set { Set("RemittanceAddress4", value); } }
		public string RemittanceCity { get { return Get("RemittanceCity"); } set { Set("RemittanceCity", value); } }
		public string RemittanceState { get { return Get("RemittanceState"); } set { Set("RemittanceState", value); } }
		public string RemittancePostalCode { get { return Get("RemittancePostalCode"); } set { Set("RemittancePostalCode", value); } }
		public string RemittanceCountry { get { return Get("RemittanceCountry"); } set { Set("RemittanceCountry", value); } }
		public string OtherAddress1 { get { return Get("OtherAddress1"); } set { Set("OtherAddress1", value); } }
		public string OtherAddress2 { get { return Get("OtherAddress2"); } set { Set("OtherAddress2", value); } }
		public string OtherAddress3 { get { return Get("OtherAddress3"); } set { Set("OtherAddress3", value); } }
		public string OtherAddress4 { get { return Get("OtherAddress4"); } set { Set("OtherAddress4", value); } }
		public string OtherCity { get { return Get("OtherCity"); } set { Set("OtherCity", value); } }
		public string OtherState { get { return Get("OtherState"); } set { Set("OtherState", value); } }
		public string OtherPostalCode { get { return Get("OtherPostalCode"); } set { Set("OtherPostalCode", value); } }
		public string OtherCountry { get { return Get("OtherCountry"); } set { Set("OtherCountry", value); } }

		public StringCollection Trades { get { return trades; } set { trades = value; } }

		/// <summary>A company that persons belong to cannot be deleted.</summary>
		public bool CanDelete(out string constraints)
		{
			int persons = Rows("ABM_MASTER_PERSON", "PCCTID").Length;
			constraints = persons > 0 ? persons + " person(s) belonging to the company" : "";
			return persons == 0;
		}
	}

	[Guid("4E0A1B0C-6C4B-4F0F-9E59-2B3F6C1D7A02"), ClassInterface(ClassInterfaceType.None)]
	public class PersonClass : ContactObject, Person
	{
		private static readonly string[] columns = { "Name=PNAME", "SortAs=PSORTAS", "JobTitle=PJOBTTL", "Department=PDEPT", "CompanyID=PCCTID", "CompanySortAs=PCSORTA", "BusinessPhone=PBUSPH", "BusinessFax=PBUSFAX", "BusinessExtension=PBUSEXT", "MobilePhone=PMOBPH", "Pager=PPAGER", "OtherPhone1=POTHPH1", "OtherPhone2=POTHPH2", "EmailAddress=PEMAIL", "WebAddress=PWEB", "IsInactive=PINACTV" };
		private static readonly string[] addressTypes = { "Business" };

		public PersonClass() : base("ABM_MASTER_PERSON", "PCTID", "PSTAMP", columns, addressTypes) { }

		public ContactTypeEnum Type { get { return ContactTypeEnum.ctPerson; } }
		public string Name { get { return Get("Name"); } set { Set("Name", value); } }
		public string SortAs { get { return Get("SortAs"); } set { Set("SortAs", value); } }
		public string JobTitle { get { return Get("JobTitle"); } set { Set("JobTitle", value); } }
		public string Department { get { return Get("Department"); } set { Set("Department", value); } }
		public string CompanyID { get { return Get("CompanyID"); } set { Set("CompanyID", value); } }
		public string CompanySortAs { get { return Get("CompanySortAs"); } set { Set("CompanySortAs", value); } }
		public string BusinessPhone { get { return Get("BusinessPhone"); } set { Set("BusinessPhone", value); } }
		public string BusinessFax { get { return Get("BusinessFax"); } set { Set("BusinessFax", value); } }
		public string BusinessExtension { get { return Get("BusinessExtension"); } set { Set("BusinessExtension", value); } }
		public string MobilePhone { get { return Get("MobilePhone"); } set { Set("MobilePhone", value); } }
		public string Pager { get { return Get("Pager"); } set { Set("Pager", value); } }
		public string OtherPhone1 { get { return Get("OtherPhone1"); } set { Set("OtherPhone1", value); } }
		public string OtherPhone2 { get { return Get("OtherPhone2"); } set { Set("OtherPhone2", value); } }
		public string EmailAddress { get { return Get("EmailAddress"); } set { Set("EmailAddress", value); } }
		public string WebAddress { get { return Get("WebAddress"); } set { Set("WebAddress", value); } }
		public string IsInactive { get { return Get("IsInactive"); } set { Set("IsInactive", value); } }
		public string BusinessAddress1 { get { return Get("BusinessAddress1"); } set { Set("BusinessAddress1", value); } }
		public string BusinessAddress2 { get { return Get("BusinessAddress2"); } set { Set("BusinessAddress2", value); } }
		public string BusinessAddress3 { get { return Get("BusinessAddress3"); } set { Set("BusinessAddress3", value); } }
		public string BusinessAddress4 { get { return Get("BusinessAddress4"); } set { Set("BusinessAddress4", value); } }
		public string BusinessCity { get { return Get("BusinessCity"); } set { Set("BusinessCity", value); } }
		public string BusinessState { get { return Get("BusinessState"); } set { Set("BusinessState", value); } }
		public string BusinessPostalCode { get { return Get("BusinessPostalCode"); } set { Set("BusinessPostalCode", value); } }
		public string BusinessCountry { get { return Get("BusinessCountry"); } set { Set("BusinessCountry", value); } }

		public bool CanDelete(out string constraints)
		{
			constraints = "";
			return true;
		}
	}
}
