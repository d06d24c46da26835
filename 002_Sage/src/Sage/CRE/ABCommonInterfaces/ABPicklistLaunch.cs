using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Sage.Messaging;
using Sage.Configuration;
using Sage.Data.CRE;
using Sage.Xml;

namespace Sage.CRE.ABCommonInterfaces
{
	/// <summary>
	/// This class is used in applications when a new contact is being added.
	/// It shows the ABCreateOrLinkContactForm and then sends the message that
	/// adds a new address book contact or opens the pick list of existing ones.
	/// </summary>
	public class ABPicklistLaunch
	{
		private readonly Sage.Messaging.IMessageBoard _board;
		private readonly Sage.Messaging.MessageTypeDescriptor _message;

		private bool _personViewAllowed;
		private bool _companyViewAllowed;

        /// <summary>
        /// To be able to put the contact name into the presentation of the dialog
        /// in some cases.  
        /// </summary>
        private string _contactName = "";

        /// <summary>
        /// Value to use in presentation as the name of the contact
        /// </summary>
        private string _dialogSubject = "contact";

        private static readonly int MAX_SIZE_CONTACT_NAME = 30;

		/// <summary>
		/// Create a message board for the address book messages.
		/// (Use message targets catalog so we know what the message will look like.)
		/// </summary>
		public ABPicklistLaunch()
		{
			Sage.AOF.WorkingSetV1 ws = new Sage.AOF.WorkingSet();
			_board = ws.MessageBoard(Sage.AOF.WorkingSetScope.Global);
			// Every message this instance sends goes through this board, routed by the catalog
			// loaded here.
			_board.RoutingCatalogPersist.LoadFrom(PathRegistrar.ResolveUrl(@"tsPath://Shared/ABMessageTargets.xml"));
			_message = new MessageTypeDescriptor();
		}

		// Security task IDs for quick adding new companies and persons.
		private const short TASK_PJ_SETUP_COMPANY		= 4100;
		private const short TASK_PJ_SETUP_PERSON		= 4200;

		private const short TASK_AB_SETUP_COMPANY		= 3100;
		private const short TASK_AB_SETUP_PERSON		= 3200;

		/// <summary>
		/// Show the dialog to create or link an address book contact for the given contact name.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="allowNoABLink"></param>
		/// <param name="allowCompany"></param>
		/// <param name="allowPerson"></param>
		/// <param name="selectExistingCompany"></param>
		/// <param name="selectExistingPerson"></param>
		/// <param name="contactName"></param>
		/// <param name="style"></param>
		/// <param name="abGuid"></param>
		/// <returns>True if a one-time contact was chosen or a contact was created or selected; false if the
		/// dialog was cancelled or no contact was obtained.</returns>
		public bool CallABCreateOrLinkContactDlg(Control sender, bool allowNoABLink, bool allowCompany, bool allowPerson,
			bool selectExistingCompany, bool selectExistingPerson, string contactName, TextStyle style, out string abGuid)
		{
            // This must be set before the dialog call, because the form's text and
            // CreatePicklist's criteria both read ContactName.
            ContactName = contactName;
			return CallABCreateOrLinkContactDlg(sender, allowNoABLink, allowCompany, allowPerson, selectExistingCompany, selectExistingPerson, style, out abGuid);
		}

		/// <summary>
		/// Check to see if the user is authorized to quick add a new company.
		/// </summary>
		/// <param name="usePJSecurity"></param>
		/// <returns></returns>
		public bool OKToQuickAddCompany(bool usePJSecurity)
		{
			// Any failure, including one from the security service, counts as no permission.
			try
			{
				// Both view flags default to false, so every check returns false unless the caller
				// sets them.
				if (CompanyViewAllowed)
				{
					// PJ security checks the 4100 or 4200 task with the "PJ" code; otherwise the
					// 3100 or 3200 task with "AB".
					if (Sage.Business.Security.SecurityServices.AccessAllowed(
						usePJSecurity ? TASK_PJ_SETUP_COMPANY : TASK_AB_SETUP_COMPANY,
						usePJSecurity ? "PJ" : "AB"))
					{
						return true;
					}
				}

				return false;
			}
			catch // we don't care what the error is
			{
				return false;
			}
		}

		/// <summary>
		/// Check to see if the user is authorized to quick add a new person.
		/// </summary>
		/// <param name="usePJSecurity"></param>
		/// <returns></returns>
		public bool OKToQuickAddPerson(bool usePJSecurity)
		{
			try
			{
				if (PersonViewAllowed)
				{
					if (Sage.Business.Security.SecurityServices.AccessAllowed(
						usePJSecurity ? TASK_PJ_SETUP_PERSON : TASK_AB_SETUP_PERSON,
						usePJSecurity ? "PJ" : "AB"))
					{
						return true;
					}
				}

				return false;
			}
			catch // we don't care what the error is
			{
				return false;
			}
		}

