/*
 * Declares a dual COM interface, reachable through both its vtable and IDispatch, whose three
 * members are bound to dispatch IDs 1, 2 and 3.
 */
namespace Interop.ABPresentationLayer {

	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("518C4B88-E476-4BAA-BDB2-31697C0B7380")]
	public interface ICompanyUI {
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void InitializeCompany([In, MarshalAs(UnmanagedType.Interface)] Interop.tsComUtils.PairCollection pProperties);
		/// <summary>
		/// The returned Company arrives as a COM interface pointer.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Interop.ABBusinessLayer.Company GetCompany();
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		bool IsAllowedAccessCompanySetup();
	}
}
