/*
 * Runs the presentation-layer company and person targets against records inserted into the same
 * data folder through the middle-layer targets. The constructor inserts three companies and three
 * persons with differing activity, trades and estimating-vendor flags, and the list tests pick
 * among these. AB_DIALOG_ANSWER and AB_GRANTED_TASKS steer the dialog answer and the rights
 * checks, and Dispose clears both after each test. The assembly attribute turns off parallel test
 * runs, because these variables are process-wide and CommonInterfacesTests sets AB_GRANTED_TASKS
 * as well.
 */
using System;
using System.Xml;
using abPresentationLayerTargets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>The dialog and pick list targets over the stand-in dialogs.</summary>
	public class PresentationTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so the records below are inserted afresh into
		/// a new folder every time.
		/// </summary>
		private readonly string folder = Target.NewDataFolder();
		private readonly string acme, beta, ann;

		/// <summary>
		/// Acme is an active estimating vendor in Plumbing, Beta is inactive in Roofing, and Cora
		/// has neither. Ann and inactive Bob belong to Acme, and Cid belongs to Beta.
		/// </summary>
		public PresentationTests()
		{
			acme = Insert(new abMiddleLayerTargets.ABCompanyTarget(), "InsertCompany",
				"<Company Name='Acme' IsEstimatingVendor='True'><Trades><Trade Name='Plumbing'/></Trades></Company>");
			beta = Insert(new abMiddleLayerTargets.ABCompanyTarget(), "InsertCompany",
				"<Company Name='Beta' IsInactive='True'><Trades><Trade Name='Roofing'/></Trades></Company>");
			Insert(new abMiddleLayerTargets.ABCompanyTarget(), "InsertCompany", "<Company Name='Cora'/>");
			ann = Insert(new abMiddleLayerTargets.ABPersonTarget(), "InsertPerson", "<Person Name='Ann' CompanyID='" + acme + "'/>");
			Insert(new abMiddleLayerTargets.ABPersonTarget(), "InsertPerson", "<Person Name='Bob' CompanyID='" + acme + "' IsInactive='True'/>");
			Insert(new abMiddleLayerTargets.ABPersonTarget(), "InsertPerson", "<Person Name='Cid' CompanyID='" + beta + "'/>");
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("AB_DIALOG_ANSWER", null);
			Environment.SetEnvironmentVariable("AB_GRANTED_TASKS", null);
		}

		private string Insert(object target, string messageId, string payload)
		{
			return Target.Reply(Target.Call(target, folder, messageId, payload)).SelectSingleNode("*/@ID").Value;
		}

		/// <summary>
		/// These resolve to the presentation-layer targets, while inserts name the middle-layer
		/// ones in full.
		/// </summary>
		private string Company(string messageId, string payload)
		{
			return Target.Call(new ABCompanyTarget(), folder, messageId, payload);
		}

		private string Person(string messageId, string payload)
		{
			return Target.Call(new ABPersonTarget(), folder, messageId, payload);
		}

		private static string Names(string reply)
		{
			return Target.Names(reply, "Contacts/*/@Name");
		}

		/// <summary>
		/// A filter argument can carry a Data attribute by closing the Name quote. For example,
		/// "CompaniesWithName' Data='beta" becomes Name='CompaniesWithName' Data='beta'.
		/// </summary>
		private static string Filtered(string filter, string view, string multiple = "True")
		{
			return "<Criteria><PickList MultiplePick='" + multiple + "'/><Filter Name='" + filter + "'/><Views><FilteredView Type='" + view
				+ "' ViewName='Found' SortName='Name' InitialView='True'/></Views></Criteria>";
		}

		[Fact]
		public void EditCompanyReturnsTheAcceptedCompanyAndACancelAsSuccessCarrying1001()
		{
			XmlElement edited = Target.Reply(Company("EditCompany", "<Company ID='" + acme + "'/>"));
			Assert.Equal("Acme", edited.SelectSingleNode("Company/@Name").Value);

			Environment.SetEnvironmentVariable("AB_DIALOG_ANSWER", "Cancel");
			// Cancel still gives a succeeded response, but it carries error 1001, which ErrorCode
			// reads regardless of status.
			XmlElement cancelled = Target.Reply(Company("EditCompany", "<Company ID='" + acme + "'/>"));
			Assert.Equal("succeeded", cancelled.GetAttribute("Status"));
			Assert.Equal("1001", cancelled.SelectSingleNode("Error/@Code").Value);

			Assert.Equal("56", Target.ErrorCode(Company("EditCompany", "<Company ID='nope'/>")));
			// An unknown ID and a Person element are refused as in the middle layer.
			Assert.Equal("57", Target.ErrorCode(Company("EditCompany", "<Person ID='" + ann + "'/>")));
		}

		[Fact]
		public void AddCompanySavesTheDialogPrefilledFromTheRequest()
		{
			XmlElement added = (XmlElement)Target.Reply(Company("AddCompany", "<Company Name='Dana' Region='None' CompanyType='Other'/>")).SelectSingleNode("Company");
			Assert.Equal("Other", added.GetAttribute("CompanyType"));

			// Reads the record back through the middle-layer target, so Dana must have been
			// stored, not only echoed.
			string saved = Target.Call(new abMiddleLayerTargets.ABCompanyTarget(), folder, "GetCompany", "<Company ID='" + added.GetAttribute("ID") + "'/>");
			Assert.Equal("Dana", Target.Reply(saved).SelectSingleNode("Company/@Name").Value);
			Assert.Equal("201", Target.ErrorCode(Company("AddCompany", "<Company ID='" + acme + "' Name='Dana'/>")));
		}

		[Fact]
		public void EachAddChecksItsOwnSetupRight()
		{
			// Assert.Null marks a reply with no error code. Under the same grant, each add or edit
			// passes or fails on its own right.
			Environment.SetEnvironmentVariable("AB_GRANTED_TASKS", "3100,4200");
			Assert.Null(Target.ErrorCode(Company("AddCompany", "<Company Name='Dana'/>")));
			Assert.Equal("206", Target.ErrorCode(Company("AddPJCompany", "<Company Name='Dana'/>")));
			Assert.Null(Target.ErrorCode(Company("EditCompany", "<Company ID='" + acme + "'/>")));
			Assert.Equal("107", Target.ErrorCode(Person("AddPerson", "<Person Name='Eve'/>")));
			Assert.Null(Target.ErrorCode(Person("AddPJPerson", "<Person Name='Eve'/>")));
			Assert.Equal("107", Target.ErrorCode(Person("EditPerson", "<Person ID='" + ann + "'/>")));
			// With only 4100 granted, EditCompany now fails where it passed above.
			Environment.SetEnvironmentVariable("AB_GRANTED_TASKS", "4100");
			Assert.Equal("206", Target.ErrorCode(Company("EditCompany", "<Company ID='" + acme + "'/>")));
		}

		[Fact]
		public void ListCompaniesReturnsTheFilteredViewsCompanies()
		{
			// Dot's SortAs of Beta is expected not to match the company name filter. The lowercase
			// beta still finds the company Beta.
			Insert(new abMiddleLayerTargets.ABPersonTarget(), "InsertPerson", "<Person Name='Dot' SortAs='Beta' CompanyID='" + acme + "'/>");
			Assert.Equal("Beta", Names(Company("ListCompanies", Filtered("CompaniesWithName' Data='beta", "eFilteredCompaniesView"))));
			Assert.Equal("Acme,Beta,Cora", Names(Company("ListCompanies", Filtered("AllCompanies", "eFilteredCompaniesView"))));
			// With MultiplePick False, only Acme comes back.
			Assert.Equal("Acme", Names(Company("ListCompanies", Filtered("AllCompanies", "eFilteredCompaniesView", "False"))));
			Assert.Equal("Acme", Names(Company("ListCompanies", Filtered("ActiveEstimatingVendorsWithTrade' Data='Plumbing", "eFilteredCompaniesView"))));
		}

		[Fact]
		public void ActiveOrInactiveTakesItsDataAsTheActiveFlag()
		{
			// Data True lists the active records, and False the inactive ones.
			Assert.Equal("Acme", Names(Company("ListCompanies", Filtered("ActiveOrInactiveCompanies' Data='True", "eFilteredCompaniesView"))));
			Assert.Equal("Beta", Names(Company("ListCompanies", Filtered("ActiveOrInactiveCompanies' Data='False", "eFilteredCompaniesView"))));
			Assert.Equal("Ann,Cid", Names(Person("ListPersons", Filtered("ActiveOrInactivePersons' Data='True", "eFilteredPersonsView"))));
			Assert.Equal("Bob", Names(Person("ListPersons", Filtered("ActiveOrInactivePersons' Data='False", "eFilteredPersonsView"))));
		}

		[Fact]
		public void ListCompaniesRefusesWhatItsCodeChecks()
		{
			// Each request breaks one check: a person filter, no filter, an unknown sort, an empty
			// trade, an empty name and a ListView element.
			Assert.Equal("202", Target.ErrorCode(Company("ListCompanies", "<Filter Name='AllPersons'/>")));
			Assert.Equal("203", Target.ErrorCode(Company("ListCompanies", "<Criteria><Sort By='Name'/></Criteria>")));
			Assert.Equal("204", Target.ErrorCode(Company("ListCompanies", "<Criteria><Filter Name='AllCompanies'/><Sort By='Height'/></Criteria>")));
			Assert.Equal("205", Target.ErrorCode(Company("ListCompanies", "<Filter Name='ActiveCompaniesWithTrade' Data=''/>")));
			Assert.Equal("53", Target.ErrorCode(Company("ListCompanies", "<Filter Name='CompaniesWithName' Data=''/>")));
			Assert.Equal("54", Target.ErrorCode(Company("ListCompanies", "<Views><ListView Type='eCompanyView'/></Views>")));
		}

		[Fact]
		public void EachListRefusesTheOtherKindsViews()
		{
			// Each list refuses a filtered view or stock view of the other kind.
			Assert.Equal("51", Target.ErrorCode(Company("ListCompanies", Filtered("AllCompanies", "eFilteredPersonsView"))));
			Assert.Equal("52", Target.ErrorCode(Company("ListCompanies", "<Views><StockView Type='eInactivePersonView'/></Views>")));
			Assert.Equal("51", Target.ErrorCode(Person("ListPersons", Filtered("AllPersons", "eFilteredCompaniesView"))));
			Assert.Equal("52", Target.ErrorCode(Person("ListPersons", "<Views><StockView Type='eEstimatingVendorView'/></Views>")));
		}

		[Fact]
		public void StockViewsListTheirKind()
		{
			// The stock view marked InitialView lists only Beta, the inactive company.
			Assert.Equal("Beta", Names(Company("ListCompanies", "<Criteria><PickList MultiplePick='True'/><Views><StockView Type='eCompanyView'/><StockView Type='eInactiveCompanyView' InitialView='True'/></Views></Criteria>")));
			Assert.Equal("Ann", Names(Person("ListPersons", "<Criteria><Views UseStaticTextForViewName='Persons'/></Criteria>")));
		}

		[Fact]
		public void EditAndAddPersonReturnTheSavedPerson()
		{
			Assert.Equal("Ann", Target.Reply(Person("EditPerson", "<Person ID='" + ann + "'/>")).SelectSingleNode("Person/@Name").Value);
			XmlElement added = (XmlElement)Target.Reply(Person("AddPerson", "<Person Name='Eve'><Address Type='Business' City='Springfield'/></Person>")).SelectSingleNode("Person");
			Assert.Equal("Springfield", added.SelectSingleNode("Address/@City").Value);
			// An ID on an add is refused.
			Assert.Equal("101", Target.ErrorCode(Person("AddPerson", "<Person ID='" + ann + "' Name='Eve'/>")));

			Environment.SetEnvironmentVariable("AB_DIALOG_ANSWER", "Cancel");
			// A cancelled AddPJPerson is expected to report 1001.
			Assert.Equal("1001", Target.ErrorCode(Person("AddPJPerson", "<Person Name='Fay'/>")));
		}

		[Fact]
		public void ListPersonsReturnsTheFilteredViewsPersons()
		{
			// Dex's SortAs of Cid is expected not to match the person name filter.
			Insert(new abMiddleLayerTargets.ABCompanyTarget(), "InsertCompany", "<Company Name='Dex' SortAs='Cid'/>");
			Assert.Equal("Ann,Bob", Names(Person("ListPersons", Filtered("PersonsWithCompany' Data='" + acme, "eFilteredPersonsView"))));
			Assert.Equal("Ann", Names(Person("ListPersons", Filtered("ActivePersonsWithCompany' Data='" + acme, "eFilteredPersonsView"))));
			Assert.Equal("Cid", Names(Person("ListPersons", Filtered("PersonsWithName' Data='Cid", "eFilteredPersonsView", "False"))));
		}

		[Fact]
		public void ListPersonsRefusesWhatItsCodeChecks()
		{
			// Each request breaks one check: a company filter, an unknown sort, an unknown company
			// ID and no filter.
			Assert.Equal("102", Target.ErrorCode(Person("ListPersons", "<Filter Name='AllCompanies'/>")));
			Assert.Equal("104", Target.ErrorCode(Person("ListPersons", "<Criteria><Filter Name='AllPersons'/><Sort By='Height'/></Criteria>")));
			Assert.Equal("105", Target.ErrorCode(Person("ListPersons", "<Filter Name='PersonsWithCompany' Data='nope'/>")));
			Assert.Equal("106", Target.ErrorCode(Person("ListPersons", "<Criteria><Sort By='Name'/></Criteria>")));
		}
	}
}
