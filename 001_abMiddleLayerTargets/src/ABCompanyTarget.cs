/*
 * Handles company request messages. Each public handler reads the request through an
 * IMessageTypeDescriptorReader, uses the first Company or Filter node it selects, and works on
 * Company business objects made through factoryManager. It returns a response string built by
 * _CreateSuccessResponse or _CreateErrorResponse. Company XML passes through the TranslateToAB and
 * TranslateToXML translators, each driven by a hierarchy stylesheet. Person data comes from an
 * ABPersonTarget that is handed this target's FactoryManager. Every handler except
 * GetCompanyAndPersonAlphaMetaData catches exceptions and returns them as error responses rather
 * than throwing.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Runtime.InteropServices;
using abMessageTargetBase;

using Sage.Messaging;

using Interop.ABBusinessLayer;

using Interop.tsMiddleLayerBusiness;

using Interop.tsComUtils;

using ABToXMLTranslator;

using Interop.tsMiddleLayer;

namespace abMiddleLayerTargets
{
	/// <summary>
	/// With ClassInterfaceType.None no class interface is generated, so COM clients reach this
	/// class only through the interfaces it implements; the ProgId lets them create it by name.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None),
	Guid("E2E19CB7-D62E-4616-9633-D760812F3A69"),
	ProgId("abMiddleLayerTargets.ABCompanyTarget")]
	public class ABCompanyTarget : ABMessageTarget
	{
        /// <summary>
        /// These are error codes carried in error responses. The shared codes 56 and 57 come from
        /// ABTarget.
        /// </summary>
        private const int COMPANY_ID_NOT_VALID_FOR_INSERT_COMMAND = 1201;
        private const int COMPANY_MISSING_REQUIRED_FIELD = 1202;
        private const int COMPANY_INVALID_OR_MISSING_FILTER_INFO = 1203;
        /// <summary>
        /// GetCompaniesAndPersonsForCompany compares a Filter node's Name attribute with this value
        /// to choose the date-limited path over the full listing.
        /// </summary>
        private const string DATE_TIME_STAMP_FILTER = "DateTimeStampFilter";

        /// <summary>
        /// In the metadata response, any field whose metadata type is PHONE_FIELD_TYPE reports this
        /// length instead of its stored FieldLength.
        /// </summary>
        private const int PHONE_MAX_LENGTH = 15;
        private const string PHONE_FIELD_TYPE = "X_PHONE";


		#region Public methods

		/// <summary>
		/// Handlers build business objects through factoryManager, so that must be set before a
		/// handler is called, as SetFactoryManager does for ABPersonTarget further down.
		/// </summary>
		public ABCompanyTarget()
		{
		}

        /// <summary>
        /// Deletes the company named by the ID attribute of the first Company node. The deletion is
        /// allowed only when CanDelete agrees; otherwise the constraint text it reports becomes the
        /// error message.
        /// </summary>
        public string DeleteCompany(IMessageTypeDescriptorReader reader)
        {
            string response = "";
            try
            {
                Company objCompany = (Company)factoryManager.CreateObjectEx(typeof(CompanyClass).GUID,
                    typeof(ICompany).GUID);
                // Only the first Company node is acted on; any further Company nodes in the
                // request are ignored.
                IMessageTypeDescriptorIterator companyIterator = reader.Select("//Company");
                if (companyIterator.MoveNext())
                {
                    try
                    {
                        // Any exception from Load, not only a missing ID, is reported as an
                        // invalid or unspecified ID, and the method returns at once.
                        objCompany.Load(companyIterator.GetAttribute("ID"));
                    }
                    catch
                    {
                        response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_INVALID_OR_MISSING_ID, "Company ID is invalid or unspecified."));
                        return response;
                    }
                    
                    // constraints is passed as an out argument, so whatever CanDelete writes
                    // replaces this padded value.
                    string constraints = new string(' ', 5000);
                    // If CanDelete returns false with constraints set to "Open estimates", the
                    // error text becomes "Open estimates prevented the deletion".
                    if (objCompany.CanDelete(out constraints))
                    {
                        objCompany.Delete();
                        response = _CreateSuccessResponse("<DeleteResults/>");
                    }
                    else
                    {
                        string errorInfo = constraints + " prevented the deletion";
                        response = _CreateErrorResponse(errorInfo);
                    }
                }
                else
                {
                    response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "Company node not found."));
                }
            }
            catch (System.Exception e)
            {
                response = _CreateErrorResponse(_FormatErrorString(e));
            }
            return response;
        }


        /// <summary>
        /// Creates a company from the first Company node. The node must carry a Name and no ID. The
        /// response is built from the saved object rather than echoing the request.
        /// </summary>
        public string InsertCompany(IMessageTypeDescriptorReader reader)
        {
            string response = "";
            try
            {
                IMessageTypeDescriptorIterator companyIterator = reader.Select("//Company");
                if (companyIterator.MoveNext())
                {
                    // Any non-empty ID is refused with code 1201, before the Name check runs.
                    if (companyIterator.GetAttribute("ID").Length > 0)
                    {
                        response = _CreateErrorResponse(_FormatErrorString(COMPANY_ID_NOT_VALID_FOR_INSERT_COMMAND, 
                            "ID attribute cannot be specified for insert company command."));
                    }
                    else
                    {
                        string companyName = companyIterator.GetAttribute("Name");
                        if (companyName.Length <= 0)
                        {
                            response = _CreateErrorResponse(_FormatErrorString(COMPANY_MISSING_REQUIRED_FIELD, 
                                "Name attribute is required for InsertCompany Command."));
                        }
                        else
                        {
                            ABToXMLTranslator.TranslateToAB abTranslator = new ABToXMLTranslator.TranslateToAB();
                            Company objCompany = (Company)factoryManager.CreateObjectEx(typeof(CompanyClass).GUID,
                                typeof(ICompany).GUID);

                            // New must come before the properties are applied, so that the
                            // translator fills a fresh record instead of a loaded one.
                            objCompany.New();
                            // The node's full outer XML goes through the companyfromhierarchy
                            // stylesheet, which maps the request layout onto the Company object's
                            // properties.
                            abTranslator.SetCompanyProperties(companyIterator.OuterXml, objCompany, _GetStyleSheet("companyfromhierarchy.xsl"));
                            objCompany.Save();

                            ABToXMLTranslator.TranslateToXML xmlTranslator = new ABToXMLTranslator.TranslateToXML();
                            // Serializing after Save means the reply shows the object as it stands
                            // once stored.
                            response = _CreateSuccessResponse(
                                        xmlTranslator.CompanyToXML(objCompany, _GetStyleSheet("companytohierarchy.xsl")));
                        }
                    }
                }
                else
                {
                    response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "Company node not found."));
                }
            }
            catch (System.Exception e)
            {
                response = _CreateErrorResponse(_FormatErrorString(e));
            }
            return response;
        }

        /// <summary>
        /// Lists every company as one &lt;Companies&gt; element. The request reader is not
        /// consulted.
        /// </summary>
        public string GetCompanies(IMessageTypeDescriptorReader reader)
        {
            string response = "";
			try
			{
				string companiesXml = "<Companies>";

                // An empty set leaves iterator.Object null, which ends the list before it starts.
                // Each pass adds one company and then moves on; a false from Next ends the list.
                IPersistentObjectIterator iterator = _GetIterator(ContactTypeEnum.ctEnumCompany);

                bool isEnd = iterator.Object == null;
                while (!isEnd)
                {
                    Company company = (Company)iterator.Object;
                    ABToXMLTranslator.TranslateToXML myTranslator = new ABToXMLTranslator.TranslateToXML();
                    // Company fragments are joined by plain string concatenation. The result is
                    // only as well-formed as each CompanyToXML output.
                    companiesXml += myTranslator.CompanyToXML(company, _GetStyleSheet("companytohierarchy.xsl"));

                    isEnd = !iterator.Next();
                }

                companiesXml += "</Companies>";
                response = _CreateSuccessResponse(companiesXml);
			}
			catch (System.Exception e)
			{
				response = _CreateErrorResponse(_FormatErrorString(e));
			}
			return response;
        }


        /// <summary>
        /// Builds field metadata for the client. Fixed templates name each company, person and
        /// address field by its short name, and _AddMetaDataInfo then adds MaxLength and
        /// Description to each field from the matching system metadata table. The result is
        /// &lt;MetaData&gt;&lt;Company&gt;…&lt;/Company&gt;&lt;Person&gt;…&lt;/Person&gt;&lt;/MetaData&gt;.
        /// The company carries four typed address copies and the person one Business copy. This
        /// handler has no try/catch, so its exceptions reach the caller.
        /// </summary>
        public string GetCompanyAndPersonAlphaMetaData(IMessageTypeDescriptorReader reader)
        {
            //Company: (We do not need the ID field to send to client side)
            //  Name ShortName='CNAME'/>
            //  SortAs ShortName='CSORTAS'/>
            //  Location ShortName='CLOC'/>
            //  Region ShortName='CREGION'/>
            //  CompanyType ShortName='CTYPE'/>
            //  PrimaryPhone ShortName='CPRIPHN'/>
            //  PrimaryFax ShortName='CPRIFAX'/>
            //  OtherPhone1 ShortName='COTHPH1'/>
            //  OtherPhone2 ShortName='COTHPH2'/>
            //  OtherPhone3 ShortName='COTHPH3'/>
            //  EmailAddress ShortName='CEMAIL'/>
            //  WebAddress ShortName='CWEB'/>
            //  PrimaryContactID ShortName='CPRICID'/>
            //  EstimatingContactID ShortName='CESTCID'/>
            //  AccountsPayableContactID ShortName='CAPCID'/>
            //  BillingContactID ShortName='CBILCID'/>
            //  EstimatingSubNumber ShortName='CESTSUB'/>
            //  MiscCode ShortName='CMISCCD'/>
            //  SubGroup ShortName='CSUBGRP'/>
            //  Currency ShortName='CCURREN'/>
            //  CRMType ShortName='CCRMTYP'/>
            //
            //Address:
            //  Address1 ShortName='AADD1'/>
            //  Address2 ShortName='AADD2'/>
            //  Address3 ShortName='AADD3'/>
            //  Address4 ShortName='AADD4'/>
            //  City ShortName='ACITY'/>
            //  State ShortName='ASTATE'/>
            //  PostalCode ShortName='APSTLCD'/>
            //  Country ShortName='ACNTRY'/>
            //
            //Person:
            //  Name ShortName='PNAME'/>
            //  SortAs ShortName='PSORTAS'/>
            //  JobTitle ShortName='PJOBTTL'/>
            //  Department ShortName='PDEPT'/>
            //  CompanyID ShortName='PCCTID'/>
            //  CompanySortAs ShortName='PCSORTA'/>
            //  BusinessPhone ShortName='PBUSPH'/>
            //  BusinessFax ShortName='PBUSFAX'/>
            //  BusinessExtension ShortName='PBUSEXT'/>
            //  MobilePhone ShortName='PMOBPH'/>
            //  Pager ShortName='PPAGER'/>
            //  OtherPhone1 ShortName='POTHPH1'/>
            //  OtherPhone2 ShortName='POTHPH2'/>
            //  EmailAddress ShortName='PEMAIL'/>
            //  WebAddress ShortName='PWEB'/>
            //
            Sage.Formatting.IFormattingService formattingService = new Sage.Business.CRE.FormattingService();
            Sage.Data.CRE.MetaDataLoader loader = new Sage.Data.CRE.MetaDataLoader();

            // Each ShortName must exist as a field in the table used for its template, because
            // _AddMetaDataInfo looks every one up by that key.
            string companyXml = "<Company><Name ShortName='CNAME'/><SortAs ShortName='CSORTAS'/><Location ShortName='CLOC'/>"
                                + "<Region ShortName='CREGION'/><CompanyType ShortName='CTYPE'/>" 
                                + "<PrimaryPhone ShortName='CPRIPHN'/><PrimaryFax ShortName='CPRIFAX'/>"
                                + "<OtherPhone1 ShortName='COTHPH1'/><OtherPhone2 ShortName='COTHPH2'/><OtherPhone3 ShortName='COTHPH3'/>"
                                + "<EmailAddress ShortName='CEMAIL'/><WebAddress ShortName='CWEB'/>"
                                + "<PrimaryContactID ShortName='CPRICID'/><EstimatingContactID ShortName='CESTCID'/><AccountsPayableContactID ShortName='CAPCID'/><BillingContactID ShortName='CBILCID'/>" 
                                + "<EstimatingSubNumber ShortName='CESTSUB'/><MiscCode ShortName='CMISCCD'/><SubGroup ShortName='CSUBGRP'/>"
                                + "<Currency ShortName='CCURREN'/><CRMType ShortName='CCRMTYP'/></Company>";
            
            string addressXml = "<Address><Address1 ShortName='AADD1'/><Address2 ShortName='AADD2'/><Address3 ShortName='AADD3'/>"
                                +"<Address4 ShortName='AADD4'/><City ShortName='ACITY'/><State ShortName='ASTATE'/>"
                                +"<PostalCode ShortName='APSTLCD'/><Country ShortName='ACNTRY'/></Address>";

            string personXml = "<Person><Name ShortName='PNAME'/><SortAs ShortName='PSORTAS'/><JobTitle ShortName='PJOBTTL'/><Department ShortName='PDEPT'/>"
                                +"<CompanyID ShortName='PCCTID'/><CompanySortAs ShortName='PCSORTA'/><BusinessPhone ShortName='PBUSPH'/>"
                                +"<BusinessFax ShortName='PBUSFAX'/><BusinessExtension ShortName='PBUSEXT'/>"
                                +"<MobilePhone ShortName='PMOBPH'/><Pager ShortName='PPAGER'/><OtherPhone1 ShortName='POTHPH1'/><OtherPhone2 ShortName='POTHPH2'/>"
                                +"<EmailAddress ShortName='PEMAIL'/><WebAddress ShortName='PWEB'/></Person>";
                                
            // The system connection info is set before any GetMetaData call below, each of which
            // asks for the SystemDb connection.
            Sage.Data.CRE.CurrentConnectionInfo.SetSystemInfo(new Sage.Data.CRE.SystemConnectionInfo());
            Sage.Data.MetaData.IMetaDataTable table = loader.GetMetaData("ABM_MASTER_COMPANY", Sage.Data.CRE.MetaDataLoader.ConnectionType.SystemDb);

            System.Xml.XmlDocument companyDoc = new System.Xml.XmlDocument();
            companyDoc.LoadXml(companyXml);
            // table is reassigned between calls, so each document is enriched with its own table
            // before the next load replaces it: company with ABM_MASTER_COMPANY, person with
            // ABM_MASTER_PERSON, address with ABM_MASTER_COMPANY_PERSON_ADDRESS.
            _AddMetaDataInfo(ref companyDoc, table, formattingService);

            System.Xml.XmlDocument personDoc = new System.Xml.XmlDocument();
            personDoc.LoadXml(personXml);
            table = loader.GetMetaData("ABM_MASTER_PERSON", Sage.Data.CRE.MetaDataLoader.ConnectionType.SystemDb);
            _AddMetaDataInfo(ref personDoc, table, formattingService);

            System.Xml.XmlDocument addressDoc = new System.Xml.XmlDocument();
            addressDoc.LoadXml(addressXml);
            table = loader.GetMetaData("ABM_MASTER_COMPANY_PERSON_ADDRESS", Sage.Data.CRE.MetaDataLoader.ConnectionType.SystemDb);
            _AddMetaDataInfo(ref addressDoc, table, formattingService);

            string retCompXml = companyDoc.OuterXml;

            // A plain string Replace works because _AddMetaDataInfo adds attributes only to child
            // elements. The root tag stays exactly "<Address>", and child tags such as "<Address1
            // " never match it. Each copy gets a leading <Type> element naming its use.
            string streetAddressXml = addressDoc.OuterXml.Replace("<Address>", "<Address><Type>Street</Type>");
            string shippingAddressXml = addressDoc.OuterXml.Replace("<Address>", "<Address><Type>Shipping</Type>");
            string remittanceAddressXml = addressDoc.OuterXml.Replace("<Address>", "<Address><Type>Remittance</Type>");
            string otherAddressXml = addressDoc.OuterXml.Replace("<Address>", "<Address><Type>Other</Type>");
            string strAddress = streetAddressXml + shippingAddressXml + remittanceAddressXml + otherAddressXml;

            // "</Company>" occurs only as the root's closing tag, so the four address copies land
            // as the last children of Company.
            retCompXml = retCompXml.Replace("</Company>", strAddress + "</Company>");


            string retPerXml = personDoc.OuterXml;
            string businessAddressXml = addressDoc.OuterXml.Replace("<Address>", "<Address><Type>Business</Type>");
            // The person gets a single Business address, spliced in before its closing tag the
            // same way.
            retPerXml = retPerXml.Replace("</Person>", businessAddressXml + "</Person>");


            // The company and person documents are joined as siblings under one MetaData root.
            string metaDataXml = "<MetaData>" + retCompXml + retPerXml + "</MetaData>";
            
            return _CreateSuccessResponse(metaDataXml);
        }

        /// <summary>
        /// For each direct child of the root that has a ShortName attribute, looks up that short
        /// name in table and appends MaxLength and Description attributes. For example, a field of
        /// type X_PHONE gets MaxLength="15" whatever its stored length, while any other field with
        /// FieldLength 50 gets MaxLength="50".
        /// </summary>
        private void _AddMetaDataInfo(ref System.Xml.XmlDocument xmlDoc, Sage.Data.MetaData.IMetaDataTable table, Sage.Formatting.IFormattingService formattingService)
        {
            System.Xml.XmlElement root = xmlDoc.DocumentElement;
            System.Xml.XmlNodeList nodes = root.ChildNodes;
            foreach (System.Xml.XmlNode node in nodes)
            {
                // Children without a ShortName are left unchanged. Every child in the three
                // templates above has one.
                System.Xml.XmlNode attrNode = node.SelectSingleNode("@ShortName");
                if (attrNode != null)
                {
                    Sage.Data.MetaData.IDataField dataField = table[attrNode.Value];
                    System.Xml.XmlAttribute newAttr = xmlDoc.CreateAttribute("MaxLength");
                    // The comparison is an exact, case-sensitive string match against
                    // PHONE_FIELD_TYPE.
                    if (dataField.FieldType == PHONE_FIELD_TYPE)
                    {
                        newAttr.Value = PHONE_MAX_LENGTH.ToString();
                    }
                    else
                    {
                        newAttr.Value = dataField.FieldLength.ToString();
                    }
                    node.Attributes.Append(newAttr);

                    System.Xml.XmlAttribute attrDesc = xmlDoc.CreateAttribute("Description");
                    // The raw field description passes through the formatting service before it is
                    // stored on the node.
                    attrDesc.Value = formattingService.ReplaceRawDescriptions(dataField.FieldDescription);
                    node.Attributes.Append(attrDesc);
                }
            }
        }

        /// <returns>Returns the xml string for datetimestamp filter parameter passed,
        /// otherwise returns GetCompaniesAndPersonsForCompany()</returns>
        public string GetCompaniesAndPersonsForCompany(IMessageTypeDescriptorReader reader)
        {
            // Chooses between two listings. A first Filter node named DateTimeStampFilter with
            // non-empty Data gives only the companies and persons changed after that stamp. The
            // same filter with empty Data gives error 1203. No Filter, or a Filter with any other
            // name, gives the full listing.
            Trace.WriteLine("Beginning of GetCompaniesAndPersonsForCompany");
            string response = "";
            try
            {
                IMessageTypeDescriptorIterator filterIterator = reader.Select("//Filter");

                // MoveNext is evaluated first, so the attribute reads happen only when a Filter
                // node exists.
                if (filterIterator.MoveNext() && filterIterator.GetAttribute("Name").Length > 0 && filterIterator.GetAttribute("Name") == DATE_TIME_STAMP_FILTER)
                {
                    if (filterIterator.GetAttribute("Data") == "")
                    {
                        response = _CreateErrorResponse(_FormatErrorString(COMPANY_INVALID_OR_MISSING_FILTER_INFO,
                            "Filter information not specified or invalid."));
                    }
                    else
                    {
                        response = _GetCompaniesAndPersonsForCompanyAfterDateTime(filterIterator.GetAttribute("Data"));
                    }
                }
                else
                {
                    // Both helpers already return wrapped success responses, so response is not
                    // wrapped again here.
                    response = _GetCompaniesAndPersonsForCompany();
                }
            }
            catch (System.Exception e)
            {
                response = _CreateErrorResponse(_FormatErrorString(e));
            }
            Trace.WriteLine("End of GetCompaniesAndPersonsForCompany");
            return response;

        }

        /// <summary>
        /// Returns the companies changed after the DateTimeStamp attribute of the first Company
        /// node. A stamp that DateTime.Parse cannot read throws inside the helper and comes back
        /// through the catch below as an error response.
        /// </summary>
        public string GetCompaniesUpdatedAfterDateTime(IMessageTypeDescriptorReader reader)
        {
            string response = "";
            try
            {
                IMessageTypeDescriptorIterator companyIterator = reader.Select("//Company");
                if (companyIterator.MoveNext())
                {
                    string dateTimeStampString = companyIterator.GetAttribute("DateTimeStamp");
                    if (dateTimeStampString.Length <= 0)
                    {
                        response = _CreateErrorResponse(_FormatErrorString(COMPANY_MISSING_REQUIRED_FIELD, "DateTimeStamp attribute is required for GetCompaniesUpdatedAfterDateTime Command."));
                    }
                    else
                    {
                            
                        // The helper returns bare <Companies> XML, which is wrapped here.
                        string strCompaniesXml = _GetCompaniesUpdatedAfterDateTime(dateTimeStampString);
                        response = _CreateSuccessResponse(strCompaniesXml);
                    }
                }
                else
                {
                    response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "Company node not found."));
                }
            }
            catch (System.Exception e)
            {
                response = _CreateErrorResponse(_FormatErrorString(e));
            }
            return response;
        }


        /// <summary>
        /// Loads the company named by the node's ID, applies the node's XML over the loaded values,
        /// saves, and returns the saved company as XML.
        /// </summary>
        public string UpdateCompany(IMessageTypeDescriptorReader reader)
        {
            string response = "";
			try
			{
                IMessageTypeDescriptorIterator companyIterator = reader.Select("//Company");
                if (companyIterator.MoveNext())
				{
                    ABToXMLTranslator.TranslateToAB abTranslator = new ABToXMLTranslator.TranslateToAB();
                    Company objCompany = (Company)factoryManager.CreateObjectEx(typeof(CompanyClass).GUID,
                        typeof(ICompany).GUID);

                    try
                    {
                        // As in DeleteCompany, any Load failure is reported as an invalid ID and
                        // ends the method early, so nothing is applied or saved.
                        objCompany.Load(companyIterator.GetAttribute("ID"));
                    }
                    catch
                    {
                        response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_INVALID_OR_MISSING_ID, "Company ID is invalid or unspecified."));
                        return response;
                    }
                    
                    
                    // Properties are applied to the loaded record, not a new one. Whatever the
                    // request carries is written over the stored values through the
                    // companyfromhierarchy stylesheet.
                    abTranslator.SetCompanyProperties(companyIterator.OuterXml, objCompany, _GetStyleSheet("companyfromhierarchy.xsl"));

                    objCompany.Save();

                    ABToXMLTranslator.TranslateToXML xmlTranslator = new ABToXMLTranslator.TranslateToXML();

                    response = _CreateSuccessResponse(
                                xmlTranslator.CompanyToXML(objCompany, _GetStyleSheet("companytohierarchy.xsl")));
                }
                else
                {
                    response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "Company node not found."));
                }

			}
			catch (System.Exception e)
			{
				response = _CreateErrorResponse(_FormatErrorString(e));
			}
            return response;
        }

		/// <summary>
		/// Loads the company named by the first Company node's ID and returns it serialized through
		/// the companytohierarchy stylesheet, with no changes made.
		/// </summary>
		public string GetCompany(IMessageTypeDescriptorReader reader)
		{
			string response = "";
			try
			{
                IMessageTypeDescriptorIterator companyIterator = reader.Select("//Company");
                if (companyIterator.MoveNext())
				{
					Company objCompany = (Company)factoryManager.CreateObjectEx(typeof(CompanyClass).GUID,
						typeof(ICompany).GUID);

                    try
                    { 
                        objCompany.Load(companyIterator.GetAttribute("ID"));
                    }
                    catch
                    {
                        response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_INVALID_OR_MISSING_ID, "Company ID is invalid or unspecified."));
                        return response;
                    }

					ABToXMLTranslator.TranslateToXML xmlTranslator = new ABToXMLTranslator.TranslateToXML();

                    // The same stylesheet is used here as in the insert and update replies, so all
                    // three return one company layout.
                    response = _CreateSuccessResponse(
                                xmlTranslator.CompanyToXML(objCompany, _GetStyleSheet("companytohierarchy.xsl")));
				}
				else
				{
                    response = _CreateErrorResponse(_FormatErrorString(ERROR_XML_MISSING_DATA_NODE, "Company node not found."));
				}

			}
			catch (System.Exception e)
			{
				response = _CreateErrorResponse(_FormatErrorString(e));
			}
			return response;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Helper method to return all the companies and their persons.
        /// </summary>
        /// <returns>Returns all the companies and their persons</returns>
        private string _GetCompaniesAndPersonsForCompany()
        {
            string strCompaniesXml = "<Companies>";

            // As in GetCompanies, an empty set ends the list before it starts. Each company's
            // contacts come from ABPersonTarget and are spliced in just before its closing
            // </Company> tag.
            IPersistentObjectIterator iterator = _GetIterator(ContactTypeEnum.ctEnumCompany);

            bool isEnd = iterator.Object == null;
            while (!isEnd)
            {
                Company company = (Company)iterator.Object;

                string strCompanyId = company.ID;
                ABToXMLTranslator.TranslateToXML myTranslator = new ABToXMLTranslator.TranslateToXML();
                string strCompanyXml = myTranslator.CompanyToXML(company, _GetStyleSheet("companytohierarchy.xsl"));

                // A new ABPersonTarget is made for each company and given this target's
                // FactoryManager, so the person lookups create objects through the same factory.
                ABPersonTarget abPersonTarget = new ABPersonTarget();
                abPersonTarget.SetFactoryManager(FactoryManager);
                string strPersonsXml = abPersonTarget.GetContactsForCompany(strCompanyId);

                // The persons fragment goes just before the company's closing tag. This relies on
                // "</Company>" appearing in the CompanyToXML output only as that closing tag.
                strCompanyXml = strCompanyXml.Replace("</Company>", string.Format("{0}</Company>", strPersonsXml));
                strCompaniesXml += strCompanyXml;

                isEnd = !iterator.Next();
            }

            strCompaniesXml += "</Companies>";
            return _CreateSuccessResponse(strCompaniesXml);
        }

        /// <summary>
        /// Helper method to return the companies and persons updated after the given date and time.
        /// </summary>
        /// <returns>Returns the updated companies with their updated persons</returns>
        private string _GetCompaniesAndPersonsForCompanyAfterDateTime(string dateTimeStampString)
        {
            // Merges changed persons into the list of changed companies, using one stamp for both.
            // For example, suppose the companies are ID 1 and the persons are p1 (CompanyID 1), p2
            // (CompanyID 2) and p3 (no CompanyID). Then company 1 gains <Persons> holding p1, and
            // a bare <Company ID="2"><Persons>p2</Persons></Company> is appended. p3 is dropped.
            string response = "";

            // The helper's output must stay unwrapped, because it is parsed here as a document
            // whose root is <Companies>.
            string strCompaniesXml = _GetCompaniesUpdatedAfterDateTime(dateTimeStampString);
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.LoadXml(strCompaniesXml);
            System.Xml.XmlElement root = xmlDoc.DocumentElement;

            ABPersonTarget abPersonTarget = new ABPersonTarget();
            abPersonTarget.SetFactoryManager(FactoryManager);
            string strPersonsXml = abPersonTarget.GetPersonsUpdatedAfterDateTimeXml(dateTimeStampString);

            System.Xml.XmlDocument xmlDocPrsn = new System.Xml.XmlDocument();
            xmlDocPrsn.LoadXml(strPersonsXml);
            System.Xml.XmlElement personsRoot = xmlDocPrsn.DocumentElement;

            // The pattern selects Person elements at any depth below any Persons element of the
            // person document.
            System.Xml.XmlNodeList personNodes = personsRoot.SelectNodes("//Persons//Person");
            foreach (System.Xml.XmlNode personNode in personNodes)
            {
                System.Xml.XmlNode compIdNode = personNode.SelectSingleNode("@CompanyID");
                // A person whose CompanyID attribute is empty is not attached to any company and
                // is left out of the response.
                if (!String.IsNullOrEmpty(compIdNode.Value))
                {
                    System.Xml.XmlNode companyNode = root.SelectSingleNode(string.Format("//Companies//Company[@ID='{0}']", 
                        compIdNode.Value));
                    if (companyNode != null)
                    {
                        // An existing Persons child is reused, so a company holds one Persons
                        // element however many of its persons changed.
                        System.Xml.XmlNode personsNode = companyNode.SelectSingleNode("Persons");
                        if (personsNode == null)
                        {
                            personsNode = xmlDoc.CreateElement("Persons");
                            companyNode.AppendChild(personsNode);
                        }
                        // The person node belongs to the other document, so it must be imported
                        // into xmlDoc before it can be appended there.
                        System.Xml.XmlNode newPersonNode = xmlDoc.ImportNode(personNode, true);
                        personsNode.AppendChild(newPersonNode);
                    }
                    else
                    {
                        // A company not in the changed list still appears, as a stub holding only
                        // its ID and the changed persons, so no changed person under a company is
                        // lost.
                        System.Xml.XmlNode newCompNode = xmlDoc.CreateElement("Company");
                        System.Xml.XmlAttribute newAttr = xmlDoc.CreateAttribute("ID");
                        newAttr.Value = compIdNode.Value;
                        System.Xml.XmlNode newPersonsNode = xmlDoc.CreateElement("Persons");
                        System.Xml.XmlNode newPersonNode = xmlDoc.ImportNode(personNode, true);
                        newCompNode.Attributes.Append(newAttr);
                        newPersonsNode.AppendChild(newPersonNode);
                        newCompNode.AppendChild(newPersonsNode);
                        root.AppendChild(newCompNode);
                    }
                }
            }
            // InnerXml of the document is the whole merged <Companies> markup, which is wrapped as
            // the success response.
            response = _CreateSuccessResponse(xmlDoc.InnerXml);
            return response;
        }

		/// <summary>
		/// Helper method to return the companies updated after the given date and time.
		/// </summary>
		/// <returns>Returns the updated companies</returns>
		private string _GetCompaniesUpdatedAfterDateTime(string dateTimeString)
		{
            
            // Builds a filtered, sorted query over the contact container for companies stamped
            // after the given time, and returns the matches as bare <Companies> XML. Callers wrap
            // it themselves.
            FilterItemCollection filter = new FilterItemCollectionClass();

            // DateTime.Parse throws on an unreadable string, and callers turn that into an error
            // response. One second is added to the parsed value, so 10:15:30 becomes 10:15:31, and
            // only time stamps later than 10:15:31 on that day match.
            DateTime dateTimeStamp = DateTime.Parse(dateTimeString);
            dateTimeStamp = dateTimeStamp + new TimeSpan(0, 0, 1);
            
            // Filter items are applied in the order they are added, and each carries its join
            // type. The date stamp holds the day and the time stamp the time of day, so the items
            // read: company AND (on the stamp's day AND later in the day, OR on a later day)
            // AND company. Changing the order or the join types changes which records match.
            _AddFilterToCollection(filter, FilterItemJoinType.jtAND, "Type",
                    FilterOperation.fopEQUAL, ContactTypeEnum.ctEnumCompany);
            _AddFilterToCollection(filter, FilterItemJoinType.jtAND, "_datestamp_",
                FilterOperation.fopEQUAL, dateTimeStamp);
            _AddFilterToCollection(filter, FilterItemJoinType.jtAND, "_timestamp_",
                FilterOperation.fopGREATERTHAN, dateTimeStamp);
            _AddFilterToCollection(filter, FilterItemJoinType.jtOR, "_datestamp_",
                FilterOperation.fopGREATERTHAN, dateTimeStamp);
            _AddFilterToCollection(filter, FilterItemJoinType.jtAND, "Type",
                    FilterOperation.fopEQUAL, ContactTypeEnum.ctEnumCompany);
            
            

            // Sorting by date stamp, then time stamp, then ID lists the oldest changes first, and
            // breaks ties between records stamped at the same moment by ID.
            StringCollection sort = new StringCollectionClass();
            sort.Add("_datestamp_");
            sort.Add("_timestamp_");
            sort.Add("ID");

			string strCompaniesXml = "<Companies>";

			//Create a PersistentObjectSet
			ContactContainer companySet =
				(ContactContainer)factoryManager.CreateObjectEx(
				typeof (ContactContainerClass).GUID,
				typeof (IPersistentObjectSet).GUID);

			//Setup for filter, Sort and iteration
            ISupportFiltering filterSet = (ISupportFiltering)companySet;
            // The casts expose filtering and sorting on the same container object. Both are
            // assigned before Begin starts the iteration.
            filterSet.Filter = filter;
            ISupportSorting sortSet = (ISupportSorting)companySet;
            sortSet.Sort = sort;


            BeginEndResult found;
            IPersistentObjectIterator iterator = 
                companySet.Begin(out found);

            // Any Begin result other than abeSuccess is treated as an empty set, giving just
            // "<Companies></Companies>". Otherwise the loop runs until Next returns false.
            bool isEnd = found != BeginEndResult.abeSuccess;
            while (!isEnd)
            {
                Company objCompany = (Company)iterator.Object;

                ABToXMLTranslator.TranslateToXML myTranslator = new ABToXMLTranslator.TranslateToXML();
                strCompaniesXml += myTranslator.CompanyToXML(objCompany, _GetStyleSheet("companytohierarchy.xsl"));

                isEnd = !iterator.Next();;
            }
            
			strCompaniesXml += "</Companies>";
			// Unlike the public handlers, this returns unwrapped XML so that
			// _GetCompaniesAndPersonsForCompanyAfterDateTime can parse it.
			return strCompaniesXml;
        }
        #endregion
	}
}
