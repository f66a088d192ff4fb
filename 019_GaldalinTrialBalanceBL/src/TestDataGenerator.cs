/*
 * Static helpers that build predictable sample data: lists of fresh GUIDs, numbered strings,
 * ordered dictionaries, and DataTables or DataSets with fixed string columns. The dictionary
 * builder draws its values from the string-list builder, and the workpaper list builder wraps the
 * GUID-list builder. The ID/Name DataSet builder wraps the ID/Name table builder. In every
 * count-driven builder the loop does not run when count is zero or negative, so the result is
 * empty.
 */
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System;
using System.Linq;

namespace Galdalin.TrialBalance.BL
{
    public static class TestDataGenerator
    {
        public static List<Guid> GenerateGuidList(int count)
        {
            var list = new List<Guid>();

            for (var i = 0; i < count; i++)
            {
                list.Add(Guid.NewGuid());
            }

            return list;
        }

        public static List<string> GenerateStringList(int count)
        {
            var list = new List<string>();

            for (var i = 0; i < count; i++)
            {
                // Numbering starts at one, so count 3 gives "item_1", "item_2", "item_3".
                list.Add($"item_{i + 1}");
            }

            return list;
        }

        public static WorkpaperGuidList GenerateWorkpaperGuidList(int count)
        {
            var list = new WorkpaperGuidList(new string[0]);

            // Each new Guid goes through WorkpaperGuid's explicit conversion before it is
            // appended.
            list.AddRange(GenerateGuidList(count).Select(guid => (WorkpaperGuid)guid));

            return list;
        }

        public static OrderedDictionary GenerateOrderedDictionary(int count)
        {
            var dictionary = new OrderedDictionary();
            var i = 0;

            foreach (var item in GenerateStringList(count))
            {
                // Keys count from zero while values count from one, so count 2 yields "0"→"item_1"
                // and "1"→"item_2".
                dictionary.Add((i++).ToString(), item);
            }

            return dictionary;
        }

        public static DataSet GenerateIDNameDataSet(int count)
        {
            var table = GenerateIDNameDataTable(count);

            // The table is the DataSet's only table, so callers find it at Tables[0].
            var dataSet = new DataSet { Tables = { table } };

            return dataSet;
        }

        public static DataTable GenerateIDNameDataTable(int count)
        {
            var table = new DataTable();

            table.Columns.Add("ID", typeof(string));
            table.Columns.Add("Name", typeof(string));

            // Row i holds "ID_i" and "Name_i", so count 2 produces ("ID_1","Name_1") and
            // ("ID_2","Name_2").
            for (int i = 1; i <= count; i++)
            {
                var id = $"ID_{i}";
                var name = $"Name_{i}";

                table.Rows.Add(id, name);
            }

            return table;
        }

        public static DataSet GetTBTypeDataSet(string tbType)
        {
            var table = new DataTable();

            table.Columns.Add("Type", typeof(string));

            table.Rows.Add(tbType);

            var dataSet = new DataSet { Tables = { table } };

            return dataSet;
        }
    }
}
