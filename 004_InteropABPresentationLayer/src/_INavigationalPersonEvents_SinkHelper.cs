/*
 * Pairs a hidden event sink class with a provider that finds the matching connection point on a
 * COM container object.
 */
namespace Interop.ABPresentationLayer {
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Collections;

	[TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
	public sealed class _INavigationalPersonEvents_SinkHelper : _INavigationalPersonEvents {
		public int m_dwCookie;
	    internal _INavigationalPersonEvents_SinkHelper() {
	       m_dwCookie = 0;
	    }
	}

	internal sealed partial class _INavigationalPersonEvents_EventProvider : _INavigationalPersonEvents_Event, System.IDisposable {

		private IConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList m_aEventSinkHelpers;
		private IConnectionPoint m_ConnectionPoint;

		private void Init() {

	    	IConnectionPoint pCP = null;
	    	Guid g = typeof(_INavigationalPersonEvents).GUID;
	        // A failing HRESULT, for example when the container has no connection point for this
	        // GUID, surfaces as an exception and leaves m_ConnectionPoint as it was.
	        m_ConnectionPointContainer.FindConnectionPoint(ref g , out pCP);
	        m_ConnectionPoint = pCP;
	        m_aEventSinkHelpers = new System.Collections.ArrayList();
    	}

		public _INavigationalPersonEvents_EventProvider (object container) {
	       m_ConnectionPointContainer = (IConnectionPointContainer) container;
	    }

		public void Dispose() {
		// Calls Finalize directly, then suppresses finalization so it does not run again.
		Finalize();
	    System.GC.SuppressFinalize(this);
		}
	}
}
