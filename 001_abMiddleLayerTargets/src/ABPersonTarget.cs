/*
 * Exposes person records from the business layer to a messaging system as COM-registered handlers,
 * each taking a message reader and returning a response string. A handler selects the Person or
 * Filter node from the message and creates a Person or contact container through the inherited
 * factoryManager. It converts between XML and business objects with the translator classes and the
 * two person stylesheets. Results and failures both come back as strings from the inherited
 * _CreateSuccessResponse and _CreateErrorResponse, so most errors reach the caller as an error
 * response rather than an exception. The list queries share one pattern: build a filter
 * collection, set sort keys, open an iterator and append one translated Person element per record
 * inside a Persons wrapper.
 */
namespace abMiddleLayerTargets
{
    using System;
    using System.Runtime.InteropServices;
    using abMessageTargetBase;
    using ABToXMLTranslator;
    using Interop.tsMiddleLayer;
    using Interop.tsMiddleLayerBusiness;
    using Interop.ABBusinessLayer;
    using Interop.tsComUtils;

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("AFE11C63-3CAB-4562-924C-BC503BBE0F43")]
    [ProgId("abMiddleLayerTargets.ABPersonTarget")]
    public class ABPersonTarget : ABMessageTarget
    {
        /// <summary>
        /// Error codes specific to person commands, passed to _FormatErrorString alongside the
        /// inherited ERROR_XML_* codes; 1101 rejects an insert that already carries an ID.
        /// </summary>
        const int PERSON_ID_NOT_VALID_FOR_INSERT_COMMAND    = 1101;
        /// <summary>
        /// Used by GetPersons both when the Filter node is absent or unrecognised and when
        /// CompanyFilter arrives without Data.
        /// </summary>
        const int PERSON_INVALID_OR_MISSING_FILTER_INFO     = 1102;
        /// <summary>
        /// Shared by InsertPerson (missing Name) and GetPersonsUpdatedAfterDateTime (missing
        /// DateTimeStamp), so the code alone does not tell which field was missing; the message
        /// text does.
        /// </summary>
        const int PERSON_MISSING_REQUIRED_FIELD             = 1103;

        /// <summary>
        /// The only two Filter Name values GetPersons accepts; comparison is exact and
        /// case-sensitive, so "companyfilter" is rejected.
        /// </summary>
        const string COMPANYFILTER = "CompanyFilter";
        const string ALLPERSONS = "AllPersons";

        /// <summary>
        /// Constructor for the ABPersonTarget
        /// </summary>
        public ABPersonTarget()
            : base()
        {
        }


        /// <summary>
        /// Delete the specified Person
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public string DeletePerson(Sage.Messaging.IMessageTypeDescriptorReader reader)
        {
            string response = "";

            try
            {
                // Only the first Person node is processed; any further Person nodes in the message
                // are ignored.
                Sage.Messaging.IMessageTypeDescriptorIterator personIter					= reader.Select("//Person");

                if (personIter.MoveNext())
                {
                    Person person = (Person)factoryManager.CreateObjectEx(typeof(PersonClass).GUID, typeof(IPerson2).GUID);

                    try
                    {
                        // Any exception from Load, whatever its cause, is reported as an invalid
                        // or missing ID and ends the method early without reaching the outer
                        // catch.
                        person.Load(personIter.GetAttribute("ID"));
                    }
                    catch
                    {
                        response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_INVALID_OR_MISSING_ID, "Person ID is invalid or unspecified."));
                        return response;
                    }

                    string constraints;
                    constraints = new string(' ', 5000);
                    // Deletion happens only when CanDelete approves; otherwise the constraints
                    // text it returns is embedded in the error message.
                    if (person.CanDelete(out constraints))
                    {
                        person.Delete();
                        response = _CreateSuccessResponse("<DeleteResults/>");
                    }
                    else
                    {
                        // For example, if constraints comes back as "Invoices", the error text is
                        // "Invoices prevented the deletion".
                        string msg = constraints + " prevented the deletion";
                        response = _CreateErrorResponse(msg);           
                    }

                }
                else
                {
                    response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "No Person data specified"));
                }
            }
            catch (Exception e)
            {
                response = _CreateErrorResponse(_FormatErrorString(e));
            }

            return response;
        }

        /// <summary>
        /// Insert a Person into the database
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public string InsertPerson(Sage.Messaging.IMessageTypeDescriptorReader reader)
        {
            string response = "";

            try
            {
                Sage.Messaging.IMessageTypeDescriptorIterator personIter					= reader.Select("//Person");

                if (personIter.MoveNext())
                {
                    // An insert must not carry an ID; the checks run in order, so a message with
                    // both an ID and no Name reports only the ID error (1101).
                    if (personIter.GetAttribute("ID").Length > 0)
                        response = _CreateErrorResponse(_FormatErrorString(PERSON_ID_NOT_VALID_FOR_INSERT_COMMAND, "ID attribute cannot be specified for insert person command."));
                    else if (personIter.GetAttribute("Name").Length <= 0)
                        response = _CreateErrorResponse(_FormatErrorString(PERSON_MISSING_REQUIRED_FIELD, "Name attribute is required for InsertPerson Command."));
                    else
                    {
                        TranslateToAB tToAB = new TranslateToAB();

                        Person person = (Person)factoryManager.CreateObjectEx(typeof(PersonClass).GUID, typeof(IPerson2).GUID);

                        // New must run before the properties are applied so the object starts as a
                        // fresh record rather than a loaded one.
                        person.New();

                        // The Person element's XML is transformed with the from-hierarchy
                        // stylesheet and its values copied onto the business object; nothing is
                        // persisted until Save.
                        tToAB.SetPersonProperties(personIter.OuterXml, person, this._GetStyleSheet("personfromhierarchy.xsl"));

                        person.Save();

                        TranslateToXML tToXml = new TranslateToXML();
                        // The response is built from the person object after Save, not echoed from
                        // the request XML, so it reflects whatever the save stored.
                        response = _CreateSuccessResponse(tToXml.PersonToXML(person, this._GetStyleSheet("persontohierarchy.xsl")));
                    }
                }
                else
                {
                    response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "No Person data specified"));
                }

            }
            catch (Exception e)
            {
                response = _CreateErrorResponse(_FormatErrorString(e));
            }
            return response;
        }

        /// <summary>
        /// Update a Person whose ID is specified
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public string UpdatePerson(Sage.Messaging.IMessageTypeDescriptorReader reader)
        {
            string response = "";

            try
            {
                Sage.Messaging.IMessageTypeDescriptorIterator personIter					= reader.Select("//Person");

                if (personIter.MoveNext())
                {
                    TranslateToAB tToAB = new TranslateToAB();

                    Person person = (Person)factoryManager.CreateObjectEx(typeof(PersonClass).GUID, typeof(IPerson2).GUID);

                    try
                    {
                        // Unlike InsertPerson, no Name check is made: the existing record is
                        // loaded and only the values supplied by the stylesheet transform
                        // overwrite it before saving.
                        person.Load(personIter.GetAttribute("ID"));
                    }
                    catch
                    {
                        response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_INVALID_OR_MISSING_ID, "Person ID is invalid or unspecified."));
                        return response;
                    }

                    tToAB.SetPersonProperties(personIter.OuterXml, person, this._GetStyleSheet("personfromhierarchy.xsl"));

                    person.Save();

                    TranslateToXML tToXml = new TranslateToXML();

                    response = _CreateSuccessResponse(tToXml.PersonToXML(person, this._GetStyleSheet("persontohierarchy.xsl")));
                }
                else
                {
                    response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "Person node not found."));
                }

            }
            catch (Exception e)
            {
                response = _CreateErrorResponse(_FormatErrorString(e));
            }
            return response;
        }
        
        /// <summary>
        /// Get the persons based on the specified filters
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public string GetPersons(Sage.Messaging.IMessageTypeDescriptorReader reader)
        {
            // Validation below runs outside the try block, so an exception thrown while selecting
            // or reading the Filter node propagates to the caller instead of becoming an error
            // response.
            Sage.Messaging.IMessageTypeDescriptorIterator targetIter					= reader.Select("//Filter");

            // The && binds tighter than ||, so this rejects a missing node, an empty Name, or a
            // Name that is neither filter; e.g. Name="Other" returns error 1102.
            if (!targetIter.MoveNext() || targetIter.GetAttribute("Name").Length <= 0 || 
                targetIter.GetAttribute("Name") != COMPANYFILTER && targetIter.GetAttribute("Name") != ALLPERSONS)
            {
                return _CreateErrorResponse(_FormatErrorString(PERSON_INVALID_OR_MISSING_FILTER_INFO, "Filter information not specified or invalid."));
            }

            string response = "";

            try
            {
                if (targetIter.GetAttribute("Name") == COMPANYFILTER)
                {
                    // CompanyFilter needs the company value in its Data attribute; an empty Data
                    // gives the same 1102 error as a bad filter name.
                    if (targetIter.GetAttribute("Data") == "")
                        response = _CreateErrorResponse(_FormatErrorString(PERSON_INVALID_OR_MISSING_FILTER_INFO, "Filter information not specified or invalid."));
                    else
                        response = _GetContactsForCompany(targetIter.GetAttribute("Data"));
                }
                else if (targetIter.GetAttribute("Name") == ALLPERSONS)
                {
                    response = _GetAllPersons();
                }
            }
            catch (Exception e)
            {
                response = _CreateErrorResponse(_FormatErrorString(e));
            }
            return response;
        }


        public string GetPersonsUpdatedAfterDateTimeXml(string dateTimeStampString)
        {
            FilterItemCollection serchFilter = new FilterItemCollectionClass(); 

            // The timestamp must be parseable by DateTime.Parse; a FormatException is not caught
            // here and surfaces through the caller's catch as an error response.
            DateTime lastSync = DateTime.Parse(dateTimeStampString);

            //since we are using high resolution timestamp for filtering, we need to take care of limited uknown data issue( say for ex time is 5:22:34:234455 and we get 
            //5:22:34:234 we wamt to get all modified data after 5:22:34, for this reason we add a second to our filter to take care of this rounding issue.
            lastSync = lastSync.AddSeconds(1);

            // The first filter uses the NONE join because it starts the expression; each later
            // filter is combined with the running expression by its own join type.
            this._AddFilterToCollection(serchFilter,
                FilterItemJoinType.ACCPAC_NONE,
                "Type", FilterOperation.ACCPAC_EQ, ContactTypeEnum.ACCPAC_PERSON);

            //the date stamp holds the day and the time stamp the time of day: a person changed on the sync day at or after its time,
            //or on any later day, matches (Person AND same day AND time OR later day, AND Person).
            this._AddFilterToCollection(serchFilter,
                FilterItemJoinType.ACCPAC_AND,
                "_datestamp_", FilterOperation.ACCPAC_EQ, lastSync);

            // Example: with lastSync at 5:22:35 on some day, a person stamped that day at 5:22:35
            // or later matches, one stamped that day at 5:22:34 does not, and any person stamped
            // on a later day matches regardless of time.
            this._AddFilterToCollection(serchFilter,
                FilterItemJoinType.ACCPAC_AND,
                "_timestamp_", FilterOperation.ACCPAC_GTEQ, lastSync);

            this._AddFilterToCollection(serchFilter,
                FilterItemJoinType.ACCPAC_OR,
                "_datestamp_", FilterOperation.ACCPAC_GT, lastSync);

            // The Type test is repeated after the OR branch so that persons matched by the
            // later-day branch are also limited to person contacts.
            this._AddFilterToCollection(serchFilter,
                FilterItemJoinType.ACCPAC_AND,
                "Type", FilterOperation.ACCPAC_EQ, ContactTypeEnum.ACCPAC_PERSON);



            // Sorting by date, then time, then ID gives a stable order across records that share
            // the same date and time stamps.
            StringCollection sortByDateTime = new StringCollectionClass();
            sortByDateTime.Add("_datestamp_");
            sortByDateTime.Add("_timestamp_");
            sortByDateTime.Add("ID");

            string contactnodes = "<Persons>";
            // The container is requested through its persistent-set interface and then cast to its
            // filtering and sorting interfaces; both must be set before Begin opens the iterator.
            ContactContainer container = (ContactContainer)factoryManager.CreateObjectEx(typeof(ContactContainerClass).GUID, typeof(IPersistentObjectSet).GUID);
            ISupportFiltering iFiltering = (ISupportFiltering)container;
            iFiltering.Filter = serchFilter;

            ISupportSorting iSorting = (ISupportSorting)container;
            iSorting.Sort = sortByDateTime;

            BeginEndResult	beginEndResult;
            IPersistentObjectIterator iter = ((IPersistentObjectSet)container).Begin(out beginEndResult);
            // When Begin does not report OK, nothing is read and the result is an empty
            // "<Persons></Persons>".
            bool error = beginEndResult != BeginEndResult.ACCPAC_OK;
            while (!error)
            {
                // Begin leaves the iterator on the first record, so the object is read before Next
                // is called; Next returning false ends the loop.
                Person person = (Person)iter.Object;
                TranslateToXML tToXml = new TranslateToXML();
                // Records are appended by string concatenation, so cost grows with the number of
                // matching persons.
                contactnodes += tToXml.PersonToXML(person, this._GetStyleSheet("persontohierarchy.xsl"));

                error = !iter.Next();
            }

            contactnodes += "</Persons>";
            return contactnodes;
        }
        
        /// <summary>
        /// Get all the persons created after the specified time.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public string GetPersonsUpdatedAfterDateTime(Sage.Messaging.IMessageTypeDescriptorReader reader)
        {
            string response = "";

            try
            {
                Sage.Messaging.IMessageTypeDescriptorIterator targetIter					= reader.Select("//Person");

                if (targetIter.MoveNext())
                {
                    // The timestamp comes from a DateTimeStamp attribute on the Person node rather
                    // than from a Filter node.
                    string dateTimeString = targetIter.GetAttribute("DateTimeStamp");

                    if (dateTimeString.Length <= 0)
                    {
                        response = _CreateErrorResponse(_FormatErrorString(PERSON_MISSING_REQUIRED_FIELD, "DateTimeStamp attribute is required for GetPersonsUpdatedAfterDateTime Command."));
                    }
                    else
                    {
                        // The XML builder is public and throws on failure; this wrapper turns its
                        // exceptions into error responses through the catch below.
                        string personsXml = GetPersonsUpdatedAfterDateTimeXml(dateTimeString);
                        response = _CreateSuccessResponse(personsXml);
                    }
                }
                else
                {
                    response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "Person node not found."));
                }
            }
            catch (Exception e)
            {
                response = _CreateErrorResponse(_FormatErrorString(e));
            }

            return response;
        }
        
        /// <summary>
        /// Get the Person whose ID is specified
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public string GetPerson(Sage.Messaging.IMessageTypeDescriptorReader reader)
        {
            string response = "";

            try
            {
                Sage.Messaging.IMessageTypeDescriptorIterator personIter					= reader.Select("//Person");

                if (personIter.MoveNext())
                {
                    Person person = (Person)factoryManager.CreateObjectEx(typeof(PersonClass).GUID, typeof(IPerson2).GUID);

                    try
                    {
                        // A read-only lookup: the record is loaded and translated but never saved.
                        person.Load(personIter.GetAttribute("ID"));
                    }
                    catch
                    {
                        response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_INVALID_OR_MISSING_ID, "Person ID is invalid or unspecified."));
                        return response;
                    }
                    

                    TranslateToXML tToXml = new TranslateToXML();

                    response = _CreateSuccessResponse(tToXml.PersonToXML(person, this._GetStyleSheet("persontohierarchy.xsl")));

                }
                else
                {
                    response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "Person node not found."));
                }
            }
            catch (Exception e)
            {
                response = _CreateErrorResponse(_FormatErrorString(e));
            }

            return response;
        }

        /// <summary>
        /// Business functionality. Gets the persons belonging to the specified company.
        /// </summary>
        /// <param name="company"></param>
        /// <returns></returns>
        public string GetContactsForCompany(string company)
        {
            // Filters on person contacts whose CompanyID equals the given value exactly; unlike
            // the private wrapper this public method has no try block, so failures throw to its
            // caller.
            FilterItemCollection serchFilter = new FilterItemCollectionClass(); 

            this._AddFilterToCollection(serchFilter, 
                FilterItemJoinType.ACCPAC_NONE, 
                "Type", FilterOperation.ACCPAC_EQ, ContactTypeEnum.ACCPAC_PERSON);

            this._AddFilterToCollection(serchFilter, 
                FilterItemJoinType.ACCPAC_AND, 
                "CompanyID", FilterOperation.ACCPAC_EQ, company);

            StringCollection sortByName = new StringCollectionClass();
			// Because every row has the same CompanyID, the effective order is by Name, then ID to
			// separate equal names.
			sortByName.Add("CompanyID");
            sortByName.Add("Name");
            sortByName.Add("ID");

            ContactContainer container = (ContactContainer)factoryManager.CreateObjectEx(typeof(ContactContainerClass).GUID, typeof(IPersistentObjectSet).GUID);
            ISupportFiltering iFiltering = (ISupportFiltering)container;
            iFiltering.Filter = serchFilter;

            ISupportSorting iSorting = (ISupportSorting)container;
            iSorting.Sort = sortByName;

            BeginEndResult	beginEndResult;
            IPersistentObjectIterator iter = ((IPersistentObjectSet)container).Begin(out beginEndResult);

            string contactnodes = "<Persons>";
            // A non-OK result from Begin, such as when no persons match, still yields a valid
            // empty "<Persons></Persons>" document.
            if (beginEndResult == BeginEndResult.ACCPAC_OK)
            {
                bool moreToGo = true;							
                // One translator is reused for every record here, whereas the other loops create a
                // new one per record.
                TranslateToXML tToXml = new TranslateToXML();
                while (moreToGo)
                {
                    Person person = (Person)iter.Object;
                    contactnodes += tToXml.PersonToXML(person, this._GetStyleSheet("persontohierarchy.xsl"));
 
                    moreToGo = iter.Next();
                }
            }
            contactnodes += "</Persons>";
            return contactnodes;
        }

        /// <summary>
        /// This function calls the @see GetContactsForCompany, creates a Person node with the data returned and packages it into a 
        /// MessageObject.
        /// </summary>
        /// <param name="company"></param>
        /// <returns></returns>
        private string _GetContactsForCompany(string company)
        {
            string response = "";
            try
            {
                // The Persons XML is wrapped in a success response only if the whole query
                // completes; any exception discards the partial list and returns an error instead.
                response = _CreateSuccessResponse(this.GetContactsForCompany(company));
            }
            catch (Exception e)
            {
                response = _CreateErrorResponse(_FormatErrorString(e));
            }
            return response;
        }

        /// <summary>
        /// Gets all the persons from t the databse.
        /// </summary>
        /// <returns></returns>
        private string _GetAllPersons()
        {
            string response = "";
            try
            {
                string contactnodes = "<Persons>";
                // The iterator comes from the inherited _GetIterator for the person contact type;
                // a null current object is treated as an empty result.
                IPersistentObjectIterator iter = this._GetIterator(ContactTypeEnum.ACCPAC_PERSON);
                bool error = iter.Object == null;
                while (!error)
                {
                    Person person = (Person)iter.Object;
                    TranslateToXML tToXml = new TranslateToXML();
                    contactnodes += tToXml.PersonToXML(person, this._GetStyleSheet("persontohierarchy.xsl"));
 
                    // Next returning false marks the end of the records and stops the loop.
                    error = !iter.Next();
                }
                contactnodes += "</Persons>";
                // Unlike the company query, this private method builds the whole success response
                // itself, so GetPersons returns it as is.
                response = _CreateSuccessResponse(contactnodes);
            }
            catch (Exception e)
            {
                response = _CreateErrorResponse(_FormatErrorString(e));
            }
            return response;
        }
    }
}
