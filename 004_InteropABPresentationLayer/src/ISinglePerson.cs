/*
 * Declares a dual COM interface extending IPersonUI with one member taking a bool and a second
 * boolean query.
 */
namespace Interop.ABPresentationLayer {

	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, Guid("105B6116-2936-4A5C-A934-982540540E50"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface ISinglePerson : IPersonUI {
		/// <summary>
		/// Base members repeat in order with matching IDs so the vtable keeps IPersonUI's layout
		/// first.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		new void InitializePerson([In, MarshalAs(UnmanagedType.Interface)] Interop.tsComUtils.PairCollection pProperties);
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new Interop.ABBusinessLayer.IPerson GetPerson();
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		new bool IsAllowedAccessPersonSetup();
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		void DisallowDelete([In] bool bDisallow);
		/// <summary>
		/// Uses dispatch ID 5, where the ISingleCompany counterpart uses 7.
		/// </summary>
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		bool IsAllowedAccessPJPersonSetup();
	}
}
