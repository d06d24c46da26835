/*
 * Declares a dual COM interface extending ICompanyUI with one member taking a bool and a second
 * boolean query.
 */
namespace Interop.ABPresentationLayer {

	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("4330FBEE-FA47-4104-B8C9-1AD77FA4DD32")]
	public interface ISingleCompany : ICompanyUI {
		/// <summary>
		/// Base members repeat in the same order and with the same IDs so the vtable keeps
		/// ICompanyUI's layout first.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		new void InitializeCompany([In, MarshalAs(UnmanagedType.Interface)] Interop.tsComUtils.PairCollection pProperties);
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new Interop.ABBusinessLayer.Company GetCompany();
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		new bool IsAllowedAccessCompanySetup();
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		void DisallowDelete([In] bool bDisallow);
		/// <summary>
		/// Dispatch ID 7; IDs 5 and 6 are unused here.
		/// </summary>
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
		bool IsAllowedAccessPJCompanySetup();
	}
}
