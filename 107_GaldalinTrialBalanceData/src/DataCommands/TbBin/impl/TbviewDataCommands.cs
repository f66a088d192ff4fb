/*
 * Writes trial balance view rows through stored procedures: insertion with a server-assigned or a
 * caller-given view id, renaming and deletion. Every method follows the same path: a fresh data
 * context from the injected factory, a TbviewDataModel built from the request, a command created
 * on the connection the context's GetBinConnection returns for that model, its parameters, then
 * ExecuteNonQuery. The context and command are disposed at the end of each call, so the only thing
 * the methods share is the factory.
 */
namespace Galdalin.TrialBalance.Data.DataCommands.TbBin.impl
{
    using System.Data.SqlClient;
    using Galdalin.TrialBalance.Data.DataModels.TbBin;
    using Galdalin.TrialBalance.Data.Requests;
    using System.Data;
    using System;

    public class TbviewDataCommands : ITbviewDataCommands
    {
        /// <summary>
        /// Called once per method call, so each call gets its own context, which the using block
        /// then disposes.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;
        /// <summary>
        /// Both Add and AddWithId send this as the do-not-delete flag, so every view they create
        /// gets "F" there.
        /// </summary>
        private string DefaultDoNotDeleteFlg = "F";

        public TbviewDataCommands(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Inserts a view and writes the id the procedure assigns back into request.TbviewIntId, so
        /// the caller reads the new id from the same request object it passed in.
        /// </summary>
        public void Add(TbviewAddDataRequest request)
        {
            using (var dataContext = _dataContextFactory())
            {
                // The model carries the trial balance id that GetBinConnection receives, and the
                // same values then feed the procedure parameters.
                var dataModel = new TbviewDataModel()
                {
                    TrialBalanceIntId = request.TrialBalanceId,
                    Name = request.Name
                };
                using (SqlCommand command = dataContext.GetBinConnection(dataModel).CreateCommand())
                {
                    command.CommandText = "USP_TB_Bin_ViewListIns";
                    command.CommandType = CommandType.StoredProcedure;

                    command.Parameters.AddWithValue("@i_iTrialBalanceIntId", dataModel.TrialBalanceIntId);
                    command.Parameters.AddWithValue("@i_sName", dataModel.Name);
                    command.Parameters.AddWithValue("@i_cDoNotDeleteFlg", DefaultDoNotDeleteFlg);

                    // The output parameter is created through the generic API and typed Int16, so
                    // after execution its value is a boxed short.
                    var outputParameter = command.CreateParameter();
                    command.Parameters.Add(outputParameter);
                    outputParameter.ParameterName = "@o_iViewIntID";
                    outputParameter.Direction = ParameterDirection.Output;
                    outputParameter.DbType = DbType.Int16;

                    command.ExecuteNonQuery();

                    // Valid only after ExecuteNonQuery has run; the unboxing cast to short matches
                    // the Int16 DbType set above, and a different boxed type would throw here.
                    request.TbviewIntId = (short) outputParameter.Value;
                }
            }
        }

        /// <summary>
        /// Unlike Add, the view id comes from the caller and goes to a separate procedure, so
        /// nothing is read back into the request.
        /// </summary>
        public void AddWithId(TbviewAddDataRequest request)
        {
            using (var dataContext = _dataContextFactory())
            {
                var dataModel = new TbviewDataModel()
                {
                    TrialBalanceIntId = request.TrialBalanceId,
                    TbviewIntId = request.TbviewIntId,
                    Name = request.Name
                };
                using (SqlCommand command = dataContext.GetBinConnection(dataModel).CreateCommand())
                {
                    command.CommandText = "USP_TB_Bin_ConsViewListIns";
                    command.CommandType = CommandType.StoredProcedure;

                    command.Parameters.AddWithValue("@i_iTrialBalanceIntId", dataModel.TrialBalanceIntId);
                    command.Parameters.AddWithValue("@i_iViewIntID", dataModel.TbviewIntId);
                    command.Parameters.AddWithValue("@i_sName", dataModel.Name);
                    command.Parameters.AddWithValue("@i_cDoNotDeleteFlg", DefaultDoNotDeleteFlg);

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Renames the view identified by the trial balance id and view id pair.
        /// </summary>
        public void Update(TbviewUpdateDataRequest request)
        {
            using (var dataContext = _dataContextFactory())
            {
                var dataModel = new TbviewDataModel()
                {
                    TrialBalanceIntId = request.TrialBalanceId,
                    TbviewIntId = request.TbviewIntId,
                    Name = request.Name
                };
                using (SqlCommand command = dataContext.GetBinConnection(dataModel).CreateCommand())
                {
                    command.CommandText = "USP_TB_Bin_ViewListUpd";
                    command.CommandType = CommandType.StoredProcedure;

                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", dataModel.TrialBalanceIntId);
                    command.Parameters.AddWithValue("@i_iViewIntID", dataModel.TbviewIntId);
                    command.Parameters.AddWithValue("@i_sName", dataModel.Name);
                    // The name change flag is always "T", sent as a char, so every call marks the
                    // name as changed.
                    command.Parameters.AddWithValue("@i_cName_ChgFlg", Convert.ToChar("T"));

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Only the two ids identify the row, so Name is left unset on the model.
        /// </summary>
        public void Delete(TbviewDeleteDataRequest request)
        {
            using (var dataContext = _dataContextFactory())
            {
                var dataModel = new TbviewDataModel()
                {
                    TrialBalanceIntId  = request.TrialBalanceId,
                    TbviewIntId = request.TbviewIntId
                };
                using (SqlCommand command = dataContext.GetBinConnection(dataModel).CreateCommand())
                {
                    command.CommandText = "USP_TB_Bin_ViewListDel";
                    command.CommandType = CommandType.StoredProcedure;

                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", dataModel.TrialBalanceIntId);
                    command.Parameters.AddWithValue("@i_iViewIntID", dataModel.TbviewIntId);

                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
