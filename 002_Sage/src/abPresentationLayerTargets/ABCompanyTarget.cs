/*
 * Exposes company editing, adding and picking as methods that take a message reader and return a
 * response string. Each method reads attributes from the incoming XML, builds business objects
 * through the inherited factoryManager, and shows a modal dialog parented to parentHandle. It then
 * converts the result to XML through a stylesheet, wrapped as a success or error response. No
 * state is kept between calls; every method catches any exception and turns it into an error
 * response, so callers always get a string.
 */
using System;
using System.Runtime.InteropServices;
using Interop.ABBusinessLayer;
using Interop.ABPresentationLayer;
using Interop.ABUIHelper;
using Interop.tsComUtils;
using Interop.tsMiddleLayer;
using Interop.tsMiddleLayerBusiness;
using Interop.tsObjectFactory;
using ABToXMLTranslator;
using Sage.Messaging;

namespace abPresentationLayerTargets
{
	/// <summary>
	/// Registered for COM under a fixed GUID and ProgId with no generated class interface, so
	/// clients late-bind to the public methods inherited or declared here.
	/// </summary>
	[Guid("644EF21F-A810-447e-B01F-17B45DC9C0ED")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("abPresentationLayerTargets.ABCompanyTarget")]

	public class ABCompanyTarget : abMessageTargetBase.ABMessageTarget
	{
		/// <summary>
		/// Codes 201 to 206 are this target's own; other responses in this file pass ABTarget's
		/// codes 56, 57 and 1001.
		/// </summary>
		private const int COMPANY_ID_NOT_VALID_FOR_ADD_COMMAND = 201;
		private const int COMPANY_INVALID_FILTER_NAME = 202;
		private const int COMPANY_MUST_HAVE_FILTER_FOR_SORT = 203;
		private const int COMPANY_INVALID_SORT_SPECIFIED = 204;
		private const int COMPANY_TRADE_NOT_SPECIFIED = 205;
        private const int COMPANY_SETUP_NOT_ALLOWED = 206;

		/// <summary>
		/// Filter names are matched exactly, case included, against the Name attribute of the first
		/// Filter node in ListCompanies; any other name yields COMPANY_INVALID_FILTER_NAME.
		/// </summary>
		private const string FILTER_ACTIVEORINACTIVE_COMPANIES = "ActiveOrInactiveCompanies";
		private const string FILTER_ALL_ESTIMATING_VENDORS = "AllEstimatingVendors";
		private const string FILTER_ACTIVE_COMPANIES_WITH_TRADE = "ActiveCompaniesWithTrade";
		private const string FILTER_ACTIVE_ESTIMATING_VENDORS_WITH_TRADE = "ActiveEstimatingVendorsWithTrade";
		private const string FILTER_ACTIVECOMPANIES_AND_PERSONS = "ActiveCompaniesAndPersons";
		private const string FILTER_ALL_COMPANIES = "AllCompanies";
		private const string FILTER_COMPANIES_WITH_NAME = "CompaniesWithName";
		private const string TYPEFILTER = "TypeFilter";

		/// <summary>
		/// A public parameterless constructor is what COM activation through the ProgId requires.
		/// </summary>
		public ABCompanyTarget()
		{
		}

