using Sage.Messaging;
using Interop.tsAuthInterfaces;
using Interop.tsFactoryManager;
using Interop.tsDataConnection;
using Interop.tsObjectFactory;
using Interop.ABBusinessLayer;
using Sage.Security;
using Interop.tsMiddleLayer;
using Interop.tsMiddleLayerBusiness;
using Interop.tsComUtils;
using System;
using System.Xml;
using System.IO;
using System.Reflection;


namespace abMessageTargetBase
{
	/// <summary>
	/// The Base Class for both Central and Edge Server Targets
	/// I am allergic to code duplication.
	/// </summary>
	public class ABTarget : IRequireSecurity, IRequireFactoryManager, IRequireDataConnection
	{
		protected ISecurity securityManager;
		protected Factory factoryManager;
		protected IDataConnection dataConnection;

		protected const string		PE_APPL_GUID	= "{2433B266-37CD-4a36-8DF5-49A6A48F160E}";
		protected const string		PROG_ID_AB_GLOBALINITIALIZER = "Solvinor.AddressBook.ABInitializer";
		
		protected const string		SOLVINOR_DEV_ID = "807568A0-5E88-4bfe-B856-C0240513767A";

		protected const string		AB_APPLICATION_ID = "{5E986E7E-85A2-4f97-A009-C9A517516C2B}";
		protected const string		AB_APPLICATION_ABBREVIATION = "AB";
		
		protected const string		AB_COMPANY_CATEGORY	= "{459DB7DD-ADE4-46b2-9FA9-692F46756583}";	
		protected const string		AB_PERSON_CATEGORY	= "{1E87366E-3901-4d1a-A551-CF0DB2B8A599}";	

		// Common Message Input Xml ATTRIBUTES

		protected const string abID				= "ID";
		protected const string abTYPE				= "Type";
		protected const string abCONTACT_NAME = "ContactName";
		protected const string abNAME = "Name";
		protected const string abSORT_AS = "SortAs";
		protected const string abLOCATION= "Location";
		protected const string abREGION = "Region";
		protected const string abCOMPANY_TYPE = "CompanyType";
		protected const string abTRADES			= "Trades";
		protected const string abIS_ESTIMATING_VENDOR	= "IsEstimatingVendor";
		protected const string abIS_INACTIVE = "IsInactive";
		
		protected const string abESTIMATING_SUB_NUMBER = "EstimatingSubNumber";
		
		protected const string abCOMPANY_ID			= "CompanyID";
		protected const string abCOMPANY_SORT_AS	= "CompanySortAs";
		protected const string abTRADE				= "Trade";
		
		protected const string abDATE_TIME_STAMP	= "DateTimeStamp";
		protected const string abDATE_STAMP			= "DateStamp";		
		protected const string abTIME_STAMP			= "TimeStamp";		

		// Common Defines for Usage
		protected const string STYLE_SHEET_COMPANYTOHIERARCHY = "companytohierarchy.xsl";
		protected const string STYLE_SHEET_COMPANYFROMHIERARCHY = "companyfromhierarchy.xsl";
		protected const string STYLE_SHEET_PERSONTOHIERARCHY = "persontohierarchy.xsl";
		protected const string STYLE_SHEET_PERSONFROMHIERARCHY = "personfromhierarchy.xsl";
	
		protected const int ERROR_NO_DATA_FOLDER_SPECIFIED	= 50;
		protected const int ERROR_INVALID_FILTEREDVIEW_TYPE	= 51;
		protected const int ERROR_INVALID_STOCKVIEW_TYPE	= 52;			
		protected const int ERROR_INVALID_OR_MISSING_FILTER_DATA = 53;
		protected const int ERROR_INVALID_VIEW_SPECIFICATION = 54;
		protected const int ERROR_INVALID_COMMAND = 55;

		protected const int ERROR_XML_INVALID_OR_MISSING_ID = 56;
		protected const int ERROR_XML_MISSING_DATA_NODE = 57;

		// self done warnings
		protected const int WARNING_USER_CANCELED = 1001;

		#region IRequireFactoryManager Members

		// And the rest of the central client stuff
    
		/// <summary>
		/// set the factory manager of this class
		/// </summary>
		public void SetFactoryManager(Factory pFactoryManager)
		{
			// Connect casts this field and the security manager, so both setters must be called
			// before any message arrives.
			factoryManager = pFactoryManager;
		}

		#endregion

		#region IRequireSecurity Members

		/// <summary>
		/// set the security of this class
		/// </summary>
		public void SetSecurityManager(ISecurity security)
		{
			securityManager = security;
		}

		/// <summary>
		/// Get the Factory Manager
		/// </summary>
		protected Factory FactoryManager
		{
			get
			{
				return factoryManager;
			}
		}

