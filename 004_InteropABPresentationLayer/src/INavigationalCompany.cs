/*
 * Declares a dual COM interface that builds on ICompanyUI and adds two members, one taking a
 * filter collection and one taking an IPicklist.
 */
namespace Interop.ABPresentationLayer {

	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("CD3E6BDF-059E-4618-AE90-4B12BD14CB96")]
	public interface INavigationalCompany : ICompanyUI {
		/// <summary>
		/// ICompanyUI's members are redeclared in order, with matching dispatch IDs, so this
		/// interface's vtable starts with them. Without this, calls to the added members would land
		/// in the wrong slots.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		new void InitializeCompany([In, MarshalAs(UnmanagedType.Interface)] Interop.tsComUtils.PairCollection pProperties);
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new Interop.ABBusinessLayer.Company GetCompany();
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		new bool IsAllowedAccessCompanySetup();
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		void SetFilter([In, MarshalAs(UnmanagedType.Interface)] Interop.tsMiddleLayer.FilterItemCollection filter);
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
		void SetPicklist([In, MarshalAs(UnmanagedType.Interface)] IPicklist pPicklist);
	}
}
