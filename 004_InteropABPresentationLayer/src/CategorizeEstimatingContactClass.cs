/*
 * Declares a COM-imported class that managed code can create. Its members have no bodies, so the
 * runtime routes each call to the COM object, which also serves the two interfaces the class
 * lists.
 */
namespace Interop.ABPresentationLayer {

	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>The CoClass CategorizeEstimatingContactClass.</summary>
	[ComImport, Guid("BE129843-644C-46D4-89B2-E9CE549EBC0D"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class CategorizeEstimatingContactClass : Interop.ABExtensionInterfaces.ICategorizeContact, CategorizeEstimatingContact {

		/// <summary>
		/// SpecialName marks this as a property getter, and late-bound callers reach it by dispatch
		/// ID 1.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
		public extern virtual bool get_IsCategorized();
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
		[return: MarshalAs(UnmanagedType.BStr)]
		public extern virtual string get_Label();
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual bool CanCategorize();
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual bool DoCategorization();
		/// <summary>
		/// Declared last but holds dispatch ID 3, because members are matched by ID, not by their
		/// order in the class.
		/// </summary>
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void SetPrefill([In, MarshalAs(UnmanagedType.Interface)] Interop.tsComUtils.PairCollection pProperties);
	}
}
