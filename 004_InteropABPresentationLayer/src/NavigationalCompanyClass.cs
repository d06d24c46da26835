/*
 * Wraps the navigational company COM object, and each extern call passes straight to the object
 * created from the class Guid. It takes initial properties as a PairCollection, returns a Company,
 * and reports with a bool whether company setup may be accessed. It also accepts a filter
 * collection and an IPicklist, such as one of the picklist classes in this namespace. Factory and
 * security managers are handed in through the IRequireFactoryManager and IRequireSecurity members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.ABPresentationLayer
{
	[ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("Interop.ABPresentationLayer._INavigationalCompanyEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("C1B1AA2C-B054-4A8B-A7AE-C5F1192BFB67")]
	[ComImport]
	public class NavigationalCompanyClass : INavigationalCompany, NavigationalCompany, _INavigationalCompanyEvents_Event, ICompanyUI, global::Interop.tsFactoryManager.IRequireFactoryManager, global::Interop.tsAuthInterfaces.IRequireSecurity
	{
		/// <summary>
		/// The ICompanyUI members are declared twice: the public ones carry DispIds 1 to 3 for this
		/// class's own interface, and the explicit ones below serve ICompanyUI references.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		public virtual extern void InitializeCompany([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsComUtils.PairCollection pProperties);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern global::Interop.ABBusinessLayer.Company GetCompany();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern bool IsAllowedAccessCompanySetup();

		/// <summary>
		/// The DispIds skip 4 here, so late-bound callers must use 5 and 6 as listed.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern void SetFilter([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsMiddleLayer.FilterItemCollection filter);

		/// <summary>
		/// Accepts any IPicklist, so an instance of SinglePicklistClass or MultiplePicklistClass
		/// fits this parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern void SetPicklist([In, MarshalAs(UnmanagedType.Interface)] IPicklist pPicklist);

		/// <summary>
		/// Calls through an ICompanyUI reference land here and go to the same COM object as the
		/// public members.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void ICompanyUI.InitializeCompany([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsComUtils.PairCollection pProperties);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern global::Interop.ABBusinessLayer.Company ICompanyUI.GetCompany();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool ICompanyUI.IsAllowedAccessCompanySetup();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetFactoryManager([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsObjectFactory.Factory pFactoryManager);

		/// <summary>
		/// Takes an ISecurity interface pointer to meet IRequireSecurity; like SetFactoryManager,
		/// it has no DispId.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetSecurityManager([In, MarshalAs(UnmanagedType.Interface)] global::Interop.tsAuthInterfaces.ISecurity pSecurityManager);
	}
}
