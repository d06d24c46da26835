/*
 * Lets C# code create the presentation layer's COM classes through interfaces. The CoClass
 * attribute names the class behind each interface, so new SinglePerson() builds a
 * SinglePersonClass and hands it back typed as SinglePerson. Each of the first six interfaces
 * joins its COM interface with the matching _Event interface, so one reference serves both for
 * calls and for wiring events.
 */
namespace Interop.ABPresentationLayer {

	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// ComImport with the Guid makes a cast of a COM object to this interface a QueryInterface for
	/// that Guid.
	/// </summary>
	[ComImport, Guid("62B80FAD-D797-4886-A5BB-DACFB4DCAB76"), CoClass(typeof(MultiplePicklistClass))]
	public interface MultiplePicklist : IMultiplePicklist, _IMultiplePicklistEvents_Event {
	}

	[ComImport, Guid("CD3E6BDF-059E-4618-AE90-4B12BD14CB96"), CoClass(typeof(NavigationalCompanyClass))]
	public interface NavigationalCompany : INavigationalCompany, _INavigationalCompanyEvents_Event {
	}

	[ComImport, Guid("19FA098A-2429-4B23-8BD3-5B58618C36BF"), CoClass(typeof(NavigationalPersonClass))]
	public interface NavigationalPerson : INavigationalPerson, _INavigationalPersonEvents_Event {
	}

	[ComImport, Guid("4330FBEE-FA47-4104-B8C9-1AD77FA4DD32"), CoClass(typeof(SingleCompanyClass))]
	public interface SingleCompany : ISingleCompany, _ISingleCompanyEvents_Event {
	}

	[ComImport, Guid("105B6116-2936-4A5C-A934-982540540E50"), CoClass(typeof(SinglePersonClass))]
	public interface SinglePerson : ISinglePerson, _ISinglePersonEvents_Event {
	}

	[ComImport, Guid("398EA059-8CA1-42B0-8F00-528DBF6BF874"), CoClass(typeof(SinglePicklistClass))]
	public interface SinglePicklist : ISinglePicklist, _ISinglePicklistEvents_Event {
	}

	/// <summary>
	/// Its default interface comes from the extension interfaces, so it carries no Guid of its own.
	/// </summary>
	[CoClass(typeof(CategorizeEstimatingContactClass))]
	public interface CategorizeEstimatingContact : Interop.ABExtensionInterfaces.ICategorizeContact {
	}
}
