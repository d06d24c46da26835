/*
 * Exposes the single-selection picklist COM class to .NET, and each extern member forwards its
 * call to the object created from the class Guid. Views are added as stock or filtered enum
 * values, and a filtered view also takes a view name, a sort name and an IPersistentObjectSet. The
 * selection is read back as an IContact. The IPicklist members are declared again explicitly so
 * base-interface calls reach the object, and events come from _ISinglePicklistEvents.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.ABPresentationLayer
{
	/// <summary>
	/// ClassInterface None stops a class interface from being generated; the event source string is
	/// a null-separated list ended by a double null.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("Interop.ABPresentationLayer._ISinglePicklistEvents\0\0")]
	[Guid("A0759F40-E265-42F5-9D4E-408F6EAAA554")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ComImport]
	public class SinglePicklistClass : ISinglePicklist, SinglePicklist, _ISinglePicklistEvents_Event, IPicklist, global::Interop.tsFactoryManager.IRequireFactoryManager
	{
		/// <summary>
		/// The view argument is an int-based enum: stock views run 1 to 6 and filtered views 7 to
		/// 10, so the two ranges never overlap.
		/// </summary>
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
		/// DispId 100 matches ISinglePicklist; the IContact comes back as a COM interface pointer.
		/// </summary>
		[DispId(100)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern global::Interop.ABBusinessLayer.IContact GetSelectedContact();

		/// <summary>
		/// These explicit IPicklist declarations have no DispIds and serve calls made through an
		/// IPicklist reference.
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
		/// Has no DispId, so this public member is the one that meets IRequireFactoryManager,
		/// taking a Factory interface pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetFactoryManager([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsObjectFactory.Factory pFactoryManager);
	}
}
