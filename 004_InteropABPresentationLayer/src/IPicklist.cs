/*
 * Declares a dual COM interface of four members, dispatch IDs 1 to 4, which IMultiplePicklist
 * extends and repeats in this same order.
 */
namespace Interop.ABPresentationLayer {

	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, Guid("00081EFE-00AF-4B01-82EA-1D4C21343D40"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IPicklist {
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void AddStockView([In] PicklistStockViewEnum view, [In] bool bInitialView);
		/// <summary>
		/// Both names cross as BSTR strings and the object set as an interface pointer, while the
		/// enum and the flag pass by value.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		void AddFilteredView([In] PicklistFilteredViewEnum view, [In, MarshalAs(UnmanagedType.BStr)] string sViewName, [In, MarshalAs(UnmanagedType.BStr)] string sSortName, [In, MarshalAs(UnmanagedType.Interface)] Interop.tsMiddleLayerBusiness.IPersistentObjectSet pContactSet, [In] bool bInitialView);
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		void ReplaceViewButtonWithText([In, MarshalAs(UnmanagedType.BStr)] string sText);
		/// <summary>
		/// Kept as the fourth slot, since IMultiplePicklist mirrors this order.
		/// </summary>
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		void SetRegistryKey([In, MarshalAs(UnmanagedType.BStr)] string sKey);
	}
}
