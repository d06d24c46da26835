/*
 * Wraps the single-person COM object, and each extern member forwards its call to the object
 * created from the class Guid. It takes properties as a PairCollection and returns an IPerson. Two
 * bool checks report setup access, and a bool passed to DisallowDelete controls deletion. Two
 * calls that take no arguments act on the company controls. Calls through an IPersonUI reference
 * use the explicit declarations, and the factory and security managers arrive through their own
 * interfaces.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.ABPresentationLayer
{
	/// <summary>
	/// The ComSourceInterfaces string lists _ISinglePersonEvents, ended by a double null, as the
	/// event source.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("Interop.ABPresentationLayer._ISinglePersonEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("D1ACBDEC-D6AB-419F-9CFE-C31FE3AEC2B2")]
	[ComImport]
	public class SinglePersonClass : ISinglePerson, SinglePerson, _ISinglePersonEvents_Event, IPersonUI, ISinglePersonDisableCompany, global::Interop.tsFactoryManager.IRequireFactoryManager, global::Interop.tsAuthInterfaces.IRequireSecurity
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void InitializePerson([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsComUtils.PairCollection pProperties);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern global::Interop.ABBusinessLayer.IPerson GetPerson();

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool IsAllowedAccessPersonSetup();

		/// <summary>
		/// DisallowDelete takes a bool by value; DispIds 4 and 5 follow the three shared IPersonUI
		/// ids.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void DisallowDelete([In] bool bDisallow);

		/// <summary>
		/// Unlike SingleCompanyClass, where the matching check has DispId 7, this one uses 5.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern bool IsAllowedAccessPJPersonSetup();

		/// <summary>
		/// Explicit IPersonUI copies of DispIds 1 to 3, used when the object is held as IPersonUI.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IPersonUI.InitializePerson([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsComUtils.PairCollection pProperties);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern global::Interop.ABBusinessLayer.IPerson IPersonUI.GetPerson();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool IPersonUI.IsAllowedAccessPersonSetup();

		/// <summary>
		/// DisableCompanySetupBtn and DisableCompanyEditField take no arguments, return nothing and
		/// have no DispId, so they can only be reached through the vtable of the interface that
		/// declares them.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DisableCompanySetupBtn();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DisableCompanyEditField();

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
