using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Sage.CRE.ABCommonInterfaces
{
	/// <summary>
	/// This dialog asks the end user how the entered subject relates to an
	/// address book contact: as a one-time entry without a link, as a new
	/// company or person contact, or as an existing company or person contact.
	/// </summary>
	public partial class ABCreateOrLinkContactForm : Form
	{
		/// <summary>
		/// Parameters for the dialog to let the end user create a new contact or link existing one.
		/// </summary>
		private bool _allowNoABLink;
		private bool _allowCompany;
		private bool _allowPerson;
		private bool _allowSelectExistingCompany;
		private bool _allowSelectExistingPerson;

		/// <summary>
		/// Placeholder in the designer texts, replaced in Load with _dialogSubject.
		/// </summary>
		private const String _dialogSubjectReplace = "DIALOG_SUBJECT";
        private string _dialogSubject = "contact";

        /// <summary>
        /// To be able to put the contact name into the presentation of the dialog
        /// in some cases.  
        /// </summary>
        private string _contactName = "";

		/// <summary>
		/// Defines the format of the text displayed within the dialog
		/// </summary>
		private TextStyle _textStyle;

		/// <summary>
		/// The radio button last requested through ContactButtonChecked.
		/// </summary>
		private ContactButton _contactButton;
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ABCreateOrLinkContactForm() : this(true, true, true, false, false, TextStyle.CREATE_A_CONTACT, "")
		{
		}

		/// <summary>
		/// Constructor to allow options to be displayed available options to the end user.
		/// </summary>
		/// <param name="allowNoABLink"></param>
		/// <param name="allowCompany"></param>
		/// <param name="allowPerson"></param>
		/// <param name="allowSelectExistingCompany"></param>
		/// <param name="allowSelectExistingPerson"></param>
		/// <param name="style"></param>
		/// <param name="contactName"></param>
		public ABCreateOrLinkContactForm(bool allowNoABLink, bool allowCompany, bool allowPerson,
			bool allowSelectExistingCompany, bool allowSelectExistingPerson, TextStyle style, String contactName)
		{
			// Controls must exist before anything else. The flags and style are only stored here
			// and take effect in Load.
			InitializeComponent();
            _contactName = contactName;
			_allowNoABLink = allowNoABLink;
			_allowCompany = allowCompany;
			_allowPerson = allowPerson;
			_allowSelectExistingCompany = allowSelectExistingCompany;
			_allowSelectExistingPerson = allowSelectExistingPerson;
			_textStyle = style;
			StartPosition = FormStartPosition.CenterParent;
		}

		[Description("Radio button that is checked")]
		public ContactButton ContactButtonChecked
		{
			get
			{
				if (noABLinkRadioButton.Checked) 
				{
					return ContactButton.ONETIME_CONTACT_NO_AB_LINK;
				}
				else if (companyRadioButton.Checked)
				{
					return ContactButton.CREATE_NEW_COMPANY;
				}
				else if (personRadioButton.Checked)
				{
					return ContactButton.CREATE_NEW_PERSON;
				}
				else if (selectCompanyRadioButton.Checked)
				{
					return ContactButton.SELECT_EXISTING_COMPANY;
				}
				else 
				{
					// This is also returned when no button is checked, as happens when Load finds
					// no allowed option to make the default.
					return ContactButton.SELECT_EXISTING_PERSON;
				}
			}
			set
			{
				_contactButton = value;
				switch ( _contactButton)
				{
					case ContactButton.ONETIME_CONTACT_NO_AB_LINK:
						// An option that is not allowed is only ever set unchecked, so this setter
						// never selects a hidden button.
						noABLinkRadioButton.Checked = _allowNoABLink;
						break;

					case ContactButton.CREATE_NEW_COMPANY:
						companyRadioButton.Checked = _allowCompany;
						break;

					case ContactButton.CREATE_NEW_PERSON:
						personRadioButton.Checked = _allowPerson;
						break;

					case ContactButton.SELECT_EXISTING_COMPANY:
						selectCompanyRadioButton.Checked = _allowSelectExistingCompany;
						break;

					case ContactButton.SELECT_EXISTING_PERSON:
						selectPersonRadioButton.Checked = _allowSelectExistingPerson;
						break;

					default:
						break;
				}
			}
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



		private void ABCreateOrLinkContactForm_Load(object sender, EventArgs e)
		{
			// Escape closes the dialog through cancelButton, whose DialogResult is Cancel.
			CancelButton = cancelButton;

			// Before any calculations that could lead to resizing of form
			// and the ultimate locations of controls, do the replacements
			// of dialog subject value (which defaults to "contact")
			Text = Text.Replace(_dialogSubjectReplace, _dialogSubject);
			// Force title case in the current culture
            CultureInfo ci = new CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.LCID);
            // ToTitleCase capitalises each word but leaves all-capital words alone. For example,
            // "contact Relationship to an Address Book Contact" becomes "Contact Relationship To
            // An Address Book Contact".
            Text = ci.TextInfo.ToTitleCase(Text.Replace(_dialogSubjectReplace, _dialogSubject));
			// Replace the rest of the occurrences
			labelUseCase.Text = labelUseCase.Text.Replace(_dialogSubjectReplace, _dialogSubject);
			labelIntroParagraph1.Text = labelIntroParagraph1.Text.Replace(_dialogSubjectReplace, _dialogSubject);
			labelOneTimeParagraph2.Text = labelOneTimeParagraph2.Text.Replace(_dialogSubjectReplace, _dialogSubject);
			labelForThisSubject.Text = labelForThisSubject.Text.Replace(_dialogSubjectReplace, _dialogSubject);
			noABLinkRadioButton.Text = noABLinkRadioButton.Text.Replace(_dialogSubjectReplace, _dialogSubject);
			if ((_allowCompany == false) && (_allowPerson == false))
			{
				// With neither create option, the intro reads "relationship to an existing Address
				// Book (AB) contact".
				labelIntroParagraph1.Text = labelIntroParagraph1.Text.Replace(" or new", "");
			}

			int linesToRemove = 0;
			// With no name to store, these two styles do not offer a one-time entry. The option
			// and its paragraph are dropped, and the layout is pulled up two text lines. Clearing
			// _allowNoABLink also hides the button, skips it in ResizeForm and stops it being the
			// default below, so this must come before those steps.
			if (_allowNoABLink && string.IsNullOrEmpty(_contactName) &&
				((_textStyle == TextStyle.CREATE_A_CONTACT) || (_textStyle == TextStyle.SELECT_A_CONTACT)))
			{
				_allowNoABLink = false;
				labelOneTimeParagraph2.Text = "";
				labelOneTimeParagraph2.Size = new Size(1, 1);
				linesToRemove = 2;
			}
			else
			{
				if (_textStyle == TextStyle.CREATE_A_CONTACT)
				{
					// labelUseCase and labelOneTimeParagraph2 are already set for this style
				}
				else if (_textStyle == TextStyle.MULTIPLE_CONTACTS)
				{
					// These styles build labelUseCase from scratch, so the designer text and its
					// replacement above are discarded.
					labelUseCase.Text = "You have entered a " + _dialogSubject + " that matches more than one contact.";
				}
				else if (_textStyle == TextStyle.SELECT_A_CONTACT)
				{
					labelUseCase.Text = "You have entered a " + _dialogSubject + " that matches an existing contact.";
				}
				else if (_textStyle == TextStyle.SELECT_A_DIFF_CONTACT_OR_UNLINK)
				{
					labelUseCase.Text = "This " + _dialogSubject + " is already linked to a contact.";
					// The ampersand makes U the access key instead of the designer's T.
					noABLinkRadioButton.Text = "&Unlink from AB and create a one-time " + _dialogSubject;
				}
			}
			noABLinkRadioButton.Visible = _allowNoABLink;
			companyRadioButton.Visible = _allowCompany;
			personRadioButton.Visible = _allowPerson;
			selectCompanyRadioButton.Visible = _allowSelectExistingCompany;
			selectPersonRadioButton.Visible = _allowSelectExistingPerson;

			// This runs once the allow flags and visibility are final, because it places only
			// allowed buttons. It runs before a default button is checked and focused.
			ResizeForm(linesToRemove);

			//select style
			if(_allowNoABLink
				&& (_textStyle != TextStyle.MULTIPLE_CONTACTS)
				&& (_textStyle != TextStyle.SELECT_A_CONTACT)
				)
			{
				noABLinkRadioButton.Checked = true;
				noABLinkRadioButton.Focus();
			}
			else
			{
				// Fallback order when the one-time option is not the default: existing company,
				// existing person, new company, new person. If none is allowed, nothing is
				// checked.
				if(_allowSelectExistingCompany)
				{
					selectCompanyRadioButton.Checked = true;
					selectCompanyRadioButton.Focus();
				}
				else if(_allowSelectExistingPerson)
				{
					selectPersonRadioButton.Checked = true;
					selectPersonRadioButton.Focus();
				}
				else if(_allowCompany)
				{
					companyRadioButton.Checked = true;
					companyRadioButton.Focus();
				}
				else if(_allowPerson)
				{
					personRadioButton.Checked = true;
					personRadioButton.Focus();
				}
			}
		}

		private void ResizeForm(int linesToSubtract)
		{
			Point loc = labelForThisSubject.Location;
			if ((linesToSubtract > 0) && ((loc.Y - (linesToSubtract * 13)) > 0))
			{
				// Precedence makes this n*13 - 1, so removing two lines lifts the label 25 px,
				// from 137 to 112. Each removed line is 13 px, the text height given by
				// AutoScaleDimensions.
				loc.Y -= (linesToSubtract) * 13 - 1;
				labelForThisSubject.Location = loc;
			}

			// Buttons restack from here, 23 px apart, in a fixed order: one-time, new company, new
			// person, existing company, existing person. Only allowed buttons move. The first slot
			// is 163 with no lines removed and 137 with two removed.
			int y = noABLinkRadioButton.Location.Y - (linesToSubtract * 13) - 1;
			int x = noABLinkRadioButton.Location.X;

			Point Spacing = new Point(x,y);
			if( _allowNoABLink )
			{
				noABLinkRadioButton.Location = Spacing;
				Spacing.Y += 23;
			}

			if( _allowCompany )
			{
				companyRadioButton.Location = Spacing;
				Spacing.Y += 23;
			}
			
			if ( _allowPerson )
			{
				personRadioButton.Location = Spacing;
				Spacing.Y += 23;
			}

			if ( _allowSelectExistingCompany )
			{
				selectCompanyRadioButton.Location = Spacing;
				Spacing.Y += 23;
			}

			if ( _allowSelectExistingPerson )
			{
				selectPersonRadioButton.Location = Spacing;
				Spacing.Y += 23;
			}

			// For example, with no lines removed and all five options allowed, the last slot ends
			// at 163 + 5 × 23 = 278, so Height becomes 388. Using this size as MinimumSize stops
			// the form being shrunk below this height or the current width.
			this.Height = Spacing.Y + 110;
			Size size = new Size();
			size.Width = this.Width;
			size.Height = this.Height;

			this.MinimumSize = size;
		}

		private void OKbutton_Click(object sender, EventArgs e)
		{

		}

		private void cancelButton_Click(object sender, EventArgs e)
		{

		}
	}
}
