// Stand-in for the host's messaging system (Sage.Messaging, Sage.AOF): the message reader, the
// message board that routes a message by its id to a target created by ProgId, and the reply
// reader; with the path (Sage.Configuration), security (Sage.Security, Sage.Business.Security)
// and XML (Sage.Xml) helpers that go with them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.XPath;
using Interop.tsAuthInterfaces;
using Interop.tsDataConnection;
using Interop.tsFactoryManager;
using Interop.tsObjectFactory;

namespace Sage.Messaging
{
	public interface IMessageTargetWithReturn
	{
		string ReceiveMessage(string xmlMsgTypeDescriptor, object pUnkObj);
	}

	public interface IMessageTypeDescriptorIterator
	{
		bool MoveNext();
		/// <summary>"" when the current node lacks the attribute.</summary>
		string GetAttribute(string name);
		string OuterXml { get; }
		string Value { get; }
	}

	public interface IMessageTypeDescriptorReader
	{
		IMessageTypeDescriptorIterator Select(string xpath);
		string MessageId { get; }
		string Xml { get; }
	}

	public class MessageTypeDescriptorReader : IMessageTypeDescriptorReader
	{
		private readonly XmlDocument document = new XmlDocument();

		public MessageTypeDescriptorReader(string xml)
		{
			Xml = xml;
			document.LoadXml(xml);
		}

		public string Xml { get; private set; }

		public string MessageId { get { return document.DocumentElement.GetAttribute("MessageId"); } }

		public IMessageTypeDescriptorIterator Select(string xpath)
		{
			return new Iterator(document.CreateNavigator().Select(xpath));
		}

		private class Iterator : IMessageTypeDescriptorIterator
		{
			private readonly XPathNodeIterator nodes;

			public Iterator(XPathNodeIterator nodes)
			{
				this.nodes = nodes;
			}

			public bool MoveNext() { return nodes.MoveNext(); }

			public string GetAttribute(string name) { return nodes.Current.GetAttribute(name, ""); }

			public string OuterXml { get { return nodes.Current.OuterXml; } }

			public string Value { get { return nodes.Current.Value; } }
		}
	}

	public class MessageTypeDescriptor
	{
		public string Xml { get; set; }
	}

	public interface IMessageBoard
	{
		RoutingCatalogPersist RoutingCatalogPersist { get; }
		string SendMessage(string xml, object handle);
	}

	/// <summary>The routing catalog: each message id with the ProgId of its target.</summary>
	public class RoutingCatalogPersist
	{
		internal readonly Dictionary<string, string> Routes = new Dictionary<string, string>();

		public void LoadFrom(string file)
		{
			XmlDocument catalog = new XmlDocument();
			catalog.Load(file);
			foreach (XmlElement route in catalog.SelectNodes("//Route"))
			{
				Routes[route.GetAttribute("MessageId")] = route.GetAttribute("ProgId");
			}
		}
	}

	public class MessageBoard : IMessageBoard
	{
		private readonly RoutingCatalogPersist catalog = new RoutingCatalogPersist();

		public RoutingCatalogPersist RoutingCatalogPersist { get { return catalog; } }

		/// <summary>
		/// Creates the message's target by ProgId, gives it its factory, security manager and data
		/// connection, and returns its reply.
		/// </summary>
		public string SendMessage(string xml, object handle)
		{
			XmlDocument message = new XmlDocument();
			message.LoadXml(xml);
			string messageId = message.DocumentElement.GetAttribute("MessageId");
			string progId;
			Type type = null;
			if (catalog.Routes.TryGetValue(messageId, out progId))
			{
				type = FactoryClass.FindType(t => t.IsDefined(typeof(ProgIdAttribute), false)
					&& ((ProgIdAttribute)t.GetCustomAttributes(typeof(ProgIdAttribute), false)[0]).Value == progId);
			}
			if (type == null)
			{
				return "<MessageResponses><MessageResponse TargetId='MessageBoard' Status='failed'><Error Code='-1' Message='"
					+ Sage.Xml.XmlStringEscape.Escape("No target handles the message '" + messageId + "'.") + "'/></MessageResponse></MessageResponses>";
			}

			object target = Activator.CreateInstance(type);
			XmlElement connection = (XmlElement)message.SelectSingleNode("//DataConnection");
			FactoryClass factory = new FactoryClass(connection == null ? "" : connection.GetAttribute("URL"));
			if (target is IRequireFactoryManager)
			{
				((IRequireFactoryManager)target).SetFactoryManager(factory);
			}
			if (target is IRequireSecurity)
			{
				((IRequireSecurity)target).SetSecurityManager(new Sage.Security.SecurityManager());
			}
			if (target is IRequireDataConnection)
			{
				((IRequireDataConnection)target).DataConnection = new DataConnection();
			}
			return ((IMessageTargetWithReturn)target).ReceiveMessage(xml, handle);
		}