		/// <summary>
		/// Whether the person view may be used.
		/// </summary>
		public bool PersonViewAllowed
		{
			get { return _personViewAllowed; }
			set { _personViewAllowed = value; }
		}

		/// <summary>
		/// Whether the company view may be used.
		/// </summary>
		public bool CompanyViewAllowed
		{
			get { return _companyViewAllowed; }
			set { _companyViewAllowed = value; }
		}

        /// <summary>
        /// Value to replace the default label 'contact' with something
        /// more contextual in the dialog.
        /// </summary>
        public string DialogSubject
        {
            get
            {
                return _dialogSubject;
            }
            set
            {
                _dialogSubject = value;
            }
        }

        protected string ContactName
        {
            get { return _contactName; }
            set
            {
                // The name is trimmed before it is cut to MAX_SIZE_CONTACT_NAME. For example, "
                // Acme Ltd  " is stored as "Acme Ltd", and a 40-character name keeps its first 30
                // characters. A null value throws here.
                _contactName = value.Trim();
                if (_contactName.Length > MAX_SIZE_CONTACT_NAME)
                {
                    _contactName = _contactName.Remove(MAX_SIZE_CONTACT_NAME);
                }
            }
        }
		#region Private methods

		/// <summary>
		/// Show the dialog and, for a new or existing contact, send the matching message.
		/// </summary>
		/// <param name="sender">
		/// The control that is the parent of the dialog which will allow for correct
		/// dialog modality.
		/// </param>
		/// <param name="allowNoABLink">Show the one-time contact radio button.</param>
		/// <param name="allowCompany">Show the create new company contact radio button.</param>
		/// <param name="allowPerson">Show the create new person contact radio button.</param>
		/// <param name="selectExistingCompany">Show the select an existing company contact radio button.</param>
		/// <param name="selectExistingPerson">Show the select an existing person contact radio button.</param>
		/// <param name="style">The "lead in sentence" in the dialog to make the intent appropriate to the context.</param>
		/// <param name="abGuid">Out: the ID of the created or selected contact, or empty.</param>
		/// <returns>True if the one-time contact was chosen, or if another choice returned a contact ID;
		/// false if the dialog was cancelled.</returns>
		protected bool CallABCreateOrLinkContactDlg(Control sender, bool allowNoABLink, bool allowCompany, bool allowPerson,
			bool selectExistingCompany, bool selectExistingPerson, TextStyle style, out string abGuid)
		{
			ABCreateOrLinkContactForm createDialog = new ABCreateOrLinkContactForm(allowNoABLink, allowCompany, allowPerson,
				selectExistingCompany, selectExistingPerson, style, ContactName);
            createDialog.DialogSubject = _dialogSubject;
            createDialog.ShowDialog();
			// Closing the modal dialog from its title bar also yields Cancel.
			DialogResult result = createDialog.DialogResult;
			ContactButton contactActionSelected = createDialog.ContactButtonChecked;
			createDialog.Dispose();
			
			if (result == DialogResult.Cancel)
			{
				abGuid = String.Empty;
				// return false since no new contact wanted
				return false;
			}
			{
				// Only OK with a create or select choice sends a message. Every other case returns
				// an empty ID.
				if ((result == DialogResult.OK) && (contactActionSelected != ContactButton.ONETIME_CONTACT_NO_AB_LINK))
				{
					abGuid = CreatePicklist(sender, contactActionSelected, style);
				}
				else
				{
					abGuid = String.Empty;
				}

				// A one-time choice succeeds with an empty abGuid. Any other choice succeeds only
				// if the response carried an ID, so callers tell the two cases apart by abGuid.
				return (contactActionSelected == ContactButton.ONETIME_CONTACT_NO_AB_LINK) || (String.IsNullOrEmpty(abGuid) == false);
			}
		}

