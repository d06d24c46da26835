/*
 * Pairs a hidden sink class for a COM event interface with a provider that locates that
 * interface's connection point on a COM container object.
 */
namespace Interop.ABPresentationLayer {
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Collections;

	[TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
	public sealed class _IMultiplePicklistEvents_SinkHelper : _IMultiplePicklistEvents {
		public int m_dwCookie;
	    internal _IMultiplePicklistEvents_SinkHelper() {
	       m_dwCookie = 0;
	    }
	}

	internal sealed partial class _IMultiplePicklistEvents_EventProvider : _IMultiplePicklistEvents_Event, System.IDisposable {

		private IConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList m_aEventSinkHelpers;
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Must run before m_ConnectionPoint or m_aEventSinkHelpers is read, since the constructor
		/// leaves both null. Each run also replaces the helper list with an empty one.
		/// </summary>
		private void Init() {

	    	IConnectionPoint pCP = null;
	    	Guid g = typeof(_IMultiplePicklistEvents).GUID;
	        m_ConnectionPointContainer.FindConnectionPoint(ref g , out pCP);
	        m_ConnectionPoint = pCP;
	        m_aEventSinkHelpers = new System.Collections.ArrayList();
    	}

		public _IMultiplePicklistEvents_EventProvider (object container) {
	       m_ConnectionPointContainer = (IConnectionPointContainer) container;
	    }

		public void Dispose() {
		// Runs Finalize at once, and SuppressFinalize stops the collector from calling it a second
		// time.
		Finalize();
	    System.GC.SuppressFinalize(this);
		}
	}
}