		#endregion

		#region IRequireDataConnection Members

		IDataConnection IRequireDataConnection.DataConnection
		{
			get
			{
				return dataConnection;
			}
			set
			{
				dataConnection = value;
			}
		}

		#endregion
						
		/// <summary>
		/// connect this loader to the factory  
		/// </summary>
		protected string Connect()
		{		
			string retVal = "";
			
			try
			{
				((IObjectFactory)factoryManager).DeveloperID = SOLVINOR_DEV_ID;

				IClientID clientID = (IClientID)securityManager;
				clientID.ClientID = StringEncoder.EncodeKey(SOLVINOR_DEV_ID);

				IFactoryManager factoryMgr = (IFactoryManager)factoryManager;

				IABInitializer abInitializer = (IABInitializer) ((IObjectFactory)factoryManager).CreateObjectEx(typeof(ABInitializerClass).GUID,
					typeof(IABInitializer).GUID);

				abInitializer.Client = PE_APPL_GUID; // load this PE

				// The initializer is added again on every Connect call, so each message registers
				// it once more.
				factoryMgr.AddInitializer(PROG_ID_AB_GLOBALINITIALIZER,	(IObjectInitializer)abInitializer);
			}
			catch(Exception e)
			{
				retVal = this._CreateErrorResponse(this._FormatErrorString(e));
		}

		return retVal;
	}
	
			/// <summary>
		/// apply a filter to a collection for a specific type, join type, property name, operation, and value
		/// </summary>
		/// <param name="collection"></param>
		/// <param name="joinOp"></param>
		/// <param name="PropertyName"></param>
		/// <param name="op"></param>
		/// <param name="Value"></param>
		protected void _AddFilterToCollection(FilterItemCollection collection, FilterItemJoinType joinOp, string PropertyName, FilterOperation op, object Value)
		{
			FilterItem f = new FilterItemClass();
 
			// With joinNone, JoinType keeps the value the new FilterItemClass starts with.
			if(joinOp != FilterItemJoinType.joinNone)
			{ // only set this on based on the Join Enum included,  leave the JoinType at joinNone if it is set up by the user
				f.JoinType = joinOp;
			}

			f.PropertyName = PropertyName;
			f.Operation = op; // default '='
			// Value may be null, and a null value makes the filter a null comparison.
			f.Value = Value; // for any purpose, could be null, allows filter to know that it is a null compare
			collection.Add(f);
		}

		/// <summary>
		/// Used in conjunction with the "Finding" of interface data
		/// </summary>
		protected int _GetEnumValueForString(string name, Type enumeratedType)
		{
			int val = -1;

			try
			{
				// Only literal fields are looked at, which skips value__ on an enum. A name that
				// matches no member returns -1.
				FieldInfo[] listOfEnumValues = enumeratedType.GetFields();
				if(listOfEnumValues == null)
				{
					return val;
				}

				foreach(FieldInfo info in listOfEnumValues)
				{
					if(info.IsLiteral)
					{
						if(info.Name == name)
						{
							// GetValue on a const field ignores its argument. The cast to int
							// throws for enums backed by long, and that gives -1.
							val = Convert.ToInt32(info.GetValue(info));
							break;
						}
					}
				}
			}
			catch
			{
			}

			return val;
		}

		protected string _CreateFilterAllContacts(FilterItemCollection collection, ContactTypeEnum contactType)
		{
			// no join type,  the first one does not have and require a compound expression.
			this._AddFilterToCollection(collection, FilterItemJoinType.joinNone, abTYPE, FilterOperation.foEqual, contactType);
			return "";
		}
		
		protected string _CreateFilterContactsWithName(FilterItemCollection filterCollection, ContactTypeEnum contactType, string name)
		{
			// A null name throws here. Only an empty string returns the missing-filter error.
			if(name.Length == 0)
			{
				return _CreateErrorResponse(_FormatErrorString(ERROR_INVALID_OR_MISSING_FILTER_DATA, "Invalid or missing filter data."));
			}
			else
			{
				this._AddFilterToCollection(filterCollection, FilterItemJoinType.joinNone, abTYPE, FilterOperation.foEqual, contactType);
				this._AddFilterToCollection(filterCollection, FilterItemJoinType.joinAnd, abNAME, FilterOperation.foEqual, name);
				// The items read (Type AND Name) OR SortAs, so the last item, AND Type, keeps a
				// SortAs match to the asked type as well.
				this._AddFilterToCollection(filterCollection, FilterItemJoinType.joinOr, abSORT_AS, FilterOperation.foEqual, name);
				this._AddFilterToCollection(filterCollection, FilterItemJoinType.joinAnd, abTYPE, FilterOperation.foEqual, contactType);
			}

			return "";
		}

