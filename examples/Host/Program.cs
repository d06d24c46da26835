// The host example: does the host's part and no more.
//   send FILE                      gives the message in FILE to the board and prints the reply
//   link NAME [STYLE]              runs ABPicklistLaunch's dialog and prints the result
//   call PROCEDURE [PARAM] [AVG|SUM|COUNT|MIN|MAX FIELD | DISTINCT]
//                                  runs a stored procedure by its StoredProcedureCall text, then
//                                  the LiveCode function, and prints the rows
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Configuration;
using Sage.CRE.ABCommonInterfaces;
using Sage.Data.CRE;
using Sage.Messaging;

namespace Host
{
	/// <summary>
	/// Each command returns the process exit code: 0 when it finishes, 2 for an unknown or missing
	/// command after printing the usage, and 1 for any exception after printing its message.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// The picklist dialog and the WinForms Control it receives need a single-threaded
		/// apartment, which Main gets only with this attribute.
		/// </summary>
		[STAThread]
		public static int Main(string[] args)
		{
			try
			{
				// With no arguments the switch sees the empty string and falls through to the
				// usage text. A send or link with no FILE or NAME throws IndexOutOfRangeException,
				// which the catch below turns into exit code 1.
				switch (args.Length > 0 ? args[0] : "")
				{
					case "send": return Send(args[1]);
					case "link": return Link(args[1], args.Length > 2 ? args[2] : "CREATE_A_CONTACT");
					case "call": return Call(args);
				}
				Console.Error.WriteLine("usage: send FILE | link NAME [STYLE] | call PROCEDURE [PARAM] [AVG|SUM|COUNT|MIN|MAX FIELD | DISTINCT]");
				return 2;
			}
			catch (Exception e)
			{
				// Methods called by reflection wrap the callee's exception in
				// TargetInvocationException, so the inner exception holds the message worth
				// printing.
				Exception cause = e is TargetInvocationException ? e.InnerException : e;
				Console.Error.WriteLine("error: " + cause.Message);
				return 1;
			}
		}

		private static int Send(string file)
		{
			IMessageBoard board = new WorkingSet().MessageBoard(WorkingSetScope.Global);
			// The tsPath URL is resolved to a file before the board's routing catalog loads it,
			// and the catalog is filled before the message text is sent.
			board.RoutingCatalogPersist.LoadFrom(PathRegistrar.ResolveUrl("tsPath://Shared/ABMessageTargets.xml"));
			Console.WriteLine(board.SendMessage(File.ReadAllText(file), IntPtr.Zero));
			return 0;
		}

		private static int Link(string name, string style)
		{
			ABPicklistLaunch launch = new ABPicklistLaunch();
			launch.CompanyViewAllowed = true;
			launch.PersonViewAllowed = true;
			// Each check is printed for both values of its flag, labelled AB for false and PJ for
			// true.
			Console.WriteLine("OKToQuickAddCompany AB={0} PJ={1}", launch.OKToQuickAddCompany(false), launch.OKToQuickAddCompany(true));
			Console.WriteLine("OKToQuickAddPerson AB={0} PJ={1}", launch.OKToQuickAddPerson(false), launch.OKToQuickAddPerson(true));
			string id;
			// Enum.Parse is case-sensitive here, so STYLE must spell a TextStyle member exactly or
			// the command fails with exit code 1.
			bool result = launch.CallABCreateOrLinkContactDlg(new Control(), true, true, true, true, true, name,
				(TextStyle)Enum.Parse(typeof(TextStyle), style), out id);
			Console.WriteLine("result={0} id={1}", result, id);
			return 0;
		}

		/// <summary>As the query engine does: the procedure by its call text, then the function by reflection.</summary>
		private static int Call(string[] args)
		{
			List<string> rest = new List<string>(args);
			// rest keeps what follows "call PROCEDURE". For example, "call P x SUM Total" leaves
			// x, SUM and Total.
			rest.RemoveRange(0, 2);
			MethodInfo procedure = FindProcedure(args[1]);
			List<object> parameters = new List<object>();
			// A procedure with three parameters takes the first remaining argument as its own.
			// With the example above, the parameters become x, the bridge and 0, and rest becomes
			// SUM, Total.
			if (procedure.GetParameters().Length == 3)
			{
				parameters.Add(rest[0]);
				rest.RemoveAt(0);
			}
			parameters.Add(new DataBridge(CRESessionFactory.GetCRESession().CompanyDataFolder));
			parameters.Add(0);
			DataSet rows = (DataSet)procedure.Invoke(null, parameters.ToArray());
			if (rest.Count > 0)
			{
				Assembly code = procedure.DeclaringType.Assembly;
				if (rest[0] == "DISTINCT")
				{
					rows = (DataSet)code.GetType("Sage.LiveCode.CodeSpace.Distinct").GetMethod("ApplyDistinct").Invoke(null, new object[] { rows });
				}
				else
				{
					// The word is used as the method name as given, so it must match the
					// Aggregates method's case. A one-parameter method gets only the rows, and any
					// other method also gets FIELD from rest[1].
					MethodInfo aggregate = code.GetType("Sage.LiveCode.CodeSpace.Aggregates").GetMethod(rest[0]);
					aggregate.Invoke(null, aggregate.GetParameters().Length == 1 ? new object[] { rows } : new object[] { rows, rest[1] });
				}
			}
			// Each table prints a tab-separated header of column names and then one line per row.
			// Convert.ToString turns DBNull into an empty field.
			foreach (DataTable table in rows.Tables)
			{
				List<string> names = new List<string>();
				foreach (DataColumn column in table.Columns)
				{
					names.Add(column.ColumnName);
				}
				Console.WriteLine(string.Join("\t", names));
				foreach (DataRow row in table.Rows)
				{
					Console.WriteLine(string.Join("\t", Array.ConvertAll(row.ItemArray, Convert.ToString)));
				}
			}
			return 0;
		}

		/// <summary>The call text reads "call PATH;TYPE;PROCEDURE [parameters]".</summary>
		private static MethodInfo FindProcedure(string name)
		{
			Assembly procedures = Assembly.LoadFrom(Paths.AssemblyFullPath("Sage.STO.ABStoredProcedures.dll"));
			foreach (Type type in procedures.GetTypes())
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
				{
					StoredProcedureCallAttribute call = (StoredProcedureCallAttribute)Attribute.GetCustomAttribute(method, typeof(StoredProcedureCallAttribute));
					if (call == null)
					{
						continue;
					}
					// Substring drops the first five characters, taken to be "call ". For "call
					// URL;N.T;GetX @p", parts[0] is the assembly URL, parts[1] the type and
					// parts[2] "GetX @p", of which only the first word is compared.
					string[] parts = call.Call.Substring("call ".Length).Split(';');
					if (parts[2].Split(' ')[0] == name)
					{
						// The method comes from the assembly the call text names, not from the one
						// scanned. GetMethod by name alone throws AmbiguousMatchException if that
						// type overloads the name.
						return Assembly.LoadFrom(PathRegistrar.ResolveUrl(parts[0])).GetType(parts[1]).GetMethod(name);
					}
				}
			}
			// This is reached only when no public static method of any type carries a matching
			// call text.
			throw new ArgumentException("No stored procedure is called " + name + ".");
		}
	}
}
