/*
 * Drives the create-or-link contact dialog and ABPicklistLaunch on a real WinForms message loop.
 * Most tests show the dialog directly and read its private controls by reflection. Choose instead
 * runs the launcher's modal call and answers the dialog from a timer. Tests that set
 * AB_GRANTED_TASKS rely on Dispose to clear it after each test, so SecurityServices.AccessAllowed
 * grants every task again.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Sage.CRE.ABCommonInterfaces;
using Xunit;

namespace Tests
{
	/// <summary>The create-or-link dialog and ABPicklistLaunch, under Xvfb.</summary>
	public class CommonInterfacesTests : IDisposable
	{
		public void Dispose()
		{
			Environment.SetEnvironmentVariable("AB_GRANTED_TASKS", null);
		}

		/// <summary>
		/// Exposes ContactName and ProcessPicklistResult, which the tests reach only through this
		/// subclass.
		/// </summary>
		private class Launch : ABPicklistLaunch
		{
			public string Name { get { return ContactName; } set { ContactName = value; } }

			public string Process(string reply) { return ProcessPicklistResult(reply); }
		}

		/// <summary>
		/// Reads a non-public instance field by name. GetField returns null for a name that isn't
		/// there, so a renamed control fails here with a NullReferenceException rather than with an
		/// assertion.
		/// </summary>
		private static T Field<T>(Form form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		/// <summary>
		/// Passes allowCreate as both the second and third flags. DialogSubject is set before Show
		/// because the asserted texts say "vendor".
		/// </summary>
		private static ABCreateOrLinkContactForm Shown(TextStyle style, string name, bool allowCreate = true)
		{
			ABCreateOrLinkContactForm form = new ABCreateOrLinkContactForm(true, allowCreate, allowCreate, true, true, style, name);
			form.DialogSubject = "vendor";
			form.Show();
			return form;
		}

		/// <summary>
		/// Each row pairs a text style with its use-case sentence and the option checked by
		/// default. Only SELECT_A_DIFF_CONTACT_OR_UNLINK turns the one-time option into an unlink
		/// option.
		/// </summary>
		[Theory]
		[InlineData(TextStyle.CREATE_A_CONTACT, "You have entered a vendor that does not match an existing contact.", ContactButton.ONETIME_CONTACT_NO_AB_LINK)]
		[InlineData(TextStyle.MULTIPLE_CONTACTS, "You have entered a vendor that matches more than one contact.", ContactButton.SELECT_EXISTING_COMPANY)]
		[InlineData(TextStyle.SELECT_A_CONTACT, "You have entered a vendor that matches an existing contact.", ContactButton.SELECT_EXISTING_COMPANY)]
		[InlineData(TextStyle.SELECT_A_DIFF_CONTACT_OR_UNLINK, "This vendor is already linked to a contact.", ContactButton.ONETIME_CONTACT_NO_AB_LINK)]
		public void EachTextStyleShowsItsTextsAndDefault(TextStyle style, string useCase, ContactButton checkedByDefault)
		{
			using (ABCreateOrLinkContactForm form = Shown(style, "Acme"))
			{
				Assert.Equal("Vendor Relationship To An Address Book Contact", form.Text);
				Assert.Equal(useCase, Field<Label>(form, "labelUseCase").Text);
				Assert.Equal("For this vendor:", Field<Label>(form, "labelForThisSubject").Text);
				Assert.True(Field<RadioButton>(form, "noABLinkRadioButton").Visible);
				Assert.Equal(checkedByDefault, form.ContactButtonChecked);
				string oneTime = style == TextStyle.SELECT_A_DIFF_CONTACT_OR_UNLINK ? "&Unlink from AB and create a one-time vendor" : "Create a one-&time vendor";
				Assert.Equal(oneTime, Field<RadioButton>(form, "noABLinkRadioButton").Text);
			}
		}

		[Fact]
		public void WithoutANameTheOneTimeOptionGoesAndTheLayoutMovesUpTwoLines()
		{
			using (ABCreateOrLinkContactForm named = Shown(TextStyle.CREATE_A_CONTACT, "Acme", false))
			using (ABCreateOrLinkContactForm form = Shown(TextStyle.CREATE_A_CONTACT, "", false))
			{
				Assert.False(Field<RadioButton>(form, "noABLinkRadioButton").Visible);
				Assert.False(Field<RadioButton>(form, "companyRadioButton").Visible);
				Assert.Equal("", Field<Label>(form, "labelOneTimeParagraph2").Text);
				Assert.DoesNotContain(" or new", Field<Label>(form, "labelIntroParagraph1").Text);
				Assert.Equal(Field<Label>(named, "labelForThisSubject").Location.Y - 25, Field<Label>(form, "labelForThisSubject").Location.Y);
				// The allowed buttons restack 23 px apart from the first slot, two lines up.
				int first = Field<RadioButton>(named, "noABLinkRadioButton").Location.Y - 26;
				Assert.Equal(first, Field<RadioButton>(form, "selectCompanyRadioButton").Location.Y);
				Assert.Equal(first + 23, Field<RadioButton>(form, "selectPersonRadioButton").Location.Y);
				// With the create options hidden, the expected default is the option in the first
				// slot.
				Assert.Equal(ContactButton.SELECT_EXISTING_COMPANY, form.ContactButtonChecked);
			}
		}

		[Fact]
		public void ContactButtonCheckedSelectsOnlyAllowedOptions()
		{
			// Create options are disallowed here, so setting CREATE_NEW_COMPANY is expected to
			// leave SELECT_EXISTING_PERSON checked.
			using (ABCreateOrLinkContactForm form = Shown(TextStyle.CREATE_A_CONTACT, "Acme", false))
			{
				form.ContactButtonChecked = ContactButton.SELECT_EXISTING_PERSON;
				Assert.Equal(ContactButton.SELECT_EXISTING_PERSON, form.ContactButtonChecked);
				form.ContactButtonChecked = ContactButton.CREATE_NEW_COMPANY;
				Assert.False(Field<RadioButton>(form, "companyRadioButton").Checked);
				Assert.Equal(ContactButton.SELECT_EXISTING_PERSON, form.ContactButtonChecked);
			}
		}

		[Fact]
		public void ContactNameIsTrimmedAndCutAtThirtyCharacters()
		{
			Launch launch = new Launch();
			launch.Name = "  Acme Ltd  ";
			Assert.Equal("Acme Ltd", launch.Name);
			// The trim comes before the cut: " " plus 40 x's trims to 40 x's and keeps the first
			// 30, where cutting first would leave 29 after trimming.
			launch.Name = " " + new string('x', 40);
			Assert.Equal(new string('x', 30), launch.Name);
		}

		[Fact]
		public void QuickAddNeedsTheViewAndTheRight()
		{
			// While the views aren't allowed, quick add is refused. Once both views are allowed
			// and 3100 and 4200 are granted, company and person quick add each succeed for
			// opposite values of the argument.
			Launch launch = new Launch();
			Assert.False(launch.OKToQuickAddCompany(false));
			launch.CompanyViewAllowed = true;
			launch.PersonViewAllowed = true;
			Environment.SetEnvironmentVariable("AB_GRANTED_TASKS", "3100,4200");
			Assert.True(launch.OKToQuickAddCompany(false));
			Assert.False(launch.OKToQuickAddCompany(true));
			Assert.False(launch.OKToQuickAddPerson(false));
			Assert.True(launch.OKToQuickAddPerson(true));
		}

		/// <summary>
		/// A Person or Company is read whether it sits directly under MessageResponse or inside
		/// Contacts. A reply with neither yields an empty ID.
		/// </summary>
		[Theory]
		[InlineData("<MessageResponse Status='succeeded'><Person ID='P1'/></MessageResponse>", "P1")]
		[InlineData("<MessageResponse Status='succeeded'><Company ID='C1'/></MessageResponse>", "C1")]
		[InlineData("<MessageResponse Status='succeeded'><Contacts><Person ID='P2'/></Contacts></MessageResponse>", "P2")]
		[InlineData("<MessageResponse Status='succeeded'><Contacts><Company ID='C2'/></Contacts></MessageResponse>", "C2")]
		[InlineData("<MessageResponse Status='succeeded'><empty/></MessageResponse>", "")]
		public void ProcessPicklistResultReadsTheContactId(string reply, string id)
		{
			Assert.Equal(id, new Launch().Process(reply));
		}

		/// <summary>Closes the dialog, once it is shown, with the given choice and result.</summary>
		private static bool Choose(ContactButton choice, DialogResult result, string name, TextStyle style, out string id)
		{
			// The timer starts before the launch call because the dialog is answered from inside
			// that call. A WinForms timer ticks on this thread through the dialog's message loop,
			// every 50 ms.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				// Copied so the loop doesn't enumerate the live OpenForms collection while forms
				// open or close.
				foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
				{
					if (open is ABCreateOrLinkContactForm && open.Visible)
					{
						// Stopped first so no later tick answers another dialog. Setting
						// DialogResult then ends the modal dialog with the chosen option.
						timer.Stop();
						((ABCreateOrLinkContactForm)open).ContactButtonChecked = choice;
						open.DialogResult = result;
					}
				}
			};
			timer.Start();
			ABPicklistLaunch launch = new ABPicklistLaunch();
			using (Control sender = new Control())
			{
				return launch.CallABCreateOrLinkContactDlg(sender, true, true, true, true, true, name, style, out id);
			}
		}

		[Fact]
		public void OneTimeChoiceSucceedsWithNoIdAndCancelFails()
		{
			string id;
			// A one-time contact links nothing, so OK succeeds with an empty ID. Cancel returns
			// false and also leaves the ID empty.
			Assert.True(Choose(ContactButton.ONETIME_CONTACT_NO_AB_LINK, DialogResult.OK, "Acme", TextStyle.CREATE_A_CONTACT, out id));
			Assert.Equal("", id);
			Assert.False(Choose(ContactButton.CREATE_NEW_COMPANY, DialogResult.Cancel, "Acme", TextStyle.CREATE_A_CONTACT, out id));
			Assert.Equal("", id);
		}

		[Fact]
		public void CreateChoiceSendsItsMessageAndTheTargetRefusesItsLicence()
		{
			string id;
			// A create choice goes on to send its message, and the licence refusal comes back as
			// an exception. A blank name fails with a Person is blank message instead.
			Exception refused = Assert.ThrowsAny<Exception>(() => Choose(ContactButton.CREATE_NEW_COMPANY, DialogResult.OK, "Acme", TextStyle.CREATE_A_CONTACT, out id));
			Assert.Equal("Component is not licensed for use.", refused.Message);
			Exception blank = Assert.ThrowsAny<Exception>(() => Choose(ContactButton.CREATE_NEW_PERSON, DialogResult.OK, "  ", TextStyle.SELECT_A_DIFF_CONTACT_OR_UNLINK, out id));
			Assert.Contains("Person is blank", blank.Message);
		}
	}
}
