using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Xml;
using Sage.Messaging;
using ABToXMLTranslator;
using garviVio;
using Interop.tsObjectFactory;
using Interop.tsMiddleLayerBusiness;
using Interop.ABBusinessLayer;
using Interop.tsComUtils;
using Interop.ABPresentationLayer;

namespace abMessageTargetBase
{
	/// <summary>
	/// Message target that checks the licence attributes, connects to the factory and then calls
	/// the public method whose name matches the message id.
	/// </summary>
	public class ABMessageTarget : ABTarget, Sage.Messaging.IMessageTargetWithReturn
	{
		protected IntPtr		parentHandle;

		// Common Message Input Xml PATTERNS

		protected const string PERSON = "//Person";

		protected const string PERSONS_START_NODE = "<Persons>";
		protected const string PERSONS_END_NODE = "</Persons>";
		
		protected const string COMPANY = "//Company";
		protected const string EMPTY_NODE = "<empty/>";
	
		protected const string DELETE_RESULTS_CLOSED_NODE = "<DeleteResults/>";

		protected const string CONTACTS_START_NODE = "<Contacts>";
		protected const string CONTACTS_END_NODE = "</Contacts>";
		
		protected const string VIEWS = "//Views"; 
		protected const string STOCKVIEW = "StockView";
		protected const string FILTEREDVIEW = "FilteredView";
		protected const string VIEWS_REPLACEVIEWBUTTON = "UseStaticTextForViewName";
		protected const string VIEW_TYPE = "Type";
		protected const string FILTEREDVIEW_VIEWNAME = "ViewName";
		protected const string FILTEREDVIEW_SORTNAME = "SortName";
		protected const string VIEW_INITIALVIEW = "InitialView";

		protected const string MESSAGEID = "MessageId";		
		protected const string FILTER = "//Filter";
		protected const string FILTER_NAME = "Name";
		protected const string FILTER_DATA = "Data";

		protected const string SORT = "Sort";

		protected const string PICKLIST = "//PickList";
		protected const string PICKLIST_MULTIPLE = "MultiplePick";


		#region IMessageTargetWithReturn Members

		/// <summary>
		/// The reply starts as an "invalid command" error, so a message with no LibraryLicense
		/// node, or one whose id names no public method, gets that error back.
		/// </summary>
		string Sage.Messaging.IMessageTargetWithReturn.ReceiveMessage(string xmlMsgTypeDescriptor, object pUnkObj)
		{
			IMessageTypeDescriptorReader reader = new MessageTypeDescriptorReader(xmlMsgTypeDescriptor);
			IMessageTypeDescriptorIterator iterator;
			string targetResponse = _CreateErrorResponse(this._FormatErrorString(ERROR_INVALID_COMMAND, "Command is invalid"));

			iterator = reader.Select("//LibraryLicense");

			if(iterator.MoveNext())
			{
				// Both the Name and the ID attribute must match exactly, because the comparison is
				// ordinal and case-sensitive.
				if(iterator.GetAttribute(abNAME) == "AddressBookTarget" && iterator.GetAttribute(abID) == "8826C49B-20E0-44f9-A797-0BE8C4226E1F")
				{
					string targetFunctionName = null;
					object[] targetParams = new object[1];

					// Save This for Later use
					// see https://msdn.microsoft.com/en-us/library/36t7b7ad(v=vs.110).aspx for conversion info
					// pUnkObj in this case is an OLE_HANDLE type, thus you must unpackage this uint as that type or things will not work

					if(pUnkObj.GetType() == typeof(long))
					{
						// The handle can arrive boxed as long, int or IntPtr, and it has to be
						// unboxed as its exact type, so each case gets its own branch.
						parentHandle = new System.IntPtr((long)pUnkObj);
					}
					else if(pUnkObj.GetType() == typeof(int))
					{
						parentHandle = new System.IntPtr((int)pUnkObj);
					}
					else
					{
						// Any other boxed type makes this cast throw, and the exception leaves
						// ReceiveMessage unhandled.
						parentHandle = (System.IntPtr)pUnkObj;
					}
											
					targetFunctionName = reader.MessageId;
					targetParams[0] = reader;
			
					// The handler is found by name only, so any public instance method can be
					// called, including one inherited from a base class. A method with overloads
					// makes GetMethod throw.
					MethodInfo mi = this.GetType().GetMethod(targetFunctionName);		
					if(mi != null)
					{
						// Connect returns an empty string on success and an error reply on
						// failure, so the handler runs only after the factory is set up.
						targetResponse = Connect();
						if(targetResponse== "")
						{
							// The handler must take exactly one parameter, the descriptor reader,
							// and must return a string. Any other signature throws from Invoke.
							targetResponse = (string)mi.Invoke(this, targetParams);
						}
					}
				}
				// check the component is licensed for use
				else
				{
					targetResponse = _CreateErrorResponse(this._FormatErrorString(-30012, "Component is not licensed for use."));
				}
			}
			return targetResponse;
		}

