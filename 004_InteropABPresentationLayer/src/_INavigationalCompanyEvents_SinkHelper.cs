/*
 * Couples a hidden event sink class with a provider that looks up the matching connection point on
 * a COM container.
 */
namespace Interop.ABPresentationLayer {
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Collections;

	[TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
	public sealed class _INavigationalCompanyEvents_SinkHelper : _INavigationalCompanyEvents {
		/// <summary>
		/// Starts at zero, and it is the helper's only state.
		/// </summary>
		public int m_dwCookie;
	    internal _INavigationalCompanyEvents_SinkHelper() {
	       m_dwCookie = 0;
	    }
	}

	internal sealed partial class _INavigationalCompanyEvents_EventProvider : _INavigationalCompanyEvents_Event, System.IDisposable {

		private IConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList m_aEventSinkHelpers;
		private IConnectionPoint m_ConnectionPoint;

		private void Init() {

	    	IConnectionPoint pCP = null;
	    	// The event interface's GUID selects which of the container's connection points is
	    	// returned.
	    	Guid g = typeof(_INavigationalCompanyEvents).GUID;
	        m_ConnectionPointContainer.FindConnectionPoint(ref g , out pCP);
	        m_ConnectionPoint = pCP;
	        m_aEventSinkHelpers = new System.Collections.ArrayList();
    	}

		public _INavigationalCompanyEvents_EventProvider (object container) {
	       // The cast throws InvalidCastException if the object does not implement
	       // IConnectionPointContainer, so a bad container fails at construction rather than in
	       // Init.
	       m_ConnectionPointContainer = (IConnectionPointContainer) container;
	    }

		public void Dispose() {
		Finalize();
	    System.GC.SuppressFinalize(this);
		}
	}
}
