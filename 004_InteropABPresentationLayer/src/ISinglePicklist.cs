/*
 * Declares the dual COM interface for a single-selection picklist, extending IPicklist with one
 * call that returns the chosen entry as an IContact; the runtime forwards every member to the
 * underlying COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.ABPresentationLayer
{
	[Guid("398EA059-8CA1-42B0-8F00-528DBF6BF874")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual
		| TypeLibTypeFlags.FDispatchable)]
	public interface ISinglePicklist : IPicklist
	{
		/// <summary>
		/// The IPicklist members are declared again here because a COM-imported interface does not
		/// take its base interface's slots into its own vtable, so member order must match the COM
		/// side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void AddStockView([In] PicklistStockViewEnum view, [In] bool bInitialView);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		void AddFilteredView([In] PicklistFilteredViewEnum view, [In, MarshalAs(UnmanagedType.BStr)] string sViewName, [In, MarshalAs(UnmanagedType.BStr)] string sSortName, [In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsMiddleLayerBusiness.IPersistentObjectSet pContactSet, [In] bool bInitialView);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		void ReplaceViewButtonWithText([In, MarshalAs(UnmanagedType.BStr)] string sText);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		void SetRegistryKey([In, MarshalAs(UnmanagedType.BStr)] string sKey);

		/// <summary>
		/// DispId 100 is the number IDispatch callers use; the result comes back as an interface
		/// pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(100)]
		[return: MarshalAs(UnmanagedType.Interface)]
		global::Interop.ABBusinessLayer.IContact GetSelectedContact();
	}
}
