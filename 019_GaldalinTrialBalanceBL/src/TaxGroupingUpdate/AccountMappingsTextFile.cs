/*
 * Writes account mappings as tab-separated rows to a temporary file whose Path comes from
 * SelfDeletingTempFile.
 */
using System;
using System.IO;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
	internal class AccountMappingsTextFile : SelfDeletingTempFile
	{
		internal AccountMappingsTextFile(string dir) : base(dir)
		{
			try
			{
			}
			catch
			{
				throw;
			}
		}

		internal void WriteFile(List<IAccountMapping> accountMappings)
		{
			try
			{
				// The writer opens in append mode, so calling WriteFile again adds rows after the
				// earlier ones instead of replacing them.
				using (TextWriter tw = new StreamWriter(this.Path, true))
				{
					foreach (IAccountMapping accountMapping in accountMappings)
					{
						WriteRow(accountMapping, tw);
					}
				}
			}
			catch
			{
				throw;
			}
		}
		internal bool WriteRow(IAccountMapping accountMapping, TextWriter tw)
		{
			try
			{
				tw.Write(FormatRow(accountMapping));
				return true;
			}
			catch
			{
				throw;
			}
		}

		internal static string FormatRow(IAccountMapping accountMapping)
		{
			try
			{
				// Each row holds the grouping list id, group index, subgroup index and account id
				// in that order, ended by Environment.NewLine.
				return string.Format(
					"{0}\t{1}\t{2}\t{3}{4}",
					accountMapping.GroupingListIntId,
					accountMapping.Grouping.GroupIndex,
					accountMapping.Grouping.SubgroupIndex,
					accountMapping.AccountIntId,
					Environment.NewLine
				);
			}
			catch
			{
				throw;
			}
		}

	}
}
