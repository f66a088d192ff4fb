/*
 * Lists, adds, updates and deletes the column models of a trial balance, and adds or removes a
 * column as a subsidiary source column. Every write takes a single ColumnDataModel.
 */
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.CommonLibrary;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IColumnDataQueries
    {
        List<ColumnDataModel> GetAll(TrialBalanceDataModel trialBalance);

        void Add(ColumnDataModel column);

        void Update(ColumnDataModel column);

        void Delete(ColumnDataModel column);

        void AddSubsidiarySourceColumn(ColumnDataModel model);

        void DeleteSubsidiarySourceColumn(ColumnDataModel model);
    }
}