		protected string _CreateFilterActiveCompaniesAndPersons(FilterItemCollection collection)
		{
			// no join type,  the first one does not have and require a compound expression.
			this._AddFilterToCollection(collection, FilterItemJoinType.joinNone, abTYPE, FilterOperation.foEqual, ContactTypeEnum.ctCompany);
			this._AddFilterToCollection(collection, FilterItemJoinType.joinOr, abTYPE, FilterOperation.foEqual, ContactTypeEnum.ctPerson);
			// The same order holds here: Company, OR Person, AND not inactive.
			this._AddFilterToCollection(collection, FilterItemJoinType.joinAnd, abIS_INACTIVE, FilterOperation.foEqual, false);
			return "";
		}

		protected IPersistentObjectIterator _GetIterator(ContactTypeEnum ct)
		{			
			FilterItemCollection filterColl = new FilterItemCollection();
			FilterItem filterItem = new FilterItem();
			filterItem.PropertyName = abTYPE;
			filterItem.Operation = FilterOperation.foEqual;
			filterItem.Value = ct;

			ContactContainer contactContainer = (ContactContainer) ((IObjectFactory)factoryManager).CreateObjectEx(typeof(ContactContainerClass).GUID,typeof(IPersistentObjectSet).GUID);
			filterColl.Add(filterItem);
			ISupportFiltering container = contactContainer as ISupportFiltering;
			container.Filter = filterColl;

			BeginEndResult eResult;
			// The result of Begin is thrown away, so callers cannot tell an empty iterator from
			// one that failed.
			return contactContainer.Begin(out eResult);
		}

		/// <summary>
		/// create generic error message for message sender response
		/// </summary>
		protected string _CreateErrorResponse(string sXmlErrors)
		{

			// create response
			System.IO.StringWriter sw = new System.IO.StringWriter();
			// Error replies wrap the MessageResponse in a MessageResponses root, and success
			// replies do not.
			System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(sw);

			xw.WriteStartElement("MessageResponses");
			xw.WriteStartElement("MessageResponse");

			xw.WriteStartAttribute("TargetId", "");
			xw.WriteString(this.GetType().Name);
			xw.WriteEndAttribute();

			xw.WriteStartAttribute("Status", "");
			xw.WriteString("failed");
			xw.WriteEndAttribute();

			// sXmlErrors is written raw with no check, so it must already be well-formed XML.
			xw.WriteRaw(sXmlErrors);

			xw.WriteEndElement();
			xw.WriteEndElement();
			
			string sResponse = sw.ToString();
			return sResponse;
		}

		protected string _CreateSuccessResponse(string sRawXML)
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(sw);

			xw.WriteStartElement("MessageResponse");
			xw.WriteStartAttribute("TargetId", "");
			xw.WriteString(this.GetType().Name);
			xw.WriteEndAttribute();

			xw.WriteStartAttribute("Status", "");
			xw.WriteString("succeeded");
			xw.WriteEndAttribute();

			XmlDocument response = new XmlDocument();
			// sRawXML must be well-formed XML with one root, or LoadXml throws. Any XML
			// declaration is dropped, and only the root element is copied into the reply.
			response.LoadXml(sRawXML);
			xw.WriteRaw(response.DocumentElement.OuterXml);

			xw.WriteEndElement();
			
			string sResponse = sw.ToString();
			return sResponse;
		}

		/// <summary>
		/// create a structural Error Xml for use in above methed
		/// </summary>
		protected string _FormatErrorString(int nErrorCode, string sMessage)
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(sw);

			xw.WriteStartElement("Error");
			xw.WriteAttributeString("Code", nErrorCode.ToString());			
			xw.WriteAttributeString("Message", sMessage);												
			xw.WriteEndElement();
			
			string sError = sw.ToString();

			return sError;
		}

		/// <summary>
		/// create a structural Error Xml for use in above method where the source error does not conform to the EXP error schema
		/// </summary>
		protected string _FormatErrorString(string sMessage)
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(sw);

			xw.WriteStartElement("UnknownError");			
			xw.WriteAttributeString("Message", sMessage);												
			xw.WriteEndElement();
			
			string sError = sw.ToString();

			return sError;
		}

		protected string _FormatErrorString(Exception e)
		{
			int nError = 0;
			PropertyInfo[] properties = e.GetType().GetProperties(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
		
			foreach(PropertyInfo info in properties)
			{
				// HResult is found by name through reflection, and nError stays 0 when no such
				// property exists.
				if(info.Name == "HResult")
				{
					nError = (int)info.GetValue(e);
				}
			}

			return this._FormatErrorString(nError, e.Message);
		}
	}
}
