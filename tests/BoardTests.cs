using Sage.AOF;
using Sage.Configuration;
using Sage.Messaging;
using Xunit;

namespace Tests
{
	/// <summary>The targets as the host's board creates them by ProgId, behind the licence check.</summary>
	public class BoardTests
	{
		private static string Send(string messageId)
		{
			IMessageBoard board = new WorkingSet().MessageBoard(WorkingSetScope.Global);
			board.RoutingCatalogPersist.LoadFrom(PathRegistrar.ResolveUrl("tsPath://Shared/ABMessageTargets.xml"));
			return board.SendMessage("<MessageTypeDescriptor MessageId='" + messageId + "'><LibraryLicense Name='AddressBookTarget' ID='LIBRARY_LICENSE_ID'/>"
				+ "<Security UID='tester' Password=''/><DataConnection URL='" + Target.NewDataFolder() + "'/></MessageTypeDescriptor>", 0);
		}

		[Theory]
		[InlineData("DeleteCompany", "ABCompanyTarget")]
		[InlineData("ListPersons", "ABPersonTarget")]
		public void RoutedMessagesReachTheirTargetAndAreRefusedByItsLicenceCheck(string messageId, string targetId)
		{
			string reply = Send(messageId);
			Assert.Equal(targetId, Target.Reply(reply).SelectSingleNode("MessageResponse/@TargetId").Value);
			Assert.Equal("-30012", Target.ErrorCode(reply));
		}
	}
}
