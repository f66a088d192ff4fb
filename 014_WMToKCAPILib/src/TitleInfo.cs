/*
 * COM-tagged struct holding one title's identifiers, year, name, release, creation and approval
 * dates, status and version as strings, plus a core flag.
 */
using System;
using System.Runtime.InteropServices;

using Galdalin.KnowledgeCoach.Sync;

namespace WMToKCAPILib
{
	[Guid("9F8B8EEB-F6B6-46ba-BB2D-38D3CDDBAAE0")]
	public struct TitleInfo
	{
		public string	titleId;
		public string	liceseId;
		public string	year;
		public string	name;
		public string	melrilixReleaseDate;
		public string	dateReleased;
		public string	status;
		public string	dateCreated;
		public string	dateApproved;
		public string	version;
		public Boolean	core;
	}
}