		/// <summary>
		/// Send the message that adds a new company or person, or that opens the pick list
		/// of existing companies or persons, and return the ID of the resulting contact.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="contactActionSelected"></param>
		/// <param name="style"></param>
		/// <returns></returns>
		protected string CreatePicklist(Control sender, ContactButton contactActionSelected, TextStyle style)
		{
			string messageType;
			StringBuilder xmlCriteria = new StringBuilder(85);

			//determine the type of call
			if (contactActionSelected == ContactButton.CREATE_NEW_COMPANY)
			{
				// Creating a contact requires a name. This exception is not caught in this class,
				// so it reaches the caller of CallABCreateOrLinkContactDlg after the dialog has
				// closed.
				if (ContactName != String.Empty)
				{
                    xmlCriteria.Append(@"<Company Name='");
					// The name sits inside a single-quoted attribute, so it is escaped first.
					xmlCriteria.Append(XmlStringEscape.Escape(ContactName));
					xmlCriteria.Append(@"' Region='None' CompanyType='Other' />");
				}
				else
				{
					throw new ApplicationException(String.Format(
                        "Company is blank. Please enter a {0} before creating a new Company.", _dialogSubject));
				}

				messageType = "AddPJCompany";
			}
			else if (contactActionSelected == ContactButton.CREATE_NEW_PERSON)
			{
				if (ContactName != String.Empty)
				{
					xmlCriteria.Append(@"<Person Name='");
					xmlCriteria.Append(XmlStringEscape.Escape(ContactName));
                    xmlCriteria.Append(@"'> <Address Type='Business'/> </Person>");
				}
				else
				{
					throw new ApplicationException(String.Format(
                        "Person is blank. Please enter a {0} before creating a new Person.", _dialogSubject));
				}

				messageType = "AddPJPerson";
			}
			else if (contactActionSelected == ContactButton.SELECT_EXISTING_COMPANY)
			{
				if (ContactName != String.Empty)
				{
					// Outside MULTIPLE_CONTACTS, or with no name, the list message carries no
					// criteria element.
					if (style == TextStyle.MULTIPLE_CONTACTS)
					{
						xmlCriteria.Append(@"<Criteria><PickList MultiplePick='False'/><Filter Name='CompaniesWithName' Data='");
						xmlCriteria.Append(XmlStringEscape.Escape(ContactName));
						xmlCriteria.Append(@"'/><Views><FilteredView Type='eFilteredCompaniesView' ViewName='Company View' SortName='Name' InitialView='True' /></Views></Criteria>");
					}
				}

				messageType = "ListCompanies";
			}
			else if (contactActionSelected == ContactButton.SELECT_EXISTING_PERSON)
			{
				if (ContactName != String.Empty)
				{
					if (style == TextStyle.MULTIPLE_CONTACTS)
					{
						xmlCriteria.Append(@"<Criteria><PickList MultiplePick='False'/><Filter Name='PersonsWithName' Data='");
						xmlCriteria.Append(XmlStringEscape.Escape(ContactName));
						xmlCriteria.Append(@"'/><Views><FilteredView Type='eFilteredPersonsView' ViewName='Person View' SortName='Name' InitialView='True' /></Views></Criteria>");
					}
				}

				messageType = "ListPersons";
			}
			else
			{
				throw new ArgumentException("CreatePicklist received an unsupported contact action", "contactActionSelected");
			}

			// library license of the address book target
			StringBuilder librarylicense = new StringBuilder(@"<LibraryLicense Name='AddressBookTarget' ID='LIBRARY_LICENSE_ID'/>");

			// build whole XML message to be sent in SendMessage method call.
			CRESession session = CRESessionFactory.GetCRESession();
			// Placeholders appear in document order 0, 5, 3, 4, 1, 2, so the license element comes
			// first and the criteria come last.
			_message.Xml = String.Format(
				@"<MessageTypeDescriptor MessageId='{0}'>{5}<Security UID='{3}' Password='{4}'/><DataConnection URL='{1}'/>{2}</MessageTypeDescriptor>",
				messageType,
				XmlStringEscape.Escape(session.CompanyDataFolder),
				xmlCriteria.ToString(),
				Sage.Business.Security.SecurityServices.CurrentUserIdentifier(),
				Sage.Business.Security.SecurityServices.CurrentUserAuthenticationToken(),
				librarylicense.ToString());

			// Reading sender.Handle creates the window handle if needed. A null sender throws
			// here.
			string message = _board.SendMessage(_message.Xml, sender.Handle);
			return ProcessPicklistResult(message);
		}

		/// <summary>
		/// Determine is there person or company in the message.
		/// </summary>
		/// <param name="message">string of message returned.</param>
		/// <returns></returns>
		protected string ProcessPicklistResult(string message)
		{
			MessageResponseCollection responses = new MessageResponseCollection(message);
			// Error responses become exceptions before any parsing, so an empty result below means
			// no matching node or ID rather than an error.
			responses.ThrowExceptionIfErrorExists();

			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities.
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(message);

			System.Xml.XmlElement xmlElement = xmlDocument.DocumentElement;
			System.Xml.XmlAttribute xmlAttribute;

			// The first match wins: a direct Person, then Company, then the Contacts/Person and
			// Contacts/Company forms. The // prefix finds MessageResponse at any depth.
			System.Xml.XmlNode matchNode = xmlElement.SelectSingleNode(@"//MessageResponse/Person");
			if (matchNode == null)
				matchNode = xmlElement.SelectSingleNode(@"//MessageResponse/Company");

			// if user created a new contact directly it is available here.
			if (matchNode == null)
				matchNode = xmlElement.SelectSingleNode(@"//MessageResponse/Contacts/Person");

			if (matchNode == null)
				matchNode = xmlElement.SelectSingleNode(@"//MessageResponse/Contacts/Company");

			string contactGuid = string.Empty;

			// A missing node or ID attribute leaves the empty string, which the caller treats as
			// no contact obtained.
			if (matchNode != null)
			{
				xmlAttribute = matchNode.Attributes["ID"];
				if (xmlAttribute != null)
					contactGuid = xmlAttribute.Value;
			}
			return contactGuid;
		}
		#endregion
	}
}
