/*
 * Couples a hidden event sink class with a provider that finds the matching connection point on a
 * COM container object.
 */
namespace Interop.ABPresentationLayer {
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Collections;

	[TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
	public sealed class _ISinglePicklistEvents_SinkHelper : _ISinglePicklistEvents {
		public int m_dwCookie;
	    internal _ISinglePicklistEvents_SinkHelper() {
	       m_dwCookie = 0;
	    }
	}

	internal sealed partial class _ISinglePicklistEvents_EventProvider : _ISinglePicklistEvents_Event, System.IDisposable {

		private IConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList m_aEventSinkHelpers;
		private IConnectionPoint m_ConnectionPoint;

		private void Init() {

	    	IConnectionPoint pCP = null;
	    	Guid g = typeof(_ISinglePicklistEvents).GUID;
	        // A failing HRESULT, such as no connection point for this GUID, surfaces as an
	        // exception, and the next two assignments are skipped.
	        m_ConnectionPointContainer.FindConnectionPoint(ref g , out pCP);
	        m_ConnectionPoint = pCP;
	        m_aEventSinkHelpers = new System.Collections.ArrayList();
    	}

		/// <summary>
		/// Only stores the container, so Init must follow before the connection point or helper
		/// list is read.
		/// </summary>
		public _ISinglePicklistEvents_EventProvider (object container) {
	       m_ConnectionPointContainer = (IConnectionPointContainer) container;
	    }

		public void Dispose() {
		Finalize();
	    System.GC.SuppressFinalize(this);
		}
	}
}
