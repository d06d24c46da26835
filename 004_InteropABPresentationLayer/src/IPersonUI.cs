/*
 * Declares a dual COM interface with three members at dispatch IDs 1 to 3. INavigationalPerson and
 * ISinglePerson extend it and repeat these members at the same IDs.
 */
namespace Interop.ABPresentationLayer {

	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("862D780F-961A-4B45-8159-367F1004C5A1")]
	public interface IPersonUI {
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void InitializePerson([In, MarshalAs(UnmanagedType.Interface)] Interop.tsComUtils.PairCollection pProperties);
		/// <summary>
		/// The result comes back as a COM interface pointer.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Interop.ABBusinessLayer.IPerson GetPerson();
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		bool IsAllowedAccessPersonSetup();
	}
}
