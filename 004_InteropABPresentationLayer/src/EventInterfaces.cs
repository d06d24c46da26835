/*
 * Declares, for six presentation-layer classes, a COM source interface and a hidden _Event
 * interface. ComEventInterface on each _Event interface names its source interface and the
 * provider class that carries subscriptions to the COM object's connection point.
 */
namespace Interop.ABPresentationLayer {

	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The source interfaces declare no events that this library raises or handles, so each is
	/// empty; the _Event interfaces tie them to their providers.
	/// </summary>
	[ComImport, Guid("C214C136-BD8C-4988-A070-5C6B4F6C95F9"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _IMultiplePicklistEvents {
	}

	/// <summary>
	/// ComVisible(false) keeps this interface out of anything exported to COM, so only .NET callers
	/// see it. The runtime routes the add and remove of its events to the provider class named
	/// second.
	/// </summary>
	[ComVisible(false), ComEventInterface(typeof(_IMultiplePicklistEvents), typeof(_IMultiplePicklistEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _IMultiplePicklistEvents_Event {
	}

	/// <summary>
	/// InterfaceIsIDispatch with FDispatchable means the object calls back through IDispatch.Invoke
	/// by dispatch ID, not through vtable slots.
	/// </summary>
	[ComImport, Guid("E671F818-5F59-42DA-B5FC-AD18D69F06D9"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _INavigationalCompanyEvents {
	}

	/// <summary>
	/// FHidden only keeps the interface out of type-library browsers and changes no binding.
	/// </summary>
	[ComVisible(false), ComEventInterface(typeof(_INavigationalCompanyEvents), typeof(_INavigationalCompanyEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _INavigationalCompanyEvents_Event {
	}

	[ComImport, Guid("76A7D549-4059-4DDC-AB46-B1D560D7C566"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _INavigationalPersonEvents {
	}

	[ComVisible(false), ComEventInterface(typeof(_INavigationalPersonEvents), typeof(_INavigationalPersonEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _INavigationalPersonEvents_Event {
	}

	[ComImport, Guid("0DF94ECF-82E1-4450-8B77-AAA9D432C8EE"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _ISingleCompanyEvents {
	}

	[ComVisible(false), ComEventInterface(typeof(_ISingleCompanyEvents), typeof(_ISingleCompanyEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _ISingleCompanyEvents_Event {
	}

	[ComImport, Guid("55338125-0998-45B1-89E3-0EB6C45BD841"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _ISinglePersonEvents {
	}

	[ComVisible(false), ComEventInterface(typeof(_ISinglePersonEvents), typeof(_ISinglePersonEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _ISinglePersonEvents_Event {
	}

	[ComImport, Guid("BCC3EEBB-3F2E-4DE0-8929-44697699F7AB"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _ISinglePicklistEvents {
	}

	[ComVisible(false), ComEventInterface(typeof(_ISinglePicklistEvents), typeof(_ISinglePicklistEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _ISinglePicklistEvents_Event {
	}
}
