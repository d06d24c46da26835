/*
 * Numbers the stock picklist views from 1, so eCompanyView is 1 and eEstimatingVendorView is 6.
 */
using System;
using System.Runtime.InteropServices;

namespace Interop.ABPresentationLayer
{
	[Guid("5381E635-3E69-47E1-BF45-67F1C039823F")]
	public enum PicklistStockViewEnum
	{
		eCompanyView = 1,
		ePersonView,
		eCompanyAndPersonView,
		eInactiveCompanyView,
		eInactivePersonView,
		eEstimatingVendorView
	}
}