		private class DataConnection : IDataConnection
		{
		}
	}

	public class MessageResponseCollection
	{
		private readonly XmlDocument responses = new XmlDocument();

		public MessageResponseCollection(string xml)
		{
			responses.LoadXml(xml);
		}

		/// <summary>Throws with the Error's message when a response failed.</summary>
		public void ThrowExceptionIfErrorExists()
		{
			XmlElement failed = (XmlElement)responses.SelectSingleNode("//MessageResponse[@Status='failed']");
			if (failed != null)
			{
				XmlElement error = (XmlElement)failed.SelectSingleNode("Error");
				throw new ApplicationException(error != null ? error.GetAttribute("Message") : failed.InnerText);
			}
		}
	}
}

namespace Sage.AOF
{
	using Sage.Messaging;

	public enum WorkingSetScope { Global }

	public interface WorkingSetV1
	{
		IMessageBoard MessageBoard(WorkingSetScope scope);
	}

	public class WorkingSet : WorkingSetV1
	{
		private static readonly Dictionary<WorkingSetScope, IMessageBoard> boards = new Dictionary<WorkingSetScope, IMessageBoard>();

		/// <summary>One board per scope.</summary>
		public IMessageBoard MessageBoard(WorkingSetScope scope)
		{
			lock (boards)
			{
				if (!boards.ContainsKey(scope))
				{
					boards[scope] = new MessageBoard();
				}
				return boards[scope];
			}
		}
	}
}

namespace Sage.Configuration
{
	/// <summary>tsPath://Shared/X is X in the running program's folder.</summary>
	public static class PathRegistrar
	{
		private const string SHARED = "tsPath://Shared/";

		public static string ResolveUrl(string url)
		{
			if (url.StartsWith(SHARED, StringComparison.OrdinalIgnoreCase))
			{
				return Paths.AssemblyFullPath(url.Substring(SHARED.Length));
			}
			return url;
		}
	}

	public static class Paths
	{
		public static string AssemblyFullPath(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
		}
	}
}

namespace Sage.Security
{
	/// <summary>A plain encoding of a key; there is no decoder.</summary>
	public static class StringEncoder
	{
		public static string EncodeKey(string key)
		{
			return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(key));
		}
	}

	/// <summary>The security manager the board hands a target.</summary>
	public class SecurityManager : ISecurity, IClientID
	{
		public string ClientID { get; set; }
	}
}

namespace Sage.Business.Security
{
	public static class SecurityServices
	{
		private static readonly string token = Guid.NewGuid().ToString();

		/// <summary>The tasks in AB_GRANTED_TASKS (e.g. "3100,4200") are granted; unset, all are.</summary>
		public static bool AccessAllowed(short task, string application)
		{
			string granted = Environment.GetEnvironmentVariable("AB_GRANTED_TASKS");
			return granted == null || Array.IndexOf(granted.Replace(" ", "").Split(','), task.ToString()) >= 0;
		}

		public static string CurrentUserIdentifier()
		{
			return Environment.UserName;
		}

		public static string CurrentUserAuthenticationToken()
		{
			return token;
		}
	}
}

namespace Sage.Xml
{
	public static class XmlStringEscape
	{
		/// <summary>Escapes &amp;, &lt;, &gt; and both quotes.</summary>
		public static string Escape(string text)
		{
			return System.Security.SecurityElement.Escape(text);
		}
	}
}