		/// <summary>
		/// Opens the edit dialog for the company named by the ID attribute of the first Company
		/// node and returns the saved company as XML, a cancel warning, or an error response.
		/// </summary>
		public string EditCompany(Sage.Messaging.IMessageTypeDescriptorReader reader)
		{
			string strReturn = "";

			try
			{
                // Only the first Company node is used; any further Company nodes in the message
                // are ignored.
                Sage.Messaging.IMessageTypeDescriptorIterator i = reader.Select("//Company");

                if (i.MoveNext())
                {
                    // Get the Company Object
                    Company objCompany = (Company)factoryManager.CreateObjectEx(typeof(CompanyClass).GUID, typeof(ICompany).GUID);

                    // Load it by  its ID
                    try
                    {
                        ((ICompany)objCompany).Load(i.GetAttribute("ID"));
                    }

                    catch
                    {
                        // The loaded object serves only to reject an ID that cannot be loaded; the
                        // dialog below works from a separate SingleCompany initialized with the
                        // same ID.
                        strReturn = _CreateErrorResponse(_FormatErrorString(ERROR_XML_INVALID_OR_MISSING_ID, "Company ID is invalid or unspecified."));
                        return strReturn;
                    }


                    // SingleCompany is initialized from name/value pairs, so the ID is passed as a
                    // one-item collection named "ID".
                    PairCollection allProperties = null;

                    Pair companyIDProperty = new Pair();
                    companyIDProperty.Name = "ID";
                    companyIDProperty.Value = i.GetAttribute("ID");
                    allProperties = new PairCollection();
                    allProperties.Add(companyIDProperty);

                    // Get the SingleCompany Object
                    SingleCompany objSingleCompany = (SingleCompany)factoryManager.CreateObjectEx(typeof(SingleCompanyClass).GUID, typeof(ISingleCompany).GUID);

                    ((ISingleCompany)objSingleCompany).InitializeCompany(allProperties);

                    //PJ-12891 By requirement the user's ability to add companies and persons is specific, in the same 
                    // way the ability to edit them
                    if (((ISingleCompany)objSingleCompany).IsAllowedAccessCompanySetup())
                    {
                        // Get the ABCompanyHelper object
                        ABCompanyUIHelper objCompanyDisplay = new ABCompanyUIHelper();

                        // A return of 1 means the user accepted the dialog; any other value is
                        // treated as a cancel.
                        if ((int)objCompanyDisplay.DisplayCompany(objSingleCompany, (int)parentHandle) == 1)
                        {
                            // Instanstiate the translation tool
                            TranslateToXML objTranslator = new TranslateToXML();

                            // Convert result to XML
                            strReturn = _CreateSuccessResponse(objTranslator.CompanyToXML(((ISingleCompany)objSingleCompany).GetCompany(), _GetStyleSheet("companytohierarchy.xsl")));
                        }
                        else
                        {
                            // A cancel is reported as a success response carrying the
                            // WARNING_USER_CANCELED code, not as an error, so callers must inspect
                            // the code to tell it from a save.
                            strReturn = _CreateSuccessResponse(_FormatErrorString(WARNING_USER_CANCELED, "User canceled dialog."));

                        }
                    }
                    else
                    {
                        //User does not have access to company setup
                        strReturn = _CreateErrorResponse(_FormatErrorString(COMPANY_SETUP_NOT_ALLOWED, "Company setup not allowed."));
                    }

                }
                else
                {
                    // Reached when the message has no Company node at all.
                    strReturn = _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "Company node not found."));
                }
			}
			catch(Exception e)
			{
				// Any exception not handled above, including failures in the dialog or
				// translation, becomes an error response built from the exception.
				strReturn = _CreateErrorResponse(_FormatErrorString(e));
			}

