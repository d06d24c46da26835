/*
 * Wraps the single-company COM object, and every extern call goes to the object created from the
 * class Guid. It takes properties as a PairCollection and returns a Company. Two bool checks
 * report setup access, and a flag passed to DisallowDelete controls deletion. Calls through an
 * ICompanyUI reference use the explicit declarations, and the factory and security managers come
 * in through their own interfaces.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.ABPresentationLayer
{
	/// <summary>
	/// The ComSourceInterfaces string is a double-null-ended list naming _ISingleCompanyEvents as
	/// the event source.
	/// </summary>
	[ComSourceInterfaces("Interop.ABPresentationLayer._ISingleCompanyEvents\0\0"), ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("E196D830-F1FC-485F-9438-CCECFDC329A5")]
	[ComImport]
	public class SingleCompanyClass : ISingleCompany, SingleCompany, _ISingleCompanyEvents_Event, ICompanyUI, global::Interop.tsFactoryManager.IRequireFactoryManager, global::Interop.tsAuthInterfaces.IRequireSecurity
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		public virtual extern void InitializeCompany([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsComUtils.PairCollection pProperties);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern global::Interop.ABBusinessLayer.Company GetCompany();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern bool IsAllowedAccessCompanySetup();

		/// <summary>
		/// Takes one bool, passed by value to the COM object; DispId 4 follows the three shared
		/// ICompanyUI ids.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void DisallowDelete([In] bool bDisallow);

		/// <summary>
		/// DispIds jump from 4 to 7, so dispatch callers must use 7 for this check.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern bool IsAllowedAccessPJCompanySetup();

		/// <summary>
		/// These explicit ICompanyUI members mirror DispIds 1 to 3 above and serve references typed
		/// as ICompanyUI.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void ICompanyUI.InitializeCompany([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsComUtils.PairCollection pProperties);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern global::Interop.ABBusinessLayer.Company ICompanyUI.GetCompany();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool ICompanyUI.IsAllowedAccessCompanySetup();

		/// <summary>
		/// SetFactoryManager and SetSecurityManager take Factory and ISecurity pointers and have no
		/// DispIds.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetFactoryManager([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsObjectFactory.Factory pFactoryManager);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetSecurityManager([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsAuthInterfaces.ISecurity pSecurityManager);
	}
}
