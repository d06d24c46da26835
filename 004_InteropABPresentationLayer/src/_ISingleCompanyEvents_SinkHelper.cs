/*
 * Couples a hidden event sink class with a provider that looks up the matching connection point on
 * a COM container object.
 */
namespace Interop.ABPresentationLayer {
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Collections;

	[TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
	public sealed class _ISingleCompanyEvents_SinkHelper : _ISingleCompanyEvents {
		public int m_dwCookie;
	    internal _ISingleCompanyEvents_SinkHelper() {
	       m_dwCookie = 0;
	    }
	}

	internal sealed partial class _ISingleCompanyEvents_EventProvider : _ISingleCompanyEvents_Event, System.IDisposable {

		private IConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList m_aEventSinkHelpers;
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// The constructor only stores the container, so this must run before the connection point
		/// or helper list is used. A second run discards the earlier list.
		/// </summary>
		private void Init() {

	    	IConnectionPoint pCP = null;
	    	Guid g = typeof(_ISingleCompanyEvents).GUID;
	        m_ConnectionPointContainer.FindConnectionPoint(ref g , out pCP);
	        m_ConnectionPoint = pCP;
	        m_aEventSinkHelpers = new System.Collections.ArrayList();
    	}

		/// <summary>
		/// A container that is not an IConnectionPointContainer makes this cast throw
		/// InvalidCastException.
		/// </summary>
		public _ISingleCompanyEvents_EventProvider (object container) {
	       m_ConnectionPointContainer = (IConnectionPointContainer) container;
	    }

		public void Dispose() {
		Finalize();
	    System.GC.SuppressFinalize(this);
		}
	}
}
