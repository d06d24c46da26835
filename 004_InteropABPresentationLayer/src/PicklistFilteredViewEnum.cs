/*
 * Numbers the filtered picklist views from 7, so the four values are 7, 8, 9 and 10.
 */
using System;
using System.Runtime.InteropServices;

namespace Interop.ABPresentationLayer
{
	[Guid("8C0C28DA-A94A-4055-B349-3546E47CE0F1")]
	public enum PicklistFilteredViewEnum
	{
		eFilteredGroupsView = 7,
		eFilteredCompaniesAndPersonsView,
		eFilteredCompaniesView,
		eFilteredPersonsView
	}
}
