namespace Interop.ABPresentationLayer {

	internal sealed partial class _IMultiplePicklistEvents_EventProvider {

		/// <summary>
		/// Unadvises every sink still connected and lets the connection point go.
		/// </summary>
		public void Finalize() {
			if (m_ConnectionPoint == null) {
				return;
			}
			foreach (_IMultiplePicklistEvents_SinkHelper sink in m_aEventSinkHelpers) {
				m_ConnectionPoint.Unadvise(sink.m_dwCookie);
			}
			m_aEventSinkHelpers.Clear();
			m_ConnectionPoint = null;
		}
	}

	internal sealed partial class _INavigationalCompanyEvents_EventProvider {

		/// <summary>
		/// Unadvises every sink still connected and lets the connection point go.
		/// </summary>
		public void Finalize() {
			if (m_ConnectionPoint == null) {
				return;
			}
			foreach (_INavigationalCompanyEvents_SinkHelper sink in m_aEventSinkHelpers) {
				m_ConnectionPoint.Unadvise(sink.m_dwCookie);
			}
			m_aEventSinkHelpers.Clear();
			m_ConnectionPoint = null;
		}
	}

	internal sealed partial class _INavigationalPersonEvents_EventProvider {

		/// <summary>
		/// Unadvises every sink still connected and lets the connection point go.
		/// </summary>
		public void Finalize() {
			if (m_ConnectionPoint == null) {
				return;
			}
			foreach (_INavigationalPersonEvents_SinkHelper sink in m_aEventSinkHelpers) {
				m_ConnectionPoint.Unadvise(sink.m_dwCookie);
			}
			m_aEventSinkHelpers.Clear();
			m_ConnectionPoint = null;
		}
	}

	internal sealed partial class _ISingleCompanyEvents_EventProvider {

		/// <summary>
		/// Unadvises every sink still connected and lets the connection point go.
		/// </summary>
		public void Finalize() {
			if (m_ConnectionPoint == null) {
				return;
			}
			foreach (_ISingleCompanyEvents_SinkHelper sink in m_aEventSinkHelpers) {
				m_ConnectionPoint.Unadvise(sink.m_dwCookie);
			}
			m_aEventSinkHelpers.Clear();
			m_ConnectionPoint = null;
		}
	}

	internal sealed partial class _ISinglePersonEvents_EventProvider {

		/// <summary>
		/// Unadvises every sink still connected and lets the connection point go.
		/// </summary>
		public void Finalize() {
			if (m_ConnectionPoint == null) {
				return;
			}
			foreach (_ISinglePersonEvents_SinkHelper sink in m_aEventSinkHelpers) {
				m_ConnectionPoint.Unadvise(sink.m_dwCookie);
			}
			m_aEventSinkHelpers.Clear();
			m_ConnectionPoint = null;
		}
	}

	internal sealed partial class _ISinglePicklistEvents_EventProvider {

		/// <summary>
		/// Unadvises every sink still connected and lets the connection point go.
		/// </summary>
		public void Finalize() {
			if (m_ConnectionPoint == null) {
				return;
			}
			foreach (_ISinglePicklistEvents_SinkHelper sink in m_aEventSinkHelpers) {
				m_ConnectionPoint.Unadvise(sink.m_dwCookie);
			}
			m_aEventSinkHelpers.Clear();
			m_ConnectionPoint = null;
		}
	}

}
