using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Interop.tsAuthInterfaces;
using Interop.tsFactoryManager;
using Interop.tsObjectFactory;
using Sage.Messaging;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Runs a target's handler behind the licence check: the target gets its factory and security
	/// manager as the board gives them, is connected, and the handler named by the message id is
	/// called with a reader over the message, as ReceiveMessage would after the check.
	/// </summary>
	internal static class Target
	{
		public static string NewDataFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "ab-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		public static string Call(object target, string folder, string messageId, string payload)
		{
			string xml = "<MessageTypeDescriptor MessageId='" + messageId + "'><Security UID='tester' Password=''/><DataConnection URL='"
				+ folder + "'/>" + payload + "</MessageTypeDescriptor>";
			((IRequireFactoryManager)target).SetFactoryManager(new FactoryClass(folder));
			((IRequireSecurity)target).SetSecurityManager(new Sage.Security.SecurityManager());
			MethodInfo connect = target.GetType().GetMethod("Connect", BindingFlags.Instance | BindingFlags.NonPublic);
			Assert.Equal("", (string)connect.Invoke(target, null));
			return (string)target.GetType().GetMethod(messageId).Invoke(target, new object[] { new MessageTypeDescriptorReader(xml) });
		}

		public static XmlElement Reply(string reply)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(reply);
			return document.DocumentElement;
		}

		/// <summary>The values the xpath selects in the reply, joined with commas.</summary>
		public static string Names(string reply, string xpath)
		{
			string names = "";
			foreach (XmlNode name in Reply(reply).SelectNodes(xpath))
			{
				names += (names.Length > 0 ? "," : "") + name.Value;
			}
			return names;
		}

		/// <summary>The error code of a failed reply, or of an Error a succeeded reply carries.</summary>
		public static string ErrorCode(string reply)
		{
			XmlElement error = (XmlElement)Reply(reply).SelectSingleNode("//Error");
			return error == null ? null : error.GetAttribute("Code");
		}
	}
}