			return strReturn;
		}

        /// <summary>
        /// Same as AddCompany except that the permission checked is IsAllowedAccessPJCompanySetup.
        /// </summary>
        public string AddPJCompany(Sage.Messaging.IMessageTypeDescriptorReader reader)
        {
            return AddCompany(reader, "PJ");
        }
        
		/// <summary>
		/// Checks IsAllowedAccessCompanySetup before showing the add dialog.
		/// </summary>
		public string AddCompany(Sage.Messaging.IMessageTypeDescriptorReader reader)
		{
            return AddCompany(reader, "AB");
		}

        /// <summary>
        /// securityToUse selects which permission check applies; only "AB" and "PJ" are tested, so
        /// any other value fails both checks and returns COMPANY_SETUP_NOT_ALLOWED.
        /// </summary>
        private string AddCompany(Sage.Messaging.IMessageTypeDescriptorReader reader, string securityToUse)
        {
            string strReturn = "";

            try
            {
                Sage.Messaging.IMessageTypeDescriptorIterator i = reader.Select("//Company");

                if (i.MoveNext())
                {
                    // Make sure there is no ID specified
                    if (i.GetAttribute("ID").Length > 0)
                    {
                        // A new company must not carry an ID; a non-empty ID attribute stops the
                        // add before any object is created.
                        strReturn = _CreateErrorResponse(_FormatErrorString(COMPANY_ID_NOT_VALID_FOR_ADD_COMMAND, "Cannot specify an ID when adding."));
                    }
                    else
                    {
                        // Create the Company
                        ABToXMLTranslator.TranslateToAB objTranslator = new ABToXMLTranslator.TranslateToAB();

                        // The new, unsaved Company is filled from the Company node's outer XML
                        // using the companyfromhierarchy.xsl stylesheet, the reverse of the
                        // stylesheet used for the response.
                        Company objCompany = (Company)factoryManager.CreateObjectEx(typeof(CompanyClass).GUID, typeof(ICompany).GUID);

                        // The ID property is read back from the filled Company into the pair
                        // collection that initializes the SingleCompany.
                        objTranslator.SetCompanyProperties(i.OuterXml, objCompany, _GetStyleSheet("companyfromhierarchy.xsl"));

                        // Instantiate and Initialize SingleCompany
                        PairCollection allProperties = _GeneratePairCollection("Interop.ABBusinessLayer.dll", "ICompany", new string[] { "ID" }, objCompany);

                        // Get the SingleCompany Object
                        SingleCompany objFormObject = (SingleCompany)factoryManager.CreateObjectEx(typeof(SingleCompanyClass).GUID, typeof(ISingleCompany).GUID);

                        ((ISingleCompany)objFormObject).InitializeCompany(allProperties);

                        /*check for security*/
                        if ((securityToUse == "AB" && ((ISingleCompany)objFormObject).IsAllowedAccessCompanySetup()) ||
                            (securityToUse == "PJ" && ((ISingleCompany)objFormObject).IsAllowedAccessPJCompanySetup()))
                        {
                            // The same dialog helper serves both add and edit; the SingleCompany's
                            // initialization decides which it shows.
                            ABCompanyUIHelper objCompanyDisplay = new ABCompanyUIHelper();

                            if ((int)objCompanyDisplay.DisplayCompany(objFormObject, (int)parentHandle) == 1)
                            {
                                // Instanstiate the translation tool
                                TranslateToXML xmlTranslator = new TranslateToXML();

                                // Convert result to XML
                                strReturn = _CreateSuccessResponse(xmlTranslator.CompanyToXML(((ISingleCompany)objFormObject).GetCompany(), _GetStyleSheet("companytohierarchy.xsl")));
                            }
                            else
                            {
                                strReturn = _CreateSuccessResponse(_FormatErrorString(WARNING_USER_CANCELED, "User canceled dialog."));

                            }
                        }
                        else
                        {
                            //User does not have access to company setup
                            strReturn = _CreateErrorResponse(_FormatErrorString(COMPANY_SETUP_NOT_ALLOWED, "Company setup not allowed."));
                        }
                    }
                    
                }
                else
                {
                    // Reached when the message has no Company node.
                    strReturn = _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "No Company data Specified"));
                }
            }
            catch (Exception e)
            {
                strReturn = _CreateErrorResponse(_FormatErrorString(e));
            }

            return strReturn;
        }

		/// <summary>
		/// Builds a contact picklist restricted by a named filter and optional sort, shows it, and
		/// returns the chosen contacts as XML. strReturn doubles as a flag: an empty string means
		/// continue, and any non-empty value is the final response.
		/// </summary>
		public string ListCompanies(Sage.Messaging.IMessageTypeDescriptorReader reader)
		{
			string strReturn = "";

			try
			{
				// Both collections start empty; they are attached to the contact container only
				// when items are added.
				FilterItemCollection filterCollection = new FilterItemCollection();
				StringCollection	sortCollection = new StringCollection();

				// Get the Filter
                Sage.Messaging.IMessageTypeDescriptorIterator i = reader.Select("//Filter");

				// With no Filter node, no filter is built and strReturn stays empty, so processing
				// continues unfiltered.
				if (i.MoveNext())
				{
					switch (i.GetAttribute("Name"))
					{
						case FILTER_ACTIVEORINACTIVE_COMPANIES:
							strReturn = _CreateFilterActiveOrInactiveCompanies(filterCollection, i.GetAttribute("Data"));
							break;
						case FILTER_ALL_ESTIMATING_VENDORS:
							strReturn = _CreateFilterAllEstimatingVendors(filterCollection);
							break;
						case FILTER_ACTIVE_COMPANIES_WITH_TRADE:
							strReturn = _CreateFilterActiveCompaniesWithTrade(filterCollection, i.GetAttribute("Data"));
							break;
						case FILTER_ACTIVE_ESTIMATING_VENDORS_WITH_TRADE:
							strReturn = _CreateFilterActiveEstimatingVendorsWithTrade(filterCollection, i.GetAttribute("Data"));
							break;
						case FILTER_ACTIVECOMPANIES_AND_PERSONS:
							strReturn = _CreateFilterActiveCompaniesAndPersons(filterCollection);
							break;
						case FILTER_ALL_COMPANIES:
							strReturn = _CreateFilterAllContacts(filterCollection, ContactTypeEnum.ctCompany);
							break;
						case FILTER_COMPANIES_WITH_NAME:
							strReturn = _CreateFilterContactsWithName(filterCollection, ContactTypeEnum.ctCompany, i.GetAttribute("Data"));
							break;
						default:
							strReturn = _CreateErrorResponse(_FormatErrorString(COMPANY_INVALID_FILTER_NAME, "Filter name is not valid for this method."));
							break;
					}

				}

				// A filter helper that returned an error response leaves strReturn non-empty,
				// which skips all the picklist work.
				if (strReturn == "")
				{


					// Get the Sort, if any
                    string strSortXPath = "//Sort/@*";
					
                    // Every attribute of every Sort node is taken, in document order, whatever its
                    // name; empty values are dropped.
                    i = reader.Select(strSortXPath);

					while (i.MoveNext())
					{
						if (i.Value != "")
						{
                            sortCollection.Add(i.Value);
						}
					}										// Create the appropriate picklist, a multiple or a single, depending on the MultiplePick attribute

					IPicklist objPicklist = null;

					bool boolMultiplePicklist = false;

					// Determine whether or not the PickList uses the MultiplePick attribute
                    i = reader.Select("//PickList");

					// An empty or missing MultiplePick makes Convert.ToBoolean fail or return
					// false, and the catch below keeps the default, so a single picklist is used;
					// "true" in any case selects the multiple picklist.
					string strBoolValue = "";

					if (i.MoveNext())
					{
						strBoolValue = i.GetAttribute("MultiplePick");
					}

					try
					{
						boolMultiplePicklist = Convert.ToBoolean(strBoolValue);
					}
					catch{}

					if (boolMultiplePicklist == true)
					{
						objPicklist = (IPicklist)factoryManager.CreateObjectEx(typeof(MultiplePicklistClass).GUID, typeof(IMultiplePicklist).GUID);
					}
					else
					{
						objPicklist = (IPicklist)factoryManager.CreateObjectEx(typeof(SinglePicklistClass).GUID, typeof(ISinglePicklist).GUID);
					}

					// Load up the ContactCollection and it's Views

					ContactContainer objContacts = (ContactContainer)factoryManager.CreateObjectEx(typeof(ContactContainerClass).GUID, typeof(IPersistentObjectSet).GUID);

					// Filtering and sorting are interfaces of the same container object, so
					// settings made through either act on the contacts the picklist shows.
					ISupportFiltering iFiltering	 = (ISupportFiltering)objContacts;
					ISupportSorting iSorting		 = (ISupportSorting)objContacts;

					((IPersistentObjectSet)objContacts).ObjectCategory		= (int)CategoryEnum.ocContact;
					((IPersistentObjectSet)objContacts).ReadOnly			= true;


					// Set the filter, if any

					if (filterCollection != null && filterCollection.Count != 0)
					{
						// Assigned only when at least one filter item was added.
						iFiltering.Filter = filterCollection;
					}


					// Set the Sort, if any
					if (sortCollection != null && sortCollection.Count != 0)
					{
						// A sort is rejected unless a filter was assigned above; the check reads
						// the Filter property back from the container.
						if (iFiltering.Filter == null)
						{
							strReturn = _CreateErrorResponse(_FormatErrorString(COMPANY_MUST_HAVE_FILTER_FOR_SORT, "You must specify a filter in addition to the sort."));
						}
						else
						{
							try
							{
								// The container may refuse sort names it does not know; that is
								// reported as COMPANY_INVALID_SORT_SPECIFIED.
								iSorting.Sort = sortCollection;
							}
							catch
							{
								strReturn = _CreateErrorResponse(_FormatErrorString(COMPANY_INVALID_SORT_SPECIFIED, "Invalid sort sequence specified."));
							}
						}
					}

					// Empty here means neither a sort error nor a filter error occurred.
					if (strReturn == "")
					{
						// Now add the specified views to the picklist
						System.Collections.ArrayList		CollectionsToExclude	= new System.Collections.ArrayList();
						System.Collections.ArrayList		DetailsToExclude		= new System.Collections.ArrayList();

						// The company collection view and the company and company-address detail
						// views are excluded from the views added from the request.
						CollectionsToExclude.Add((int)ContactCollectionViewEnum.ccvCompany);

						DetailsToExclude.Add((int)ContactDetailViewEnum.cdvCompany);
						DetailsToExclude.Add((int)ContactDetailViewEnum.cdvCompanyAddresses);

						// An empty string from _AddViewsToPickList means the views were added;
						// otherwise it is the response to return.
						strReturn = _AddViewsToPickList(objPicklist, objContacts, reader.Xml, CollectionsToExclude, DetailsToExclude, PicklistStockViewEnum.eCompanyView);


						if (strReturn == "")
						{
                            i = reader.Select("//Views");

							string strViewName = "";

							if (i.MoveNext())
							{
								strViewName = i.GetAttribute("UseStaticTextForViewName");
							}

							// When UseStaticTextForViewName is set, its value replaces the view
							// button with static text.
							if (strViewName != "")
							{
								objPicklist.ReplaceViewButtonWithText(strViewName);
							}

							// Display the Picklist

							ABCompanyUIHelper objCompanyDisplay = new ABCompanyUIHelper();

							object abPicklist;

							abPicklist = objPicklist;

							// As with the company dialog, 1 means the user confirmed a selection.
							if ((int)objCompanyDisplay.DisplayPickList(abPicklist, (int)parentHandle) == 1)
							{
								// Check to see if we are using a single or multiple picklist
								ISinglePicklist objSinglePicklist = null;
								IMultiplePicklist objMultiplePicklist = null;

								if (boolMultiplePicklist == true)
								{
									objMultiplePicklist = ((IMultiplePicklist)objPicklist);

									// Each selected contact ID is collected and all are loaded and
									// translated into one response.
									StringCollection contactIDs = objMultiplePicklist.GetSelectedContacts();

									strReturn = _CreateSuccessResponse(_LoadAndTranslateContacts(contactIDs));
								}
								else
								{
									objSinglePicklist = (ISinglePicklist)objPicklist;

									StringCollection contactIDs = new StringCollection();

									// A confirmed single picklist may still have no selection;
									// that case returns an empty element rather than an error.
									if (objSinglePicklist.GetSelectedContact() != null)
									{
										contactIDs.Add(objSinglePicklist.GetSelectedContact().ID);

										strReturn = _CreateSuccessResponse(_LoadAndTranslateContacts(contactIDs));
									}
									else
									{
										strReturn = _CreateSuccessResponse("<empty/>");
									}
								}


							}
							else
							{
								strReturn = _CreateSuccessResponse(_FormatErrorString(WARNING_USER_CANCELED, "User canceled dialog."));

							}

						}
					}
				}
			}
			catch (Exception e)
			{
				strReturn = _CreateErrorResponse(_FormatErrorString(e));
			}

			return strReturn;
		}

		/// <summary>
		/// Builds the filter for Type equal to company plus an IsInactive value derived from Data,
		/// excluding empty Trades. Data "true" gives IsInactive false; "false" gives IsInactive
		/// true; an unparsable value keeps active false, so IsInactive false.
		/// </summary>
		private string _CreateFilterActiveOrInactiveCompanies(FilterItemCollection filterCollection, string activeorInactive)
		{			
			bool active = false; 
			// Okay.  This is  a bit weird.  You would think that IsInactive would be true when this filter is set to FALSE
			// and vice versa.  However, it seems that the IsInactive flag is different depending on what state the user left the
            // company in.  If they left the company in an inactive state, the IsInactive flag is set to TRUE.  If they last edited
			// the company in a active state, the IsInactive flag is set to FALSE.
			// So I have to accept an active flag as passed so that the user sees what THEY thought they were looking for on the screen.

			// Depending on if the user wants active or inactive rows, but them into a unverse accordingly.
			try
			{
                bool bValue = System.Convert.ToBoolean(activeorInactive);
                active = !bValue; 
			} 
			catch
			{}

			// The first item uses the Where join and each later item uses And, so the conditions
			// combine as a conjunction.
			_AddFilterToCollection(filterCollection, FilterItemJoinType.fijtWhere, "Type", FilterOperation.foEqual, ContactTypeEnum.ctCompany);
			_AddFilterToCollection(filterCollection, FilterItemJoinType.fijtAnd, "IsInactive", FilterOperation.foEqual, active);    

			// We are not dealing with trades...only stuff in the ac_contact_info table
			_AddFilterToCollection(filterCollection, FilterItemJoinType.fijtAnd, "Trades", FilterOperation.foNot_Equal, "");     
			// An empty return tells ListCompanies the filter was built without error.
			return "";
		}
		
		/// <summary>
		/// Selects company contacts flagged as estimating vendors, active or not.
		/// </summary>
		private string _CreateFilterAllEstimatingVendors(FilterItemCollection filterCollection)
		{
			_AddFilterToCollection(filterCollection, FilterItemJoinType.fijtWhere, "Type", FilterOperation.foEqual, ContactTypeEnum.ctCompany);
			_AddFilterToCollection(filterCollection, FilterItemJoinType.fijtAnd, "IsEstimatingVendor", FilterOperation.foEqual, true);      		
			return "";
		}

		/// <summary>
		/// Selects active companies whose Trades equals the given trade; an empty trade returns
		/// COMPANY_TRADE_NOT_SPECIFIED and adds nothing to the collection.
		/// </summary>
		private string _CreateFilterActiveCompaniesWithTrade(FilterItemCollection filterCollection, string trade)
		{
			if (trade == "") 
			{
				return _CreateErrorResponse(_FormatErrorString(COMPANY_TRADE_NOT_SPECIFIED, "Trade must be specified with this filter."));
				
			}
			_AddFilterToCollection(filterCollection, FilterItemJoinType.fijtWhere, "Type", FilterOperation.foEqual, ContactTypeEnum.ctCompany);
			_AddFilterToCollection(filterCollection, FilterItemJoinType.fijtAnd, "IsInactive", FilterOperation.foEqual, false);    
			_AddFilterToCollection(filterCollection, FilterItemJoinType.fijtAnd, "Trades", FilterOperation.foEqual, trade);    
			return "";
		}
		
		/// <summary>
		/// Same as the active-with-trade filter, with the estimating-vendor flag added as a fourth
		/// condition.
		/// </summary>
		private string _CreateFilterActiveEstimatingVendorsWithTrade(FilterItemCollection filterCollection, string trade)
		{
			// An empty trade returns the error before any item is added, so the filter collection
			// stays empty.
			if (trade == "")
			{
				return _CreateErrorResponse(_FormatErrorString(COMPANY_TRADE_NOT_SPECIFIED, "Trade must be specified with this filter."));
			}

			_AddFilterToCollection(filterCollection, FilterItemJoinType.fijtWhere, "Type", FilterOperation.foEqual, ContactTypeEnum.ctCompany);
			_AddFilterToCollection(filterCollection, FilterItemJoinType.fijtAnd, "IsInactive", FilterOperation.foEqual, false);    
			_AddFilterToCollection(filterCollection, FilterItemJoinType.fijtAnd, "Trades", FilterOperation.foEqual, trade);    
			_AddFilterToCollection(filterCollection, FilterItemJoinType.fijtAnd, "IsEstimatingVendor", FilterOperation.foEqual, true);   
			return "";
		}
	}
}
