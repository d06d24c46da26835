/*
 * Handles person commands received as messages: editing a person, adding one under AB or PJ
 * security, and listing persons in a picklist. Each public command reads its input from the
 * message reader with path queries and creates business objects through the base-class
 * factoryManager. It checks the user's access, shows a modal dialog parented to parentHandle, and
 * returns an XML string built by the base-class response helpers. In ListPersons, an empty
 * response string means no error so far, and the private filter helpers follow the same
 * convention: they return "" after adding filter items, or an error response. Two numbered enums
 * for another namespace are declared at the end.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;
using Sage.Messaging;
using Sage.AOF;
using abMessageTargetBase;
using Interop.ABBusinessLayer;
using Interop.tsComUtils;
using Interop.tsMiddleLayer;
using Interop.tsMiddleLayerBusiness;
using Interop.ABPresentationLayer;
using Interop.ABUIHelper;
using ABToXMLTranslator;

namespace abPresentationLayerTargets
{
	/// <summary>
	/// This is a Sage.Messaging target to handle the ABPresentationTargets IPerson commands
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
	[ProgId("abPresentationLayerTargets.ABPersonTarget")]
	[Guid("4A07AD00-15B6-489c-9EBC-6D50F0A0EB1C")]
	public class ABPersonTarget : ABMessageTarget
    {
        /// <summary>
        /// Person-specific error codes, passed to _FormatErrorString together with a message so
        /// that callers can tell the failures apart.
        /// </summary>
        private const int PERSON_ID_NOT_VALID_FOR_ADD_COMMAND = 101;
        private const int PERSON_INVALID_FILTER_NAME = 102;
        private const int PERSON_INVALID_OR_MISSING_FILTER_DATA = 103;
        private const int PERSON_INVALID_SORT_SPECIFIED = 104;
        private const int PERSON_INVALID_COMPANY_SPECIFIED = 105;
        private const int PERSON_MUST_HAVE_FILTER_FOR_SORT = 106;
        private const int PERSON_SETUP_NOT_ALLOWED = 107;

        /// <summary>
        /// Values compared exactly, and case-sensitively, against the Filter element's Name
        /// attribute in ListPersons; any other name gives a PERSON_INVALID_FILTER_NAME error.
        /// </summary>
        private const string FILTER_ACTIVE_COMPANIES_AND_PERSONS = "ActiveCompaniesAndPersons";
        private const string FILTER_ALL_PERSONS = "AllPersons";
        private const string FILTER_PERSONS_WITH_NAME = "PersonsWithName";
        private const string FILTER_PERSONS_WITH_COMPANY = "PersonsWithCompany";
        private const string FILTER_ACTIVE_PERSONS_WITH_COMPANY = "ActivePersonsWithCompany";
        private const string FILTER_ACTIVEORINACTIVE_PERSONS = "ActiveOrInactivePersons";

        private const string DATA_INACTIVE = "Inactive";
        /// <summary>
        /// Used as the field name in CompanyID filter items, so it must match the container's field
        /// name.
        /// </summary>
        private const string DATA_COMPANYID = "CompanyID";


        /// <summary>
        /// Constructor for ABPersonTarget
        /// </summary>
		public ABPersonTarget()
		{}

		/// <summary>
		/// try and find the specified person, then show the Person Setup dialog for user editing.
        /// Return an error if Person ID is missing.
		/// </summary>
		/// <param name="reader">message type descriptor reader positioned at EditPerson command.</param>
        public string EditPerson(IMessageTypeDescriptorReader reader)
		{
			string strXMLResponse = "";
			try
			{
                // Only the first Person node is used; an absent node gives
                // ERROR_XML_MISSING_DATA_NODE.
                IMessageTypeDescriptorIterator iter = reader.Select("//Person");
                if (iter.MoveNext())
                {
                    //if the user asks for a valid person continue, otherwise return an error
                    Person oEditPerson = (Person)factoryManager.CreateObjectEx(typeof(PersonClass).GUID, typeof(IPerson2).GUID);
                    // The Load only validates the ID, and any exception from it is reported as an
                    // invalid or unspecified ID. The loaded object isn't used afterwards, because
                    // the dialog works on the SinglePerson built below.
                    try
                    {
                        oEditPerson.Load(iter.GetAttribute("ID"));
                    } 
                    catch 
                    {
                        // This return leaves the method directly, so the outer catch never sees a
                        // failed Load.
                        return _CreateErrorResponse(_FormatErrorString(ERROR_XML_INVALID_OR_MISSING_ID, "Person ID is invalid or unspecified."));
                    }
                }
                else
                {
                    return _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "No Person data specified"));
                }
                // The SinglePerson is initialized from a collection holding only the ID pair; for
                // example, ID="P1" gives one pair named ID with value P1.
                Pair idPair = new PairClass();
                idPair.Name = "ID";
                idPair.Value = iter.GetAttribute("ID");
                PairCollection collection = new PairCollectionClass();
                collection.Add(idPair);

                SinglePerson singlePerson = (SinglePerson)factoryManager.CreateObjectEx(typeof(SinglePersonClass).GUID, typeof(ISinglePerson).GUID);
                singlePerson.InitializePerson(collection);
                // The access check comes before any UI, so a user without Person Setup rights
                // never sees the dialog.
                if (singlePerson.IsAllowedAccessPersonSetup())
                {
                    ABPersonUIHelper uiHelper = new ABPersonUIHelperClass();
                    // Only a return value of 1 counts as confirmation; any other value is treated
                    // as a cancel, and the edited person is then not returned.
                    if (uiHelper.DisplayPerson(singlePerson, (int)parentHandle) == 1)
                    {
                        TranslateToXML xmlTranslator = new TranslateToXML();
                        // The person is read back from singlePerson after the dialog, so the
                        // response reflects the user's edits, translated with the
                        // persontohierarchy stylesheet.
                        strXMLResponse = _CreateSuccessResponse(xmlTranslator.PersonToXML(singlePerson.GetPerson(), _GetStyleSheet("persontohierarchy.xsl")));
                    }
                    else
                    {
                        // A cancel is wrapped in a success response that carries a warning, so
                        // callers must inspect the content to tell it apart from a saved person.
                        strXMLResponse = _CreateSuccessResponse(_FormatErrorString(WARNING_USER_CANCELED, "User canceled dialog."));
                    }
                }
                else
                {
                    strXMLResponse = _CreateErrorResponse(_FormatErrorString(PERSON_SETUP_NOT_ALLOWED, "Person setup not allowed."));
                }
            }
			catch (Exception e)
			{
				// Any other exception, from object creation, initialization or the dialog, becomes
				// an error response instead of propagating to the caller.
				strXMLResponse = _CreateErrorResponse(_FormatErrorString(e));
			}

			return strXMLResponse;

		}

        /// <summary>
        /// Takes an xml string that contains the data for a new person record,
        /// and an HWND for the parent dialog.  Will load up the required objects,
        /// then pop up a Person dialog with the PJ security level.
        /// </summary>
        /// <param name="reader">message type descriptor reader positioned at the AddPJPerson command.</param>
        public string AddPJPerson(IMessageTypeDescriptorReader reader)
        {
            // Both public add commands share the private overload, and the string only chooses
            // which access check guards the dialog.
            return AddPerson(reader, "PJ");
        }

        /// <summary>
        /// Takes an xml string that contains the data for a new person record,
        /// and an HWND for the parent dialog.  Will load up the required objects,
        /// then pop up a Person dialog with the AB security level.
        /// </summary>
        /// <param name="reader">message type descriptor reader positioned at the AddPerson command.</param>
        public string AddPerson(IMessageTypeDescriptorReader reader)
        {
            return AddPerson(reader, "AB");
        }

        /// <summary>
        /// The input is validated before any business object is created, so malformed requests fail
        /// cheaply and outside the try block.
        /// </summary>
        private string AddPerson(IMessageTypeDescriptorReader reader, string securityToUse)
        {
            //Sure the XML is in the right format
            IMessageTypeDescriptorIterator iter = reader.Select("//Person");
            if (!iter.MoveNext())
            {
                return _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "No Person data specified"));
            }
            // A new person must not carry an ID; any non-empty ID attribute rejects the request.
            if (iter.GetAttribute("ID").Length > 0)
            {
                return _CreateErrorResponse(_FormatErrorString(PERSON_ID_NOT_VALID_FOR_ADD_COMMAND, "Cannot specify an ID when adding."));
            }

            string strXMLResponse = "";
            try
            {
                TranslateToAB xmlTranslator = new TranslateToAB();
                //create the buisiness object
                Person newPerson = (Person)factoryManager.CreateObjectEx(typeof(PersonClass).GUID, typeof(IPerson2).GUID);
                // The Person node's outer XML is transformed with the personfromhierarchy
                // stylesheet into properties on the new, unsaved person object.
                xmlTranslator.SetPersonProperties(iter.OuterXml, newPerson, _GetStyleSheet("personfromhierarchy.xsl"));

                //create a paircollection of required data
                PairCollection oCollection = _GeneratePairCollection("Interop.ABBusinessLayer.dll", "IPerson2", new string[] { "ID" }, newPerson);

                //create the single person object
                SinglePerson singlePerson = (SinglePerson)factoryManager.CreateObjectEx(typeof(SinglePersonClass).GUID, typeof(ISinglePerson).GUID);
                // The pair collection holds the new person's ID property, read by
                // _GeneratePairCollection through the IPerson2 interface.
                singlePerson.InitializePerson(oCollection);
                // Only "AB" and "PJ" pass a check; any other string fails both tests and yields
                // PERSON_SETUP_NOT_ALLOWED.
                if ((securityToUse == "AB" && singlePerson.IsAllowedAccessPersonSetup()) || 
                    (securityToUse == "PJ" && singlePerson.IsAllowedAccessPJPersonSetup()))
                {
                    ABPersonUIHelper uiHelper = new ABPersonUIHelperClass();
                    if (uiHelper.DisplayPerson(singlePerson, (int)parentHandle) == 1)
                    {
                        TranslateToXML xmlTranslateToXML = new TranslateToXML();
                        // Only a dialog result of 1 produces the person XML; the response is read
                        // from singlePerson, so it includes what the user entered.
                        strXMLResponse = _CreateSuccessResponse(xmlTranslateToXML.PersonToXML(singlePerson.GetPerson(), _GetStyleSheet("persontohierarchy.xsl")));
                    }
                    else
                    {
                        strXMLResponse = _CreateSuccessResponse(_FormatErrorString(WARNING_USER_CANCELED, "User canceled dialog."));
                    }
                }
                else
                {
                    strXMLResponse = _CreateErrorResponse(_FormatErrorString(PERSON_SETUP_NOT_ALLOWED, "Person setup not allowed."));
                }

            }
            catch (Exception e)
            {
                // Exceptions from translation, object creation or the dialog are all reported as
                // error responses.
                strXMLResponse = _CreateErrorResponse(_FormatErrorString(e));
            }
            
            return strXMLResponse;
        }

        /// <summary>
        /// Takes an xml string that contains a person picklist request and an HWND
        /// for the parent dialog
        /// </summary>
        /// <param name="reader">message type descriptor reader positioned queried part.</param>
        public string ListPersons(IMessageTypeDescriptorReader reader)
        {
            // strXMLResponse doubles as the status: each stage runs only while it is still empty,
            // and the first non-empty value is what the command returns.
            string strXMLResponse = "";
            try
            {
                IMessageTypeDescriptorIterator filterIter = reader.Select("//Filter");
                FilterItemCollection filterCollection = new FilterItemCollectionClass();
                StringCollection sortCollection = new StringCollectionClass();
                // Without a Filter element, the collection stays empty and no filter is applied,
                // which later makes any Sort request an error.
                if (filterIter.MoveNext())
                {
                    switch (filterIter.GetAttribute("Name"))
                    {
                        //to handle ActiveOrInactivePersons
                        case FILTER_ACTIVEORINACTIVE_PERSONS:
                            // The Data attribute is parsed as a boolean by the helper, where
                            // "true" selects active persons.
                            strXMLResponse = _CreateActiveOrInactivePersons(filterCollection, filterIter.GetAttribute("Data"));
                            break;
                        case FILTER_ACTIVE_COMPANIES_AND_PERSONS: //to handle ActiveCompaniesAndPersons
                            // The helpers called here add items to filterCollection. Their
                            // returned string is assigned to strXMLResponse, so a non-empty value
                            // stops the command at the check below.
                            strXMLResponse = _CreateFilterActiveCompaniesAndPersons(filterCollection);
                            break;
                        case FILTER_ALL_PERSONS: //to handle AllPersons
                            strXMLResponse = _CreateFilterAllContacts(filterCollection, ContactTypeEnum.Person);
                            break;
                        case FILTER_PERSONS_WITH_NAME: //to handle PersonsWithName
                            strXMLResponse = _CreateFilterContactsWithName(filterCollection, ContactTypeEnum.Person, filterIter.GetAttribute("Data"));
                            break;
                        case FILTER_PERSONS_WITH_COMPANY: //to handle PersonsWithCompany
                            strXMLResponse = _CreateFilterPersonsWithCompany(filterCollection, filterIter.GetAttribute("Data"), false);
                            break;
                        case FILTER_ACTIVE_PERSONS_WITH_COMPANY: //to handle ActivePersonsWithCompany
                            strXMLResponse = _CreateFilterPersonsWithCompany(filterCollection, filterIter.GetAttribute("Data"), true);
                            break;
                        default:
                            strXMLResponse = _CreateErrorResponse(_FormatErrorString(PERSON_INVALID_FILTER_NAME, "Filter name is not valid for this method."));
                            break;
                    }								
                }
                // Reached only when the filter stage succeeded or no filter was given.
                if (strXMLResponse == "")
                {
                    //check for sort information
                    string query = "//Sort/@*";
                    // Collects the values of all attributes on all Sort elements, in the order the
                    // iterator returns them, and skips empty values; <Sort a="Name" b=""/> gives
                    // only Name.
                    filterIter = reader.Select(query);
                    while (filterIter.MoveNext())
                    {
                        if (filterIter.Value != "")
                        {
                            sortCollection.Add(filterIter.Value);
                        }
                    }

                    IPicklist picklist = null;
                    bool bMultiplePick = false;
                    filterIter = reader.Select("//PickList");
                    string multiple = "";
                    if (filterIter.MoveNext())
                    {
                        multiple = filterIter.GetAttribute("MultiplePick");
                    }
                    // Convert.ToBoolean accepts "true" or "false" in any case. An empty or
                    // unparsable MultiplePick throws, and the empty catch leaves bMultiplePick
                    // false, so the default is a single-pick list.
                    try
                    {
                        bMultiplePick = System.Convert.ToBoolean(multiple);
                    }
                    catch
                    {}

                    if (bMultiplePick)
                    {
                        // The concrete picklist class chosen here decides which interface the
                        // selection is later cast to, so the two branches below must stay in step.
                        picklist = (IPicklist) factoryManager.CreateObjectEx(typeof(MultiplePicklistClass).GUID, typeof(IMultiplePicklist).GUID);
                    }
                    else
                    {
                        picklist = (IPicklist) factoryManager.CreateObjectEx(typeof(SinglePicklistClass).GUID, typeof(ISinglePicklist).GUID);
                    }

                    //create the container that we will use to do the list and picklist data
                    ContactContainer oListContainer = (ContactContainer) factoryManager.CreateObjectEx(typeof(ContactContainerClass).GUID, typeof(IPersistentObjectSet).GUID);
                    // Both interfaces are casts of the same container object, so a filter or sort
                    // set through either one applies to that single container.
                    ISupportFiltering listFiltering = (ISupportFiltering)oListContainer;
                    ISupportSorting listSorting = (ISupportSorting)oListContainer;

                    //create the base set that we will use for the picklist and list
                    oListContainer.ObjectCategory = ObjectCategoryEnum.ocBase;
                    // The container is used only for browsing and selection, so it is opened
                    // read-only.
                    oListContainer.ReadOnly = true;

                    //handle filtering, if required
                    if (filterCollection != null && filterCollection.Count != 0)
                    {
                        // The filter is assigned only when it holds items, which leaves
                        // listFiltering.Filter unset when no Filter element was given.
                        listFiltering.Filter = filterCollection;
                    }

                    //handle sorting, if required
                    if (sortCollection != null && sortCollection.Count != 0)
                    {
                        // Sorting without a filter is rejected, so the caller must send a Filter
                        // element along with any Sort element.
                        if (listFiltering.Filter == null)
                        {
                            //can't just sort, must have filter as well
                            strXMLResponse = _CreateErrorResponse(_FormatErrorString(PERSON_MUST_HAVE_FILTER_FOR_SORT, "You must specify a filter in addition to the sort."));
                        }
                        else
                        {
                            try
                            {
                                // The container raises an exception for a sort it can't apply, and
                                // that exception is reported as PERSON_INVALID_SORT_SPECIFIED.
                                listSorting.Sort = sortCollection;
                            }
                            catch
                            {
                                strXMLResponse = _CreateErrorResponse(_FormatErrorString(PERSON_INVALID_SORT_SPECIFIED, "Invalid sort sequence specified."));
                            }
                        }
                    }

                    if (strXMLResponse == "")
                    {
                        // These view and tab-order lists are passed unchanged to
                        // _AddViewsToPickList together with the person stock view.
                        ArrayList requiredViews = new ArrayList();
                        requiredViews.Add(9);

                        ArrayList tabOrder = new ArrayList();
                        tabOrder.Add(1);
                        tabOrder.Add(4);
                        tabOrder.Add(6);

                        //show the picklist with the company options
                        strXMLResponse = _AddViewsToPickList(picklist, oListContainer, reader.Xml, requiredViews, tabOrder, PicklistStockViewEnum.ePersonView);

                        // _AddViewsToPickList follows the same empty-string convention, so a
                        // non-empty result skips the dialog and is returned as is.
                        if (strXMLResponse == "")
                        {
                            filterIter = reader.Select("//Views");
                            string viewName = "";
                            if (filterIter.MoveNext())
                            {
                                viewName = filterIter.GetAttribute("UseStaticTextForViewName");
                            }
                            // A non-empty UseStaticTextForViewName attribute replaces the
                            // picklist's view button with that text.
                            if (viewName != "")
                            {
                                picklist.ReplaceViewButtonWithText(viewName);
                            }
                            // A bit of a hack, but it seems that there isn't much support for Automation from C#
                            // must use COM interop instead.
                            ABPersonUIHelper uiHelper = new ABPersonUIHelperClass();
                            // Only a return value of 1 counts as a confirmed pick; anything else
                            // is reported as a user cancel warning.
                            if (uiHelper.DisplayPickList(picklist, (int)parentHandle) == 1)
                            {
                                if (bMultiplePick)
                                {
                                    // This cast holds because bMultiplePick also decided which
                                    // picklist class was created above.
                                    IMultiplePicklist oCos = (IMultiplePicklist)picklist;
                                    StringCollection coContactCol = oCos.GetSelectedContacts();
                                    //load the person information of the selected contacts from the database
                                    strXMLResponse = _CreateSuccessResponse(_LoadAndTranslateContacts(coContactCol));
                                }
                                else
                                {
                                    ISinglePicklist singlePicklist = (ISinglePicklist)picklist;
                                    StringCollection coContactCol = new StringCollectionClass();
                                    // A confirmed single picklist with no selected contact returns
                                    // a success response containing <empty/> and no error.
                                    if (singlePicklist.GetSelectedContact() != null)
                                    {
                                        // GetSelectedContact is called a second time here to read
                                        // the ID; only that ID is passed on for loading.
                                        coContactCol.Add(singlePicklist.GetSelectedContact().ID);
                                        strXMLResponse = _CreateSuccessResponse(_LoadAndTranslateContacts(coContactCol));
                                    }
                                    else
                                    {
                                        strXMLResponse = _CreateSuccessResponse("<empty/>");
                                    }
                                }
                            }
                            else
                            {
                                strXMLResponse = _CreateSuccessResponse(_FormatErrorString(WARNING_USER_CANCELED, "User Canceled."));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                strXMLResponse = _CreateErrorResponse(_FormatErrorString(e));
            }
            return strXMLResponse;

        }

        /// <summary>
        /// Lists every person whose CompanyID equals the given company, as a &lt;Persons&gt;
        /// element wrapped in a success response. Any exception becomes an error response.
        /// </summary>
        private string _GetContactsForCompany(string company)
        {
            string strXMLResponse = "";
            try
            {
                //Create the filter vector hierarchy
                FilterItemCollection filterCollection = new FilterItemCollectionClass();
                // The first item uses the fijNone join and each later item uses fijAND, so this
                // filter reads as Type = Person AND CompanyID = company.
                _AddFilterToCollection(filterCollection, FilterItemJoinType.fijNone, "Type", FilterOperation.foEquals, ContactTypeEnum.Person); 
                _AddFilterToCollection(filterCollection, FilterItemJoinType.fijAND, DATA_COMPANYID, FilterOperation.foEquals, company);
                ContactContainer oPersonContainer = (ContactContainer) factoryManager.CreateObjectEx(typeof(ContactContainerClass).GUID, typeof(IPersistentObjectSet).GUID);
                ISupportFiltering listFiltering = (ISupportFiltering)oPersonContainer;
                listFiltering.Filter = filterCollection;

                //now iterate through the collection and populate the container
                IPersistentObjectIterator iter;
                BeginEndResult beginResult;
                // Begin positions the iterator on the first record and reports through
                // beginResult; for any result other than eOK the loop is skipped and the body is
                // just <Persons></Persons>.
                iter = oPersonContainer.Begin(out beginResult);
                string picklistXML = "<Persons>";
                if (beginResult == BeginEndResult.eOK)
                {
                    bool moreRecords = true;
                    TranslateToXML xmlTranslator = new TranslateToXML();
                    // The current object is translated before Next is called, so the first record
                    // is included, and the loop stops when Next returns false; two matching
                    // persons give <Persons>xml1xml2</Persons>.
                    while (moreRecords)
                    {
                        IPerson2 oPerson = (IPerson2) iter.Object;
                        picklistXML += xmlTranslator.PersonToXML(oPerson, _GetStyleSheet("persontohierarchy.xsl"));
                        moreRecords = iter.Next();
                    }
                }
                picklistXML += "</Persons>";
                strXMLResponse = _CreateSuccessResponse(picklistXML);

            }
            catch (Exception e)
            {
                strXMLResponse = _CreateErrorResponse(_FormatErrorString(e));
            }
            return strXMLResponse;

        }

        /// <summary>
        /// Adds a filter for persons with a given active state. The Data value "true" keeps active
        /// persons (IsInactive = false), "false" keeps inactive ones, and a missing or unparsable
        /// value keeps active ones. It always returns "", so ListPersons continues.
        /// </summary>
        private string _CreateActiveOrInactivePersons(FilterItemCollection collection, string activeorInactive)
        {
            bool returnInactive = false;

            try
            {
                bool bActiveOrInactive = System.Convert.ToBoolean(activeorInactive);
                // The flag is inverted because the field records inactivity, while the Data value
                // asks for active persons.
                returnInactive = !bActiveOrInactive;
            }
            catch{}

            // These items are appended to the caller's collection, which ListPersons later assigns
            // to the container.
            _AddFilterToCollection(collection, FilterItemJoinType.fijNone, "Type", FilterOperation.foEquals, ContactTypeEnum.Person); 
            _AddFilterToCollection(collection, FilterItemJoinType.fijAND, "IsInactive", FilterOperation.foEquals, returnInactive);
            return "";
        }

        /// <summary>
        /// Adds filter items for the persons of one company, optionally limited to active ones. The
        /// company must exist first; otherwise an error response is returned and nothing is added
        /// to the collection.
        /// </summary>
        private string _CreateFilterPersonsWithCompany(FilterItemCollection collection, string companyId, bool isActive)
        {
            if (companyId == "")
            {
                return _CreateErrorResponse(_FormatErrorString(PERSON_INVALID_COMPANY_SPECIFIED, "Must specify a valid company with this filter."));
            }

            try
            {
                Company oCompany = (Company) factoryManager.CreateObjectEx(typeof(CompanyClass).GUID, typeof(ICompany).GUID);
                // Load is used only to check that the company exists; any exception it throws
                // gives the same error as an empty ID.
                oCompany.Load(companyId);
            }
            catch
            {
                return _CreateErrorResponse(_FormatErrorString(PERSON_INVALID_COMPANY_SPECIFIED, "Must specify a valid company with this filter."));
            }

            _AddFilterToCollection(collection, FilterItemJoinType.fijNone, "Type", FilterOperation.foEquals, ContactTypeEnum.Person); 
            // When isActive is set, an IsInactive = false item is inserted between the type and
            // company items; for Data="C1" the filter reads Type = Person AND IsInactive = false
            // AND CompanyID = C1.
            if (isActive)
            {
                _AddFilterToCollection(collection, FilterItemJoinType.fijAND, "IsInactive", FilterOperation.foEquals, false);
            }
            _AddFilterToCollection(collection, FilterItemJoinType.fijAND, DATA_COMPANYID, FilterOperation.foEquals, companyId);

            // An empty return tells ListPersons that the filter was built and that processing
            // should go on.
            return "";
        }

    }
}

// we have to embed the appropriate text from the presentation layer
// withing ConatctButton and ContactPickTextStyle
namespace Sage.CRE.ABCommonInterfaces {
    /// <summary>
    /// Each member has an explicit value from 0 to 4, so the numbers stay the same if members are
    /// reordered or new ones are added.
    /// </summary>
    public enum ContactButton { 
        ONETIME_CONTACT_NO_AB_LINK = 0,
        CREATE_NEW_COMPANY = 1,
        CREATE_NEW_PERSON  = 2,
        SELECT_EXISTING_COMPANY = 3,
        SELECT_EXISTING_PERSON = 4
    }
  /// <summary>
  /// The values 0 to 3 are assigned explicitly, so the numeric values don't depend on member order.
  /// </summary>
  public enum TextStyle {
      CREATE_A_CONTACT = 0,
      MULTIPLE_CONTACTS = 1,
      SELECT_A_CONTACT = 2,
      SELECT_A_DIFF_CONTACT_OR_UNLINK= 3        
  }
}