		#endregion

		protected string _GetStyleSheet(string styleSheetName)
		{
			Assembly me = Assembly.GetExecutingAssembly();
			// Stylesheets are embedded resources named with the namespace prefix, so
			// "companytohierarchy.xsl" loads as "abMessageTargetBase.companytohierarchy.xsl".
			using (StreamReader sr = new StreamReader(me.GetManifestResourceStream("abMessageTargetBase." + styleSheetName)))
			{
				return sr.ReadToEnd();
			}
		}

		protected string _LoadAndTranslateContacts(StringCollection contactIds)
		{
			if (contactIds == null)
			{
				// A null list gives "<empty/>", but an empty list gives "<Contacts></Contacts>".
				return EMPTY_NODE;
			}
			else
			{
				string retVal = CONTACTS_START_NODE;
				ContactContainer container = (ContactContainer) ((IObjectFactory)factoryManager).CreateObjectEx(typeof(ContactContainerClass).GUID,typeof(IPersistentObjectSet).GUID);
				
				foreach (string id in contactIds)
				{
					FindResult found;
					IContact existingContact = (IContact)container.FindObject(id, out found);

					// Ids that are not found are dropped with no error, so the reply can hold
					// fewer contacts than were asked for.
					if (found == FindResult.found)
					{
						// Any contact that is not a company is treated as a person, and if the
						// cast or the translation fails, that contact is left out of the reply.
						TranslateToXML transformer = new TranslateToXML();

						if (existingContact.Type == ContactTypeEnum.ctCompany)
						{
							try
							{
								Company xferCompany = (Company) existingContact;
								retVal += transformer.CompanyToXML(xferCompany, this._GetStyleSheet(STYLE_SHEET_COMPANYTOHIERARCHY));
							}
							catch
							{
							}
						}
						else
						{
							try
							{
								Person xferPerson = (Person) existingContact;							
								retVal += transformer.PersonToXML(xferPerson, this._GetStyleSheet(STYLE_SHEET_PERSONTOHIERARCHY));							
							}
							catch
							{
							}
						}
					}
				}

				retVal += CONTACTS_END_NODE;
		
				return retVal;
			}
		}

