/*
 * Exposes the multiple-selection picklist COM class to .NET. Creating an instance starts the COM
 * object named by its Guid, and each extern member hands its call to that object. A selection is
 * passed in, or read back, as a StringCollection. The IPicklist members are declared a second
 * time, explicitly, so calls made through that base interface also reach the object. Events come
 * from the _IMultiplePicklistEvents source interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.ABPresentationLayer
{
	/// <summary>
	/// ClassInterface None stops a class interface from being generated; the ComSourceInterfaces
	/// string is a null-separated list ended by a double null, here naming one event interface.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("Interop.ABPresentationLayer._IMultiplePicklistEvents\0\0")]
	[Guid("C91B2846-B070-4162-8F31-5D160086FEF9")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ComImport]
	public class MultiplePicklistClass : IMultiplePicklist, MultiplePicklist, _IMultiplePicklistEvents_Event, IPicklist, global::Interop.tsFactoryManager.IRequireFactoryManager
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		public virtual extern void AddStockView([In] PicklistStockViewEnum view, [In] bool bInitialView);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		public virtual extern void AddFilteredView([In] PicklistFilteredViewEnum view, [In, MarshalAs(UnmanagedType.BStr)] string sViewName, [In, MarshalAs(UnmanagedType.BStr)] string sSortName, [In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsMiddleLayerBusiness.IPersistentObjectSet pContactSet, [In] bool bInitialView);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern void ReplaceViewButtonWithText([In, MarshalAs(UnmanagedType.BStr)] string sText);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void SetRegistryKey([In, MarshalAs(UnmanagedType.BStr)] string sKey);

		/// <summary>
		/// DispIds 100 and 101 sit apart from 1 to 4, the ids shared with the IPicklist members, so
		/// late-bound callers must use them exactly.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(100)]
		public virtual extern void SetSelectedContactIDs([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsComUtils.StringCollection pContactIDs);

		/// <summary>
		/// Returns the selection as a StringCollection interface pointer, the same type
		/// SetSelectedContactIDs accepts.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(101)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern global::Interop.tsComUtils.StringCollection GetSelectedContacts();

		/// <summary>
		/// These explicit implementations carry no DispIds; they serve references typed as
		/// IPicklist, while the public members above serve IMultiplePicklist.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IPicklist.AddStockView([In] PicklistStockViewEnum view, [In] bool bInitialView);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IPicklist.AddFilteredView([In] PicklistFilteredViewEnum view, [In, MarshalAs(UnmanagedType.BStr)] string sViewName, [In, MarshalAs(UnmanagedType.BStr)] string sSortName, [In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsMiddleLayerBusiness.IPersistentObjectSet pContactSet, [In] bool bInitialView);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IPicklist.ReplaceViewButtonWithText([In, MarshalAs(UnmanagedType.BStr)] string sText);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IPicklist.SetRegistryKey([In, MarshalAs(UnmanagedType.BStr)] string sKey);

		/// <summary>
		/// Has no DispId and no explicit twin, so this public member is the one that meets
		/// IRequireFactoryManager, taking a Factory interface pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetFactoryManager([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsObjectFactory.Factory pFactoryManager);
	}
}
