/*
 * Wraps the navigational person COM object, and each extern call goes straight to the object
 * created from the class Guid. It takes initial properties as a PairCollection, returns an
 * IPerson, and reports with a bool whether person setup may be accessed. A filter collection and
 * an IPicklist can be supplied, and the IPicklist can be one of the picklist classes in this
 * namespace. The factory and security managers arrive through the IRequireFactoryManager and
 * IRequireSecurity members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.ABPresentationLayer
{
	[ComSourceInterfaces("Interop.ABPresentationLayer._INavigationalPersonEvents\0\0"), ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("31E4999B-0329-4DFA-A294-CD79214004D6")]
	[ComImport]
	public class NavigationalPersonClass : INavigationalPerson, NavigationalPerson, _INavigationalPersonEvents_Event, IPersonUI, global::Interop.tsFactoryManager.IRequireFactoryManager, global::Interop.tsAuthInterfaces.IRequireSecurity
	{
		/// <summary>
		/// The public IPersonUI members carry DispIds 1 to 3, and the explicit copies below serve
		/// IPersonUI references to the same object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		public virtual extern void InitializePerson([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsComUtils.PairCollection pProperties);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern global::Interop.ABBusinessLayer.IPerson GetPerson();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern bool IsAllowedAccessPersonSetup();

		/// <summary>
		/// DispId 4 is skipped, so dispatch callers reach SetFilter and SetPicklist only by 5 and
		/// 6.
		/// </summary>
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetFilter([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsMiddleLayer.FilterItemCollection filter);

		/// <summary>
		/// Any IPicklist is accepted, including SinglePicklistClass or MultiplePicklistClass
		/// instances.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern void SetPicklist([In, MarshalAs(UnmanagedType.Interface)] IPicklist pPicklist);

		/// <summary>
		/// Explicit IPersonUI declarations without DispIds, used when the object is held as
		/// IPersonUI.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IPersonUI.InitializePerson([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsComUtils.PairCollection pProperties);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern global::Interop.ABBusinessLayer.IPerson IPersonUI.GetPerson();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool IPersonUI.IsAllowedAccessPersonSetup();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetFactoryManager([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsObjectFactory.Factory pFactoryManager);

		/// <summary>
		/// Takes an ISecurity interface pointer for IRequireSecurity and has no DispId.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetSecurityManager([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsAuthInterfaces.ISecurity pSecurityManager);
	}
}
