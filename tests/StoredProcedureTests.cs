/*
 * Checks the stored procedures and the internal aggregate and distinct functions against known
 * data. The constructor makes a fresh data folder and inserts two companies and a person through
 * the company and person targets. xUnit builds a new instance for each test, so each test reads
 * its own folder. Procedures run over a new DataBridge on that folder, and Column flattens their
 * first table. The LiveCode functions are called by reflection on those results or on tables built
 * by Numbers.
 */
using System;
using System.Data;
using System.Reflection;
using Sage.Data.CRE;
using Sage.STO.ABStoredProcedures;
using Xunit;

namespace Tests
{
	/// <summary>The stored procedures over the data bridge, and the LiveCode functions.</summary>
	public class StoredProcedureTests
	{
		private readonly string folder = Target.NewDataFolder();
		private readonly string acme, beta;
		/// <summary>
		/// Receives the row count each procedure reports through its out parameter; the field is
		/// shared by all the calls in a test, so it holds only the last call's value.
		/// </summary>
		private int count;

		public StoredProcedureTests()
		{
			abMiddleLayerTargets.ABCompanyTarget companies = new abMiddleLayerTargets.ABCompanyTarget();
			// The company's ID is read from the ID attribute of the reply's first child element;
			// Ann's CompanyID and the per-company procedure calls depend on it.
			acme = Target.Reply(Target.Call(companies, folder, "InsertCompany", "<Company Name='Acme'><Address Type='Street' City='Springfield'/>"
				+ "<Address Type='Shipping' City='Dock'/><Trades><Trade Name='Plumbing'/><Trade Name='Roofing'/></Trades></Company>")).SelectSingleNode("*/@ID").Value;
			beta = Target.Reply(Target.Call(companies, folder, "InsertCompany", "<Company Name='Beta'><Address Type='Street' City='Shelbyville'/>"
				+ "<Trades><Trade Name='Plumbing'/></Trades></Company>")).SelectSingleNode("*/@ID").Value;
			Target.Call(new abMiddleLayerTargets.ABPersonTarget(), folder, "InsertPerson", "<Person Name='Ann' CompanyID='" + acme + "'><Address Type='Business' City='Springfield'/></Person>");
		}

		/// <summary>
		/// Each read builds a new bridge over the test's folder, so no bridge is shared between
		/// calls.
		/// </summary>
		private IDataBridge Bridge { get { return new DataBridge(folder); } }

		private static string Column(DataSet rows, string column)
		{
			string values = "";
			foreach (DataRow row in rows.Tables[0].Rows)
			{
				// Joins the column's values in row order with commas, with no separator before the
				// first; an empty table gives an empty string.
				values += (values.Length > 0 ? "," : "") + row[column];
			}
			return values;
		}

		/// <summary>The LiveCode functions are internal: the query engine calls them by reflection.</summary>
		private static object LiveCode(string type, string function, params object[] arguments)
		{
			// The type name is prefixed with the namespace and looked up in the assembly that
			// holds StoredProcedures; the methods are invoked with a null target, so they must be
			// static, and the aggregates change the passed DataSet in place.
			return typeof(StoredProcedures).Assembly.GetType("Sage.LiveCode.CodeSpace." + type).GetMethod(function).Invoke(null, arguments);
		}

		private static DataSet Numbers(params object[] values)
		{
			DataSet rows = new DataSet();
			DataTable table = rows.Tables.Add();
			table.Columns.Add("N", typeof(int));
			table.Columns.Add("S", typeof(string));
			// Each value becomes one row with S set to the value prefixed by s; DBNull.Value gives
			// a null N and an S of just s.
			Array.ForEach(values, value => table.Rows.Add(value, "s" + value));
			return rows;
		}

		[Fact]
		public void SummariesListEveryCompanyAndPerson()
		{
			Assert.Equal("Acme,Beta", Column(StoredProcedures.spABAllCompaniesSummary(Bridge, out count), "CNAME"));
			Assert.Equal(2, count);
			DataSet persons = StoredProcedures.spABAllPersonsSummary(Bridge, out count);
			Assert.Equal("Ann", Column(persons, "PNAME"));
			Assert.Equal(acme, Column(persons, "PCCTID"));
			Assert.Equal(12, persons.Tables[0].Columns.Count);
		}

