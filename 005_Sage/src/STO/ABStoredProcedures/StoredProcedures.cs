/*
 * Six static procedures each read one fixed table through an IDataBridge scan and wrap the result
 * in a DataSet. Each one checks the connection, lists the columns to fetch, fills the parameter
 * tables, calls ExecuteScan with a table name and filter text, then adds the returned table and
 * reports its row count through recordsaffected. The attributes on each method restate its table,
 * columns, call path and query text, and must agree with the code beneath them. A null scan result
 * leaves the DataSet with no tables and recordsaffected at 0, a case the aggregate and distinct
 * helpers meet with a zero result or an unchanged set.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Collections;
using Sage.Data.CRE;
using Sage.LiveCode.CodeSpace;
namespace Sage.STO.ABStoredProcedures
{
	/// <summary>
	/// Holds no state: every method builds its own collections per call, so calls do not share
	/// data.
	/// </summary>
	public class StoredProcedures
	{
		/// <summary>
		/// The column names appear in the same order here, in both alias arrays, in the
		/// OriginalQuery select list and in itemlist below. A column added to one of them must be
		/// added to all, or the metadata and the fetched table disagree.
		/// </summary>
		[StoredProcedureColumns (new String[] {"PCTID","PCCTID","PNAME","PJOBTTL","PBUSPH","PBUSEXT","PBUSFAX","PMOBPH","PPAGER","PEMAIL","PWEB","PINACTV" } )]
		[StoredProcedureTableName("ABM_MASTER_PERSON" )]
		[StoredProcedureCall ("call tspath://shared/Sage.STO.ABStoredProcedures.dll;Sage.STO.ABStoredProcedures.StoredProcedures;spABAllPersonsSummary " )]
		[StoredProcedureAliasInformation (new String [] { "PCTID","PCCTID","PNAME","PJOBTTL","PBUSPH","PBUSEXT","PBUSFAX","PMOBPH","PPAGER","PEMAIL","PWEB","PINACTV" },
 new String [] { "PCTID","PCCTID","PNAME","PJOBTTL","PBUSPH","PBUSEXT","PBUSFAX","PMOBPH","PPAGER","PEMAIL","PWEB","PINACTV" },
 new String [] { "ABM_MASTER_PERSON" },
 new String [] { "ABM_MASTER_PERSON" } )]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spABAllPersonsSummary () AS SELECT  PCTID, PCCTID, PNAME, PJOBTTL, PBUSPH, PBUSEXT, PBUSFAX, PMOBPH, PPAGER, PEMAIL, PWEB, PINACTV FROM ABM_MASTER_PERSON" )]
		public static DataSet spABAllPersonsSummary(IDataBridge dbconnection, out int recordsaffected)
		{
			// check for valid connection
			if (dbconnection == null)
			{
				// A null bridge is rejected before anything is built, so recordsaffected is never
				// assigned on this path; the exception leaves the out value unset for the caller.
				throw new StoredProcedureException ("Bad Connection");
			}
 
			// create a dataset
			DataSet resultDS = new DataSet ();
							// itemlist is the column list handed to the scan; its entries mirror
							// the StoredProcedureColumns attribute one for one.
							StringCollection itemlist = new StringCollection();
			itemlist.Add( "PCTID");
			itemlist.Add( "PCCTID");
			itemlist.Add( "PNAME");
			itemlist.Add( "PJOBTTL");
			itemlist.Add( "PBUSPH");
			itemlist.Add( "PBUSEXT");
			itemlist.Add( "PBUSFAX");
			itemlist.Add( "PMOBPH");
			itemlist.Add( "PPAGER");
			itemlist.Add( "PEMAIL");
			itemlist.Add( "PWEB");
			itemlist.Add( "PINACTV");
			// This procedure takes no argument, so parameterslist stays empty and the filter text
			// passed below is an empty string.
			Hashtable parameterslist = new Hashtable();
			Hashtable likeslist = new Hashtable();
			Hashtable old_names = new Hashtable();
			// Set before the scan so that a null table still returns a defined count of 0.
			recordsaffected = 0;

			// get the table
			DataTable main = null; 
			
			// The same eight-argument call shape is used by every procedure here; only the table
			// name, filter text, parameter table and column list change. LockAction.None is passed
			// in every one of them.
			main = dbconnection.ExecuteScan("ABM_MASTER_PERSON", "",parameterslist, likeslist, itemlist, old_names,LockAction.None, "");

			// return the resulting dataset
			if (main != null)
			{
				// add the table
				resultDS.Tables.Add(main);
				// An empty Sort string leaves the view in the table's own row order rather than
				// any order set elsewhere on the view.
				resultDS.Tables[0].DefaultView.Sort = "";
				// recordsaffected is the number of rows read, not changed; for a scan returning 12
				// rows it is 12.
				recordsaffected = resultDS.Tables[0].Rows.Count;
			}
			// return the recordset
			return resultDS;
			
		}
		
		/// <summary>
		/// Same pattern as spABAllPersonsSummary, with fifteen columns of the company table and no
		/// filter.
		/// </summary>
		[StoredProcedureColumns (new String[] {"CCTID","CNAME","CTYPE","CREGION","CLOC","CPRIPHN","CPRIFAX","CEMAIL","CWEB","CINACTV","CMBE","CWBE","CSBE","CDBE","CVBE" } )]
		[StoredProcedureTableName("ABM_MASTER_COMPANY" )]
		[StoredProcedureCall ("call tspath://shared/Sage.STO.ABStoredProcedures.dll;Sage.STO.ABStoredProcedures.StoredProcedures;spABAllCompaniesSummary " )]
		[StoredProcedureAliasInformation (new String [] { "CCTID","CNAME","CTYPE","CREGION","CLOC","CPRIPHN","CPRIFAX","CEMAIL","CWEB","CINACTV","CMBE","CWBE","CSBE","CDBE","CVBE" },
 new String [] { "CCTID","CNAME","CTYPE","CREGION","CLOC","CPRIPHN","CPRIFAX","CEMAIL","CWEB","CINACTV","CMBE","CWBE","CSBE","CDBE","CVBE" },
 new String [] { "ABM_MASTER_COMPANY" },
 new String [] { "ABM_MASTER_COMPANY" } )]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spABAllCompaniesSummary () AS SELECT CCTID, CNAME, CTYPE, CREGION, CLOC, CPRIPHN, CPRIFAX, CEMAIL, CWEB, CINACTV, CMBE, CWBE, CSBE, CDBE, CVBE FROM ABM_MASTER_COMPANY" )]
		public static DataSet spABAllCompaniesSummary(IDataBridge dbconnection, out int recordsaffected)
		{
			// check for valid connection
			if (dbconnection == null)
			{
				throw new StoredProcedureException ("Bad Connection");
			}
 
			// create a dataset
			DataSet resultDS = new DataSet ();
							StringCollection itemlist = new StringCollection();
			itemlist.Add( "CCTID");
			itemlist.Add( "CNAME");
			itemlist.Add( "CTYPE");
			itemlist.Add( "CREGION");
			itemlist.Add( "CLOC");
			itemlist.Add( "CPRIPHN");
			itemlist.Add( "CPRIFAX");
			itemlist.Add( "CEMAIL");
			itemlist.Add( "CWEB");
			itemlist.Add( "CINACTV");
			itemlist.Add( "CMBE");
			itemlist.Add( "CWBE");
			itemlist.Add( "CSBE");
			itemlist.Add( "CDBE");
			itemlist.Add( "CVBE");
			Hashtable parameterslist = new Hashtable();
			Hashtable likeslist = new Hashtable();
			Hashtable old_names = new Hashtable();
			recordsaffected = 0;

			// get the table
			DataTable main = null; 
			
			main = dbconnection.ExecuteScan("ABM_MASTER_COMPANY", "",parameterslist, likeslist, itemlist, old_names,LockAction.None, "");

			// return the resulting dataset
			if (main != null)
			{
				// add the table
				resultDS.Tables.Add(main);
				resultDS.Tables[0].DefaultView.Sort = "";
				recordsaffected = resultDS.Tables[0].Rows.Count;
			}
			// return the recordset
			return resultDS;
			
		}
		
		/// <summary>
		/// The bracketed part of the call string declares one String argument for TCCTID, which
		/// arrives as the method's first parameter ahead of the connection.
		/// </summary>
		[StoredProcedureColumns (new String[] {"TCCTID","TTRADE" } )]
		[StoredProcedureTableName("ABM_MASTER_COMPANY_TRADE" )]
		[StoredProcedureCall ("call tspath://shared/Sage.STO.ABStoredProcedures.dll;Sage.STO.ABStoredProcedures.StoredProcedures;spGetTradesForCompany [!String:TCCTID:Default:@TCCTID]" )]
		[StoredProcedureAliasInformation (new String [] { "TCCTID","TTRADE" },
 new String [] { "TCCTID","TTRADE" },
 new String [] { "ABM_MASTER_COMPANY_TRADE" },
 new String [] { "ABM_MASTER_COMPANY_TRADE" } )]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetTradesForCompany (@TCCTID System.String) AS SELECT TCCTID, TTRADE FROM ABM_MASTER_COMPANY_TRADE WHERE TCCTID=@TCCTID" )]
		public static DataSet spGetTradesForCompany(System.String __paramTCCTID, IDataBridge dbconnection, out int recordsaffected)
		{
			// check for valid connection
			if (dbconnection == null)
			{
				throw new StoredProcedureException ("Bad Connection");
			}
 
			// create a dataset
			DataSet resultDS = new DataSet ();
							StringCollection itemlist = new StringCollection();
			itemlist.Add( "TCCTID");
			itemlist.Add( "TTRADE");
			Hashtable parameterslist = new Hashtable();
			// The value is stored under the key __paramTCCTID, the same token that appears in the
			// filter text below; renaming one without the other breaks the match between them.
			parameterslist.Add("__paramTCCTID",__paramTCCTID);
			Hashtable likeslist = new Hashtable();
			Hashtable old_names = new Hashtable();
			recordsaffected = 0;

			// get the table
			DataTable main = null; 
			
			// The concatenation yields " TCCTID = __paramTCCTID ", so the filter carries the
			// parameter's key rather than the caller's value, and the value travels only in
			// parameterslist.
			main = dbconnection.ExecuteScan("ABM_MASTER_COMPANY_TRADE"," TCCTID = " + "__paramTCCTID " ,parameterslist, likeslist, itemlist, old_names,LockAction.None, "");

			// return the resulting dataset
			if (main != null)
			{
				// add the table
				resultDS.Tables.Add(main);
				resultDS.Tables[0].DefaultView.Sort = "";
				recordsaffected = resultDS.Tables[0].Rows.Count;
			}
			// return the recordset
			return resultDS;
			
		}
		
		/// <summary>
		/// Street address lookup by ACTID; the query text also restricts rows to ATYPE=1, and the
		/// filter below repeats that condition.
		/// </summary>
		[StoredProcedureColumns (new String[] {"ACTID","AADD1","AADD2","AADD3","AADD4","ACITY","ASTATE","APSTLCD","ACNTRY" } )]
		[StoredProcedureTableName("ABM_MASTER_COMPANY_PERSON_ADDRESS" )]
		[StoredProcedureCall ("call tspath://shared/Sage.STO.ABStoredProcedures.dll;Sage.STO.ABStoredProcedures.StoredProcedures;spGetStreetAddress [!String:ACTID:Default:@ACTID]" )]
		[StoredProcedureAliasInformation (new String [] { "ACTID","AADD1","AADD2","AADD3","AADD4","ACITY","ASTATE","APSTLCD","ACNTRY" },
 new String [] { "ACTID","AADD1","AADD2","AADD3","AADD4","ACITY","ASTATE","APSTLCD","ACNTRY" },
 new String [] { "ABM_MASTER_COMPANY_PERSON_ADDRESS" },
 new String [] { "ABM_MASTER_COMPANY_PERSON_ADDRESS" } )]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetStreetAddress (@ACTID System.String) AS SELECT ACTID, AADD1, AADD2, AADD3, AADD4, ACITY, ASTATE, APSTLCD, ACNTRY FROM ABM_MASTER_COMPANY_PERSON_ADDRESS WHERE ACTID=@ACTID AND ATYPE=1" )]
		public static DataSet spGetStreetAddress(System.String __paramACTID, IDataBridge dbconnection, out int recordsaffected)
		{
			// check for valid connection
			if (dbconnection == null)
			{
				throw new StoredProcedureException ("Bad Connection");
			}
 
			// create a dataset
			DataSet resultDS = new DataSet ();
							StringCollection itemlist = new StringCollection();
			itemlist.Add( "ACTID");
			itemlist.Add( "AADD1");
			itemlist.Add( "AADD2");
			itemlist.Add( "AADD3");
			itemlist.Add( "AADD4");
			itemlist.Add( "ACITY");
			itemlist.Add( "ASTATE");
			itemlist.Add( "APSTLCD");
			itemlist.Add( "ACNTRY");
			Hashtable parameterslist = new Hashtable();
			parameterslist.Add("__paramACTID",__paramACTID);
			Hashtable likeslist = new Hashtable();
			Hashtable old_names = new Hashtable();
			recordsaffected = 0;

			// get the table
			DataTable main = null; 
			
			// The filter text comes out as " ACTID = __paramACTID   AND   ATYPE = 1 ", combining
			// the keyed parameter with a literal condition. The ATYPE value here and in
			// spGetAllStreetAddresses must stay the same for the two procedures to return the same
			// kind of address row.
			main = dbconnection.ExecuteScan("ABM_MASTER_COMPANY_PERSON_ADDRESS"," ACTID = " + "__paramACTID   AND   ATYPE = 1 " ,parameterslist, likeslist, itemlist, old_names,LockAction.None, "");

			// return the resulting dataset
			if (main != null)
			{
				// add the table
				resultDS.Tables.Add(main);
				resultDS.Tables[0].DefaultView.Sort = "";
				recordsaffected = resultDS.Tables[0].Rows.Count;
			}
			// return the recordset
			return resultDS;
			
		}
		
		/// <summary>
		/// The attributes sit in a different order than on the earlier methods; attribute order has
		/// no effect in C#, so only their contents matter.
		/// </summary>
		[StoredProcedureAliasInformation (new String [] { "ACTID","AADD1","AADD2","AADD3","AADD4","ACITY","ASTATE","APSTLCD","ACNTRY" },
 new String [] { "ACTID","AADD1","AADD2","AADD3","AADD4","ACITY","ASTATE","APSTLCD","ACNTRY" },
 new String [] { "ABM_MASTER_COMPANY_PERSON_ADDRESS" },
 new String [] { "ABM_MASTER_COMPANY_PERSON_ADDRESS" } )]
		[StoredProcedureColumns (new String[] {"ACTID","AADD1","AADD2","AADD3","AADD4","ACITY","ASTATE","APSTLCD","ACNTRY" } )]
		[StoredProcedureTableName("ABM_MASTER_COMPANY_PERSON_ADDRESS" )]
		[StoredProcedureCall ("call tspath://shared/Sage.STO.ABStoredProcedures.dll;Sage.STO.ABStoredProcedures.StoredProcedures;spGetAllStreetAddresses " )]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetAllStreetAddresses () AS SELECT ACTID, AADD1, AADD2, AADD3, AADD4, ACITY, ASTATE, APSTLCD, ACNTRY FROM ABM_MASTER_COMPANY_PERSON_ADDRESS WHERE ATYPE=1" )]
		public static DataSet spGetAllStreetAddresses(IDataBridge dbconnection, out int recordsaffected)
		{
			// check for valid connection
			if (dbconnection == null)
			{
				throw new StoredProcedureException ("Bad Connection");
			}
 
			// create a dataset
			DataSet resultDS = new DataSet ();
							StringCollection itemlist = new StringCollection();
			itemlist.Add( "ACTID");
			itemlist.Add( "AADD1");
			itemlist.Add( "AADD2");
			itemlist.Add( "AADD3");
			itemlist.Add( "AADD4");
			itemlist.Add( "ACITY");
			itemlist.Add( "ASTATE");
			itemlist.Add( "APSTLCD");
			itemlist.Add( "ACNTRY");
			Hashtable parameterslist = new Hashtable();
			Hashtable likeslist = new Hashtable();
			Hashtable old_names = new Hashtable();
			recordsaffected = 0;

			// get the table
			DataTable main = null; 
			
			// With no parameter, the only filter is the literal ATYPE condition, so every matching
			// address row for every ACTID is returned.
			main = dbconnection.ExecuteScan("ABM_MASTER_COMPANY_PERSON_ADDRESS", " ATYPE = 1 ",parameterslist, likeslist, itemlist, old_names,LockAction.None, "");

			// return the resulting dataset
			if (main != null)
			{
				// add the table
				resultDS.Tables.Add(main);
				resultDS.Tables[0].DefaultView.Sort = "";
				recordsaffected = resultDS.Tables[0].Rows.Count;
			}
			// return the recordset
			return resultDS;
			
		}
		
		/// <summary>
		/// Returns every trade row for every company; spGetTradesForCompany applies the same
		/// columns with a TCCTID filter added.
		/// </summary>
		[StoredProcedureAliasInformation (new String [] { "TCCTID","TTRADE" },
 new String [] { "TCCTID","TTRADE" },
 new String [] { "ABM_MASTER_COMPANY_TRADE" },
 new String [] { "ABM_MASTER_COMPANY_TRADE" } )]
		[StoredProcedureColumns (new String[] {"TCCTID","TTRADE" } )]
		[StoredProcedureTableName("ABM_MASTER_COMPANY_TRADE" )]
		[StoredProcedureCall ("call tspath://shared/Sage.STO.ABStoredProcedures.dll;Sage.STO.ABStoredProcedures.StoredProcedures;spGetAllTrades " )]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE spGetAllTrades () AS SELECT TCCTID, TTRADE FROM ABM_MASTER_COMPANY_TRADE" )]
		public static DataSet spGetAllTrades(IDataBridge dbconnection, out int recordsaffected)
		{
			// check for valid connection
			if (dbconnection == null)
			{
				throw new StoredProcedureException ("Bad Connection");
			}
 
			// create a dataset
			DataSet resultDS = new DataSet ();
							StringCollection itemlist = new StringCollection();
			itemlist.Add( "TCCTID");
			itemlist.Add( "TTRADE");
			Hashtable parameterslist = new Hashtable();
			Hashtable likeslist = new Hashtable();
			Hashtable old_names = new Hashtable();
			recordsaffected = 0;

			// get the table
			DataTable main = null; 
			
			// An empty filter string and empty parameterslist mean the scan is not narrowed,
			// unlike the keyed call in spGetTradesForCompany.
			main = dbconnection.ExecuteScan("ABM_MASTER_COMPANY_TRADE", "",parameterslist, likeslist, itemlist, old_names,LockAction.None, "");

			// return the resulting dataset
			if (main != null)
			{
				// add the table
				resultDS.Tables.Add(main);
				resultDS.Tables[0].DefaultView.Sort = "";
				recordsaffected = resultDS.Tables[0].Rows.Count;
			}
			// return the recordset
			return resultDS;
			
		}
		
	}
}
