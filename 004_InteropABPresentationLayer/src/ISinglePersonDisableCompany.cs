/*
 * Declares a dual COM interface with two parameterless void members. Unlike the other UI
 * interfaces here, it extends none of them.
 */
namespace Interop.ABPresentationLayer {

	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("A1B2CC95-16F4-413C-9119-BBCECED3C885")]
	public interface ISinglePersonDisableCompany {
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void DisableCompanySetupBtn();
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		void DisableCompanyEditField();
	}
}
