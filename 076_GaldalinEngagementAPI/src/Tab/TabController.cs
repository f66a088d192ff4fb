/*
 * Plain data shapes for tab requests and responses: a file room and binder guid select tabs, each
 * returned tab lists its workpapers, and an update request adds the tab guid with a new index and
 * name.
 */
using PostSharp.Patterns.Model;
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Tab
{
	public class TabRequestDto
	{
		[Reference]
		public FileRoomGuid FileRoomGuid { get; set; }
		[Reference]
		public BinderGuid BinderGuid { get; set; }
	}

	public class TabResponseDto
	{
		public string Name { get; set; }
		public string Index { get; set; }
		public TabGuid TabGuid { get; set; }
		public TabGuid ParentTabGuid { get; set; }
		public List<TabWorkpaper> Workpapers { get; set; }

		public override string ToString()
		{
			// A null or empty part concatenates as empty, so Trim drops the stray space: Index
			// "A.1" and Name "Cash" give "A.1 Cash", while an empty Index gives "Cash".
			return (this.Index + " " + this.Name).Trim();
		}
	}

	public class TabWorkpaper
	{
		[Reference]
		public WorkpaperGuid WorkpaperGuid { get; set; }
		public string Name { get; set; }
		public string Index { get; set; }
		public override string ToString()
		{
			// Same label rule as tabs, so a workpaper and its tab read alike.
			return (this.Index + " " + this.Name).Trim();
		}
	}

	public class TabUpdateRequestDto
	{
		[Reference]
		public FileRoomGuid FileRoomGuid { get; set; }
		[Reference]
		public BinderGuid BinderGuid { get; set; }
		[Reference]
		public TabGuid TabGuid { get; set; }
		public string Index { get; set; }
		public string Name { get; set; }
	}
}