		/// <summary>
		/// Returns an empty string when at least one view was added and every view was valid.
		/// Otherwise it returns an error reply, and views that were added stay on the pick list.
		/// </summary>
		protected string _AddViewsToPickList(IPicklist pickList, ContactContainer container, string filterInfoXML, ArrayList illegalFilteredViews, ArrayList illegalStockViews, PicklistStockViewEnum defaultStockView)
		{
			bool viewAdded = false; // must successfully add one view
			string errorMessage = "";

			// BinarySearch below only works on sorted lists. These sorts change the caller's lists
			// in place.
			illegalFilteredViews.Sort();
			illegalStockViews.Sort();

			XmlDocument xmlDocSpec = new XmlDocument();
			xmlDocSpec.LoadXml(filterInfoXML);

			XmlNode view = xmlDocSpec.SelectSingleNode(VIEWS);
		
			if(view == null || view.ChildNodes == null || view.ChildNodes.Count == 0)
			{
				// With no Views node, or one with no children, only the default stock view is
				// added, and it is marked as the initial view.
				pickList.AddStockView(defaultStockView, true);
				viewAdded = true;
			}
			else
			{
				foreach(XmlNode viewNode in view.ChildNodes)
				{
					// Every child of Views needs a Type attribute, including comment or text
					// nodes, or this line throws.
					string type = viewNode.Attributes.GetNamedItem(VIEW_TYPE).Value;
					bool initialView = false;

					try
					{
						// recall DESIGNERS have no idea how to design 
						// these darn things, so you now have a strange situation
						// of a 0 or 1  for a true value or being 'true' for a true value
						// of course being 0 and 1, nothing can convert with specificity from
						// one to the other.
						// so "1" is taken as true, and anything else goes through Convert
						string initialViewValue = viewNode.Attributes.GetNamedItem(VIEW_INITIALVIEW).Value;
						initialView = initialViewValue == "1" || Convert.ToBoolean(initialViewValue);
					}
					catch
					{
					}

					if(viewNode.Name == FILTEREDVIEW)
					{
						string viewName = viewNode.Attributes.GetNamedItem(FILTEREDVIEW_VIEWNAME).Value;
						string sortName = viewNode.Attributes.GetNamedItem(FILTEREDVIEW_SORTNAME).Value;

						// translate the string into an enum
						int val = this._GetEnumValueForString(type, typeof(PicklistFilteredViewEnum));
	 
						// The lookup returns -1 for an unknown name, and an enum member with value
						// 0 is also turned away by this check.
						if(val > 0 && illegalFilteredViews.BinarySearch(val) < 0)
						{
							pickList.AddFilteredView((PicklistFilteredViewEnum)val, viewName, sortName, container, initialView);
							viewAdded = true;
						}
					else
					{
						// When several views are invalid, only the last error is kept.
						errorMessage = this._CreateErrorResponse(_FormatErrorString(ERROR_INVALID_FILTEREDVIEW_TYPE, "Invalid filtered view type."));
					}
				}
				else if(viewNode.Name == STOCKVIEW)
				{
					int val = this._GetEnumValueForString(type, typeof(PicklistStockViewEnum));
					if(val > 0 && illegalStockViews.BinarySearch(val) < 0)
					{
						pickList.AddStockView((PicklistStockViewEnum)val, initialView);
						viewAdded = true;
					}
					else
					{
						errorMessage = this._CreateErrorResponse(_FormatErrorString(ERROR_INVALID_STOCKVIEW_TYPE, "Invalid stock view type."));
					}
				}
			}
		}
			
		// When no view was added and no error was set, the input held only element names that are
		// neither FilteredView nor StockView.
		if(!viewAdded && errorMessage.Length == 0)
		{
			errorMessage = this._CreateErrorResponse(_FormatErrorString(ERROR_INVALID_VIEW_SPECIFICATION, "No valid view specified."));
		}

			return errorMessage;
		}

		/// <summary>
		/// Use reflection to build a collection of pairs based 
		/// on all the properties of a certain class library object.
		/// useful for doing 'find anywhere' searches or other 
		/// where you basically have a pile of queryable text 
		/// properties things that you want to see is they contains a 
		/// string you seek.
		/// </summary>
		/// <param name="library">library which contains the 'assembly'</param>
		/// <param name="typeName">name of the class to break apart</param>
		/// <param name="walkthis">the actual object to break apart</param>
		/// <param name="excludelist">properties to exclude from building
		/// for example Aging Info would just take up space, especially for
		/// a search of classes like vendor which have tons of properties
		/// to search</param>
		/// <returns>a PairCollection of the property names and values</returns>
		protected PairCollection _GeneratePairCollection(string library, string typeName, string[] excludelist, object walkthis)
		{
			PairCollection pairs = new PairCollection();
			PropertyInfo[] pi;
			Type t;

			// The type comes from the named library, but values are read from walkthis's own
			// runtime type. Properties the object lacks throw, the exception is swallowed, and
			// that property is skipped.
			t = TypeFinder.FindType(library, typeName);
			pi = t.GetProperties();
			if(pi == null)
			{
				return pairs;
			}

			foreach(PropertyInfo info in pi)
			{
				// this makes certain redundant properties not in excludedlists 
				// don't get used, such as AccountNo and AccountNumber, we don't 
				// need both (just as redundant searches), so we look at the excluded 
				// list.
				if(info.CanRead)
				{
					try
					{
						object value = null;
						bool include = true;

						// get the value
						value = walkthis.GetType().InvokeMember(info.Name, BindingFlags.GetProperty, null, walkthis, null);
						// The exclusion check runs after the value has been read, so a getter on
						// an excluded property still runs.
						if(excludelist != null)
						{
							foreach(string use in excludelist)
							{
								if(use == info.Name)
								{
									include = false;
									break;
								}
							}
						}

						if(include)
						{	// add the result to the collection 
							Pair thisPair = new Pair();

							thisPair.Name = info.Name; thisPair.Value = value;
							pairs.Add(thisPair);
						}
					}
					catch
					{
					}
				}
			}
			return pairs;
		}

		public ABMessageTarget()
		{
		}
	}
}
