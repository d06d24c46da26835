/*
 * Declares a dual COM interface that builds on IPersonUI and adds two members, one taking a filter
 * collection and one taking an IPicklist.
 */
namespace Interop.ABPresentationLayer {

	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, Guid("19FA098A-2429-4B23-8BD3-5B58618C36BF"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface INavigationalPerson : IPersonUI {
		/// <summary>
		/// IPersonUI's three members repeat here in the same order and with the same IDs so the
		/// vtable keeps the base layout first. Dropping one would move SetFilter and SetPicklist to
		/// other slots.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		new void InitializePerson([In, MarshalAs(UnmanagedType.Interface)] Interop.tsComUtils.PairCollection pProperties);
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new Interop.ABBusinessLayer.IPerson GetPerson();
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		new bool IsAllowedAccessPersonSetup();
		/// <summary>
		/// Dispatch ID 4 is skipped, and the added members use 5 and 6.
		/// </summary>
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		void SetFilter([In, MarshalAs(UnmanagedType.Interface)] Interop.tsMiddleLayer.FilterItemCollection filter);
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
		void SetPicklist([In, MarshalAs(UnmanagedType.Interface)] IPicklist pPicklist);
	}
}
