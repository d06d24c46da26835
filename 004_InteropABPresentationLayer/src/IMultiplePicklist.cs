/*
 * Declares a dual COM interface that extends IPicklist with a setter and a getter that pass
 * StringCollection objects.
 */
namespace Interop.ABPresentationLayer {

	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, Guid("62B80FAD-D797-4886-A5BB-DACFB4DCAB76"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IMultiplePicklist : IPicklist {
		/// <summary>
		/// IPicklist's four members are declared again with new, in the same order and with the
		/// same dispatch IDs. A COM-imported interface lays out its vtable only from its own
		/// declarations, so removing or reordering them would shift the slots of every member after
		/// them.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		new void AddStockView([In] PicklistStockViewEnum view, [In] bool bInitialView);
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		new void AddFilteredView([In] PicklistFilteredViewEnum view, [In, MarshalAs(UnmanagedType.BStr)] string sViewName, [In, MarshalAs(UnmanagedType.BStr)] string sSortName, [In, MarshalAs(UnmanagedType.Interface)] Interop.tsMiddleLayerBusiness.IPersistentObjectSet pContactSet, [In] bool bInitialView);
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		new void ReplaceViewButtonWithText([In, MarshalAs(UnmanagedType.BStr)] string sText);
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		new void SetRegistryKey([In, MarshalAs(UnmanagedType.BStr)] string sKey);
		/// <summary>
		/// This interface's own dispatch IDs start at 100, clear of the 1 to 4 range taken by
		/// IPicklist.
		/// </summary>
		[DispId(100), MethodImpl(MethodImplOptions.InternalCall)]
		void SetSelectedContactIDs([In, MarshalAs(UnmanagedType.Interface)] Interop.tsComUtils.StringCollection pContactIDs);
		[DispId(101), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Interop.tsComUtils.StringCollection GetSelectedContacts();
	}
}