		[Fact]
		public void TradesAreListedAllOrForTheCompanyBoundByName()
		{
			// Plumbing appears twice because both companies have it, one row per company trade.
			Assert.Equal("Plumbing,Roofing,Plumbing", Column(StoredProcedures.spGetAllTrades(Bridge, out count), "TTRADE"));
			Assert.Equal("Plumbing,Roofing", Column(StoredProcedures.spGetTradesForCompany(acme, Bridge, out count), "TTRADE"));
			Assert.Equal(2, count);
		}

		[Fact]
		public void OnlyStreetAddressesAreListed()
		{
			Assert.Equal("Springfield,Shelbyville,Springfield", Column(StoredProcedures.spGetAllStreetAddresses(Bridge, out count), "ACITY"));
			Assert.Equal("Springfield", Column(StoredProcedures.spGetStreetAddress(acme, Bridge, out count), "ACITY"));
			Assert.Equal("Shelbyville", Column(StoredProcedures.spGetStreetAddress(beta, Bridge, out count), "ACITY"));
		}

		[Fact]
		public void ANullConnectionThrows()
		{
			Assert.Throws<StoredProcedureException>(() => StoredProcedures.spGetAllTrades(null, out count));
		}

		[Fact]
		public void AggregatesReplaceTheRowsWithTheirResult()
		{
			DataSet trades = StoredProcedures.spGetAllTrades(Bridge, out count);
			LiveCode("Aggregates", "COUNT", trades);
			// The three trade rows are replaced by one row holding 3, and no second table is
			// added.
			Assert.Equal(3, trades.Tables[0].Rows[0]["COUNT_RESULTS"]);
			Assert.Single(trades.Tables);

			// A null holds no value: it is left out of the sum and of the average's count.
			DataSet numbers = Numbers(2, 9, DBNull.Value, 4);
			// Only 2, 9 and 4 count, so the average is 15 / 3 = 5, not 15 / 4.
			LiveCode("Aggregates", "AVG", numbers, "N");
			Assert.Equal(5.0, numbers.Tables[0].Rows[0]["AVG_RESULTS"]);
			numbers = Numbers(2, 9, DBNull.Value, 4);
			LiveCode("Aggregates", "SUM", numbers, "N");
			Assert.Equal(15.0, numbers.Tables[0].Rows[0]["SUM_RESULTS"]);
		}

		[Fact]
		public void AverageAndSumOfTextAreZero()
		{
			DataSet trades = StoredProcedures.spGetAllTrades(Bridge, out count);
			LiveCode("Aggregates", "AVG", trades, "TTRADE");
			Assert.Equal(0.0, trades.Tables[0].Rows[0]["AVG_RESULTS"]);
			trades = StoredProcedures.spGetAllTrades(Bridge, out count);
			LiveCode("Aggregates", "SUM", trades, "TTRADE");
			Assert.Equal(0.0, trades.Tables[0].Rows[0]["SUM_RESULTS"]);
		}

		[Fact]
		public void MinAndMaxKeepTheColumnsType()
		{
			DataSet trades = StoredProcedures.spGetAllTrades(Bridge, out count);
			LiveCode("Aggregates", "MIN", trades, "TTRADE");
			Assert.Equal("Plumbing", trades.Tables[0].Rows[0]["MIN_RESULTS"]);
			DataSet numbers = Numbers(7, DBNull.Value, 3, 5);
			LiveCode("Aggregates", "MAX", numbers, "N");
			Assert.Equal(typeof(int), numbers.Tables[0].Columns["MAX_RESULTS"].DataType);
			Assert.Equal(7, numbers.Tables[0].Rows[0]["MAX_RESULTS"]);
			numbers = Numbers(7, DBNull.Value, 3, 5);
			LiveCode("Aggregates", "MIN", numbers, "N");
			Assert.Equal(3, numbers.Tables[0].Rows[0]["MIN_RESULTS"]);
			numbers = Numbers(7, 3, 5);
			// A column the table lacks yields 0 rather than an error.
			LiveCode("Aggregates", "MIN", numbers, "Missing");
			Assert.Equal(0, numbers.Tables[0].Rows[0]["MIN_RESULTS"]);
		}

		[Fact]
		public void DistinctKeepsOneOfEachRow()
		{
			DataSet rows = (DataSet)LiveCode("Distinct", "ApplyDistinct", Numbers(4, 2, 4, 4, 2));
			Assert.Equal(2, rows.Tables[0].Rows.Count);
			// Sorting by N with an empty filter makes the check independent of which duplicate
			// rows were kept.
			Assert.Equal("2,4", string.Join(",", Array.ConvertAll(rows.Tables[0].Select("", "N"), row => row["N"].ToString())));
		}
	}
}
