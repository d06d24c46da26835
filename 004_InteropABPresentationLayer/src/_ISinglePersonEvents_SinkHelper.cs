/*
 * Pairs a hidden event sink class with a provider that locates the matching connection point on a
 * COM container.
 */
namespace Interop.ABPresentationLayer {
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Collections;

	[TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
	public sealed class _ISinglePersonEvents_SinkHelper : _ISinglePersonEvents {
		/// <summary>
		/// The cookie is public and starts at zero.
		/// </summary>
		public int m_dwCookie;
	    internal _ISinglePersonEvents_SinkHelper() {
	       m_dwCookie = 0;
	    }
	}

	internal sealed partial class _ISinglePersonEvents_EventProvider : _ISinglePersonEvents_Event, System.IDisposable {

		private IConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList m_aEventSinkHelpers;
		private IConnectionPoint m_ConnectionPoint;

		private void Init() {

	    	IConnectionPoint pCP = null;
	    	Guid g = typeof(_ISinglePersonEvents).GUID;
	        m_ConnectionPointContainer.FindConnectionPoint(ref g , out pCP);
	        m_ConnectionPoint = pCP;
	        // A fresh empty list is created on every Init call, dropping any helpers it held.
	        m_aEventSinkHelpers = new System.Collections.ArrayList();
    	}

		public _ISinglePersonEvents_EventProvider (object container) {
	       m_ConnectionPointContainer = (IConnectionPointContainer) container;
	    }

		public void Dispose() {
		// Runs Finalize immediately, and SuppressFinalize keeps the collector from repeating it.
		Finalize();
	    System.GC.SuppressFinalize(this);
		}
	}
}
