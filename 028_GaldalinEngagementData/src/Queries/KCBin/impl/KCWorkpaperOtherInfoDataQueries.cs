using System;
using System.Data;
using System.Data.SqlClient;


namespace Galdalin.Engagement.Data.Queries.KCBin.impl
{
    /// <summary>
    /// The class provides method for retrieving KcWorkpaper OtherInfo based on KCBinerGuid and WorkpaperGuid.
    /// </summary>
    public class KCWorkpaperOtherInfoDataQueries : IKCWorkpaperOtherInfoDataQueries
    {
        /// <summary>
        /// The dataContext factory.
        /// </summary>
        private readonly Func<ISqlDataContext> dataContextFactory;

        /// <summary>
        /// Initializes new instance.
        /// </summary>
        /// <param name="dataContextFactory">The <see cref="ISqlDataContext"/> factory.</param>
        public KCWorkpaperOtherInfoDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            this.dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Gets the kc Workpaper OtherInfo.
        /// </summary>
        /// <param name="binderGuid">The binder guid.</param>
        /// <param name="workPaperGuid">The work paper guid.</param>
        /// <returns>The Workpaper information.</returns>
        public string GetKcWorkpaperOtherInfo(Guid? binderGuid, Guid? workPaperGuid)
        {
            // Empty string is the result both when either guid is missing and when the procedure
            // leaves the output null, because Convert.ToString turns DBNull into an empty string.
            string workPaperOtherInfo = string.Empty;
            if (!binderGuid.HasValue || !workPaperGuid.HasValue)
            {
                return workPaperOtherInfo;
            }

            using (ISqlDataContext context = this.dataContextFactory())
            {
                SqlConnection connection = context.GetKCBinConnection(binderGuid.Value);
                // Here a missing connection is an error, unlike the workpaper queries, which
                // return empty results.
                if (connection == null)
                    throw new Exception("unable to acquire db connection");
                using (SqlCommand cmd = new SqlCommand("BinderData.USP_KC_Bin_GetWorkpaperOtherInfo", connection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@i_KCBinderGuid", binderGuid.Value);
                    cmd.Parameters.AddWithValue("@i_WorkpaperGuid", workPaperGuid.Value);
                    // Size -1 declares the output as nvarchar(max), so long text is not cut off at
                    // a fixed length.
                    cmd.Parameters.Add(new SqlParameter("@i_WorkpaperOtherInfo", SqlDbType.NVarChar, -1)
                    {
                        Direction = ParameterDirection.Output,
                    });
                    cmd.ExecuteNonQuery();

                    // The output value is readable only after ExecuteNonQuery completes, so this
                    // read must follow the call.
                    workPaperOtherInfo = Convert.ToString(cmd.Parameters["@i_WorkpaperOtherInfo"].Value);
                }
            }
            return workPaperOtherInfo;
        }
    }
}
