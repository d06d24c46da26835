/*
 * Sends envelopes straight to a new ABCompanyTarget, without going through the message board, and
 * checks the failure codes in its reply for a wrong licence ID and for a message with no
 * LibraryLicense element.
 */
using Sage.Messaging;
using Xunit;

namespace Tests
{
	public class BaseTargetTests
	{
		private static string Receive(string envelope)
		{
			IMessageTargetWithReturn target = new abMiddleLayerTargets.ABCompanyTarget();
			return target.ReceiveMessage(envelope, 0);
		}

		[Fact]
		public void WrongLicenceIdIsRefused()
		{
			string reply = Receive("<MessageTypeDescriptor MessageId='GetCompanies'><LibraryLicense Name='AddressBookTarget' ID='LIBRARY_LICENSE_ID'/></MessageTypeDescriptor>");
			Assert.Contains("Code=\"-30012\"", reply);
			Assert.Contains("Status=\"failed\"", reply);
		}

		[Fact]
		public void MessageWithoutLicenceIsAnInvalidCommand()
		{
			string reply = Receive("<MessageTypeDescriptor MessageId='GetCompanies'/>");
			Assert.Contains("Code=\"55\"", reply);
		}
	}
}
