/*
 * Exercises the middle-layer company, person and utilities targets end to end in a data folder of
 * their own. Each call goes through Target.Call with a new target, the folder, a message id and a
 * payload. The reply is read through Target.Reply, Target.ErrorCode and Target.Names. The insert
 * helpers return the new record's ID so later messages in the same test can address it. Several
 * tests compare save times with DateTimeStamp filters, so their timing and sleep matter.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using abMiddleLayerTargets;
using Xunit;

namespace Tests
{
	/// <summary>The middle-layer company, person and utilities targets.</summary>
	public class MiddleLayerTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test calls NewDataFolder afresh and
		/// starts with no companies or persons, as the empty-list asserts expect.
		/// </summary>
		private readonly string folder = Target.NewDataFolder();

		private string Company(string messageId, string payload)
		{
			return Target.Call(new ABCompanyTarget(), folder, messageId, payload);
		}

		private string Person(string messageId, string payload)
		{
			return Target.Call(new ABPersonTarget(), folder, messageId, payload);
		}

		/// <summary>
		/// The name goes inside a single-quoted attribute, so it must not contain an apostrophe.
		/// The same holds for InsertPerson.
		/// </summary>
		private string InsertCompany(string name)
		{
			return Target.Reply(Company("InsertCompany", "<Company Name='" + name + "'/>")).SelectSingleNode("Company/@ID").Value;
		}

		private string InsertPerson(string name, string companyId)
		{
			return Target.Reply(Person("InsertPerson", "<Person Name='" + name + "' CompanyID='" + companyId + "'/>")).SelectSingleNode("Person/@ID").Value;
		}

		/// <summary>
		/// The round-trip "o" format keeps fractional seconds and, for local times, the UTC offset,
		/// so sub-second stamps reach the target intact.
		/// </summary>
		private static string Stamp(DateTime time)
		{
			return time.ToString("o");
		}

		[Fact]
		public void InsertCompanySavesItsAddressesAndTradesAndGetCompanyReadsThemBack()
		{
			XmlElement inserted = Target.Reply(Company("InsertCompany",
				"<Company Name='Acme' Region='North'><Address Type='Street' Address1='1 Main St' City='Springfield'/><Trades><Trade Name='Plumbing'/><Trade Name='Roofing'/></Trades></Company>"));
			string id = inserted.SelectSingleNode("Company/@ID").Value;
			Assert.NotEqual("", id);

			XmlElement company = (XmlElement)Target.Reply(Company("GetCompany", "<Company ID='" + id + "'/>")).SelectSingleNode("Company");
			Assert.Equal("Acme", company.GetAttribute("Name"));
			Assert.Equal("Springfield", company.SelectSingleNode("Address[@Type='Street']/@City").Value);
			// Only the Street address is sent, yet GetCompany is expected to return four Address
			// elements.
			Assert.Equal(4, company.SelectNodes("Address").Count);
			// The expected values come comma-joined in document order.
			Assert.Equal("Plumbing,Roofing", Target.Names(company.OuterXml, "Trades/Trade/@Name"));
		}

		[Fact]
		public void CompanyMessagesRefuseWhatTheirCodeChecks()
		{
			// Each payload breaks one check: an unknown ID, a Person where a Company is wanted, an
			// ID on insert, a missing Name, a missing DateTimeStamp and an empty date filter.
			Assert.Equal("56", Target.ErrorCode(Company("GetCompany", "<Company ID='no-such-id'/>")));
			Assert.Equal("57", Target.ErrorCode(Company("GetCompany", "<Person ID='x'/>")));
			Assert.Equal("1201", Target.ErrorCode(Company("InsertCompany", "<Company ID='x' Name='Acme'/>")));
			Assert.Equal("1202", Target.ErrorCode(Company("InsertCompany", "<Company Region='North'/>")));
			Assert.Equal("1202", Target.ErrorCode(Company("GetCompaniesUpdatedAfterDateTime", "<Company/>")));
			Assert.Equal("1203", Target.ErrorCode(Company("GetCompaniesAndPersonsForCompany", "<Filter Name='DateTimeStampFilter' Data=''/>")));
		}

		[Fact]
		public void UpdateCompanyChangesOnlyTheGivenValues()
		{
			string id = Target.Reply(Company("InsertCompany",
				"<Company Name='Acme' Region='North'><Address Type='Street' City='Springfield'/><Trades><Trade Name='Plumbing'/></Trades></Company>")).SelectSingleNode("Company/@ID").Value;

			// Only ID and Region are sent. The reads below expect Name, the Street address and the
			// trade to stay as they were.
			Company("UpdateCompany", "<Company ID='" + id + "' Region='South'/>");

			XmlElement company = (XmlElement)Target.Reply(Company("GetCompany", "<Company ID='" + id + "'/>")).SelectSingleNode("Company");
			Assert.Equal("South", company.GetAttribute("Region"));
			Assert.Equal("Acme", company.GetAttribute("Name"));
			Assert.Equal("Springfield", company.SelectSingleNode("Address[@Type='Street']/@City").Value);
			Assert.Equal("Plumbing", Target.Names(company.OuterXml, "Trades/Trade/@Name"));
		}

		[Fact]
		public void DeleteCompanyIsRefusedWhilePersonsBelongToIt()
		{
			string id = InsertCompany("Acme");
			string person = InsertPerson("Ann", id);

			// The refusal comes back as a failed MessageResponse. Once Ann is deleted, the same
			// request succeeds, and both records then read as unknown.
			string refused = Company("DeleteCompany", "<Company ID='" + id + "'/>");
			Assert.Equal("failed", Target.Reply(refused).SelectSingleNode("//MessageResponse/@Status").Value);
			Assert.Contains("prevented the deletion", refused);

			Assert.NotNull(Target.Reply(Person("DeletePerson", "<Person ID='" + person + "'/>")).SelectSingleNode("DeleteResults"));
			Assert.NotNull(Target.Reply(Company("DeleteCompany", "<Company ID='" + id + "'/>")).SelectSingleNode("DeleteResults"));
			Assert.Equal("56", Target.ErrorCode(Company("GetCompany", "<Company ID='" + id + "'/>")));
			Assert.Equal("56", Target.ErrorCode(Person("GetPerson", "<Person ID='" + person + "'/>")));
		}

		[Fact]
		public void GetCompaniesListsEveryCompany()
		{
			// With no companies, the reply still holds an empty Companies element, so
			// SelectSingleNode doesn't return null here.
			Assert.Equal("", Target.Reply(Company("GetCompanies", "")).SelectSingleNode("Companies").InnerXml);
			InsertCompany("Acme");
			InsertCompany("Beta");
			Assert.Equal("Acme,Beta", Target.Names(Company("GetCompanies", ""), "Companies/Company/@Name"));
		}

		[Fact]
		public void OneTranslatorGivesACompanyWithoutTradesNoneOfTheLastCompanys()
		{
			const string copy = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:template match='/'><xsl:copy-of select='.'/></xsl:template></xsl:stylesheet>";
			// One translator serves both companies, and the copy-of stylesheet outputs its input
			// unchanged. A trade showing up for the second company could therefore only come from
			// the first call.
			ABToXMLTranslator.TranslateToXML translator = new ABToXMLTranslator.TranslateToXML();
			Interop.ABBusinessLayer.CompanyClass traded = new Interop.ABBusinessLayer.CompanyClass();
			traded.Trades.Add("Plumbing");
			Assert.Contains("Plumbing", translator.CompanyToXML(traded, copy));
			Interop.ABBusinessLayer.CompanyClass untraded = new Interop.ABBusinessLayer.CompanyClass();
			untraded.Trades = null;
			Assert.DoesNotContain("Plumbing", translator.CompanyToXML(untraded, copy));
		}

		[Fact]
		public void XmlFillsACompanyPropertyThatHoldsNull()
		{
			Interop.ABBusinessLayer.CompanyClass company = new Interop.ABBusinessLayer.CompanyClass();
			company.Name = null;
			// Arguments are the assembly file, the interface name, the XML and the object to fill.
			// Name must be set even though the property starts as null.
			new garviVio.XMLToObject().PopulateObject("Interop.ABBusinessLayer.dll", "ICompany", "<Company Name='Acme'/>", company);
			Assert.Equal("Acme", company.Name);
		}

		[Fact]
		public void CompaniesUpdatedAfterAStampComeOldestFirstAndLeavePersonsOut()
		{
			DateTime before = DateTime.Now;
			string acme = InsertCompany("Acme");
			InsertCompany("Beta");
			InsertPerson("Ann", acme);

			// Both companies were saved after the stamp. Ann, a person, is expected not to appear.
			Assert.Equal("Acme,Beta", Target.Names(Company("GetCompaniesUpdatedAfterDateTime", "<Company DateTimeStamp='" + Stamp(before.AddSeconds(-2)) + "'/>"), "Companies/Company/@Name"));
			// Saved on a later day than the stamp, though earlier in the day.
			Assert.Equal("Acme,Beta", Target.Names(Company("GetCompaniesUpdatedAfterDateTime", "<Company DateTimeStamp='" + Stamp(DateTime.Today.AddSeconds(-2)) + "'/>"), "Companies/Company/@Name"));
			// The stamp is moved one second on, so records saved within that second are left out.
			Assert.Equal("", Target.Names(Company("GetCompaniesUpdatedAfterDateTime", "<Company DateTimeStamp='" + Stamp(DateTime.Now.AddSeconds(-0.5)) + "'/>"), "Companies/Company/@Name"));
		}

		[Fact]
		public void CompaniesAndPersonsNestEachCompanysPersons()
		{
			Assert.Equal("", Target.Reply(Company("GetCompaniesAndPersonsForCompany", "")).SelectSingleNode("Companies").InnerXml);
			string acme = InsertCompany("Acme");
			InsertCompany("Beta");
			InsertPerson("Ann", acme);

			XmlElement reply = Target.Reply(Company("GetCompaniesAndPersonsForCompany", ""));
			Assert.Equal("Ann", Target.Names(reply.OuterXml, "Companies/Company[@Name='Acme']/Persons/Person/@Name"));
			// Beta has no persons and is expected to hold no Person element.
			Assert.Equal(0, reply.SelectNodes("Companies/Company[@Name='Beta']/Persons/Person").Count);
		}

		[Fact]
		public void DatedCompaniesAndPersonsSpliceChangedPersonsIntoTheirCompanies()
		{
			string old = InsertCompany("Old");
			// The sleep puts Old's save at least 1.1 s before changed, and the stamp sits 1.05 s
			// before changed. With the one-second shift noted above, the cut-off falls at changed
			// minus 0.05 s: after Old, before Ann, Fresh, Bob and Cid.
			Thread.Sleep(1100);
			DateTime changed = DateTime.Now;
			InsertPerson("Ann", old);
			string fresh = InsertCompany("Fresh");
			InsertPerson("Bob", fresh);
			InsertPerson("Cid", fresh);

			XmlElement reply = Target.Reply(Company("GetCompaniesAndPersonsForCompany",
				"<Filter Name='DateTimeStampFilter' Data='" + Stamp(changed.AddSeconds(-1.05)) + "'/>"));
			Assert.Equal("Bob,Cid", Target.Names(reply.OuterXml, "Companies/Company[@Name='Fresh']/Persons/Person/@Name"));
			// The unchanged company comes as its ID alone, holding its changed person.
			XmlElement oldCompany = (XmlElement)reply.SelectSingleNode("Companies/Company[@ID='" + old + "']");
			Assert.Equal("", oldCompany.GetAttribute("Name"));
			Assert.Equal("Ann", Target.Names(oldCompany.OuterXml, "Persons/Person/@Name"));
		}

		[Fact]
		public void MetaDataGivesEachFieldItsMaxLengthAndDescription()
		{
			XmlElement metaData = (XmlElement)Target.Reply(Company("GetCompanyAndPersonAlphaMetaData", "")).SelectSingleNode("MetaData");
			// Name is expected to carry both a MaxLength and a Description.
			Assert.Equal("50", metaData.SelectSingleNode("Company/Name/@MaxLength").Value);
			Assert.Equal("Company name", metaData.SelectSingleNode("Company/Name/@Description").Value);
			// Phones report 15 whatever their stored length.
			Assert.Equal("15", metaData.SelectSingleNode("Company/PrimaryPhone/@MaxLength").Value);
			Assert.Equal("15", metaData.SelectSingleNode("Person/MobilePhone/@MaxLength").Value);
			// Companies are expected to list four Address entries, and persons a Business one.
			Assert.Equal(4, metaData.SelectNodes("Company/Address").Count);
			Assert.Equal("Business", metaData.SelectSingleNode("Person/Address/Type").InnerText);
		}

		[Fact]
		public void InsertPersonSavesItsBusinessAddressAndUpdatePersonChangesIt()
		{
			string company = InsertCompany("Acme");
			string id = Target.Reply(Person("InsertPerson", "<Person Name='Ann' CompanyID='" + company + "'><Address Type='Business' City='Springfield'/></Person>"))
				.SelectSingleNode("Person/@ID").Value;

			// Only JobTitle is sent, so Name, CompanyID and the Business address must stay.
			Person("UpdatePerson", "<Person ID='" + id + "' JobTitle='Buyer'/>");

			XmlElement person = (XmlElement)Target.Reply(Person("GetPerson", "<Person ID='" + id + "'/>")).SelectSingleNode("Person");
			Assert.Equal("Buyer", person.GetAttribute("JobTitle"));
			Assert.Equal("Ann", person.GetAttribute("Name"));
			Assert.Equal(company, person.GetAttribute("CompanyID"));
			Assert.Equal("Springfield", person.SelectSingleNode("Address[@Type='Business']/@City").Value);
		}

		[Fact]
		public void PersonMessagesRefuseWhatTheirCodeChecks()
		{
			// Each payload breaks one check: an ID on insert, no Name, an empty ID on update, an
			// unknown filter name, an empty CompanyFilter value and a missing DateTimeStamp.
			Assert.Equal("1101", Target.ErrorCode(Person("InsertPerson", "<Person ID='x' Name='Ann'/>")));
			Assert.Equal("1103", Target.ErrorCode(Person("InsertPerson", "<Person JobTitle='Buyer'/>")));
			Assert.Equal("56", Target.ErrorCode(Person("UpdatePerson", "<Person ID='' JobTitle='Buyer'/>")));
			Assert.Equal("1102", Target.ErrorCode(Person("GetPersons", "<Filter Name='Everyone'/>")));
			Assert.Equal("1102", Target.ErrorCode(Person("GetPersons", "<Filter Name='CompanyFilter' Data=''/>")));
			Assert.Equal("1103", Target.ErrorCode(Person("GetPersonsUpdatedAfterDateTime", "<Person/>")));
		}

		[Fact]
		public void GetPersonsListsAllPersonsOrACompanysPersons()
		{
			Assert.Equal("", Target.Reply(Person("GetPersons", "<Filter Name='AllPersons'/>")).SelectSingleNode("Persons").InnerXml);
			string acme = InsertCompany("Acme");
			string beta = InsertCompany("Beta");
			InsertPerson("Bob", acme);
			InsertPerson("Ann", acme);
			InsertPerson("Cid", beta);

			// AllPersons is expected in insertion order, Bob then Ann. CompanyFilter gives Ann
			// before Bob.
			Assert.Equal("Bob,Ann,Cid", Target.Names(Person("GetPersons", "<Filter Name='AllPersons'/>"), "Persons/Person/@Name"));
			Assert.Equal("Ann,Bob", Target.Names(Person("GetPersons", "<Filter Name='CompanyFilter' Data='" + acme + "'/>"), "Persons/Person/@Name"));
		}

		[Fact]
		public void PersonsUpdatedAfterAStampLeaveCompaniesOut()
		{
			DateTime before = DateTime.Now;
			string acme = InsertCompany("Acme");
			InsertPerson("Ann", acme);
			InsertPerson("Bob", acme);

			// These are the same three stamps as in the company test. Here the two persons show,
			// and the Acme company doesn't.
			Assert.Equal("Ann,Bob", Target.Names(Person("GetPersonsUpdatedAfterDateTime", "<Person DateTimeStamp='" + Stamp(before.AddSeconds(-2)) + "'/>"), "Persons/Person/@Name"));
			Assert.Equal("Ann,Bob", Target.Names(Person("GetPersonsUpdatedAfterDateTime", "<Person DateTimeStamp='" + Stamp(DateTime.Today.AddSeconds(-2)) + "'/>"), "Persons/Person/@Name"));
			Assert.Equal("", Target.Names(Person("GetPersonsUpdatedAfterDateTime", "<Person DateTimeStamp='" + Stamp(DateTime.Now.AddSeconds(-0.5)) + "'/>"), "Persons/Person/@Name"));
		}

		[Fact]
		public void CopyDatabaseCopiesTheDatabaseFileToThePath()
		{
			InsertCompany("Acme");
			string copy = Target.NewDataFolder();

			// The reply is an empty element. The copy lands as AddressBook.xml in the given folder
			// and holds the inserted company.
			Assert.NotNull(Target.Reply(Target.Call(new ABUtilitiesTarget(), folder, "CopyDatabase", "<Location Path='" + copy + "'/>")).SelectSingleNode("empty"));
			Assert.Contains("Acme", File.ReadAllText(Path.Combine(copy, "AddressBook.xml")));
			// Without a Path attribute, the copy is refused.
			Assert.Equal("501", Target.ErrorCode(Target.Call(new ABUtilitiesTarget(), folder, "CopyDatabase", "<Location/>")));
		}
	}
}
