/*
 * Creates a binder by running four inserts on the admin connection inside one transaction: the
 * main Binder row, a Bin_Binder row linking it to the currently active bin, a short Binder row
 * inside that bin's own database, and a Binder_Staff_Assigned row for the creator. The active bin
 * is read before the transaction starts, through a query object built in the constructor around
 * DataContext.Instance rather than the injected factory. If any insert fails, all four are rolled
 * back and the exception is rethrown. RequestResult.Completed is returned only after the commit
 * succeeds.
 */
using System;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Helpers;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Binder
{
    /// <summary>
    /// Every value written comes from request.DataModel, except the bin identity and the
    /// server-side GETUTCDATE() timestamps.
    /// </summary>
    public class CreateBinderDataRequestHandler : IRequestHandler<CreateBinderDataRequest>
    {
        /// <summary>
        /// Called once per Handle call; the context it returns is disposed when that call ends, so
        /// no connection outlives a request.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;
        /// <summary>
        /// Used only to find the active bin; it reads through its own context source, not through
        /// _dataContextFactory.
        /// </summary>
        private readonly IBinDataQueries _binDataQueries;

        public CreateBinderDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
            // The query object is created once here and reused by every Handle call on this
            // instance.
            _binDataQueries = new BinDataQueries(() => DataContext.Instance);
        }

        /// <summary>
        /// The `as` cast turns an object of any other type into null, which fails at the first read
        /// of request.DataModel inside the try, so the transaction is rolled back and the exception
        /// propagates.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle(request as CreateBinderDataRequest);
        }

        public RequestResult Handle(CreateBinderDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                var connection = context.GetAdminConnection();
                // Thrown before the bin lookup or any transaction, so nothing has been written at
                // this point.
                if (connection == null) throw new Exception("unable to acquire db connection");

                // This read happens before the transaction and is not enlisted in it; if it
                // returns null, the later bin.BinGuid read throws inside the try and causes a
                // rollback.
                BinDataModel bin = _binDataQueries.GetActiveBin();

                // Each command below sets command.Transaction to this transaction, because
                // SqlClient rejects a command on a connection that has a pending local transaction
                // unless the command is enlisted in it.
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // The column list and the VALUES list match one to one, in order, by
                            // name, and each placeholder has an AddWithValue call below, so adding
                            // a column means three matching edits.
                            command.CommandText = @"
INSERT INTO Binder (bid, lfrguid, pybid, clnt, rfbndguid, bndtemplateguid, cfrid, bndindex, name, title, bndtype, periodseqtypeid, yedate, begdate, enddate, periodnum, chrgcode, status, pwd, 
    consolid, writeup, permbinder, leadpartner, dtcreated, createdby, dtdeliv, dtarchived, archivedby, archivedlocation, archivedfilename, dtfinalized, finalizedby, dbflag, lastchangeddate, 
    firmguid, location, destCFR, finalizeversion, converteddate, lastchangeddateDestCFR, lastchangeddateNewCFR, dbflagex, FinancialStatmtsSubmitDate, DCDPeriodStartDateTypeID, DCDPeriodDays, 
    RetentionPeriodStartDateTypeID, RetentionPeriodYears, DateOfReport, ReportReleaseDate, DCD, DCDOverridden, RetentionPeriodEndDate, RetentionOverridden, DCDRLastChangedDate, CustomStatus)

VALUES(@bid, @lfrguid, @pybid, @clnt, @rfbndguid, @bndtemplateguid, @cfrid, @bndindex, @name, @title, @bndtype, @periodseqtypeid, @yedate, @begdate, @enddate, @periodnum, @chrgcode, @status, 
    @pwd, @consolid, @writeup, @permbinder, @leadpartner, @dtcreated, @createdby, @dtdeliv, @dtarchived, @archivedby, @archivedlocation, @archivedfilename, @dtfinalized, @finalizedby, @dbflag, 
    @lastchangeddate, @firmguid, @location, @destCFR, @finalizeversion, @converteddate, @lastchangeddateDestCFR, @lastchangeddateNewCFR, @dbflagex, @FinancialStatmtsSubmitDate, 
    @DCDPeriodStartDateTypeID, @DCDPeriodDays, @RetentionPeriodStartDateTypeID, @RetentionPeriodYears, @DateOfReport, @ReportReleaseDate, @DCD, @DCDOverridden, @RetentionPeriodEndDate, 
    @RetentionOverridden, @DCDRLastChangedDate, @CustomStatus)";
                            command.Transaction = transaction;
                            // AddWithValue infers each SQL type from the .NET value it is given,
                            // so the types of the DataModel properties decide how each column is
                            // sent.
                            command.Parameters.AddWithValue("@bid", request.DataModel.bid);
                            command.Parameters.AddWithValue("@lfrguid", request.DataModel.lfrguid);
                            command.Parameters.AddWithValue("@pybid", request.DataModel.pybid);
                            command.Parameters.AddWithValue("@clnt", request.DataModel.clnt);
                            command.Parameters.AddWithValue("@rfbndguid", request.DataModel.rfbndguid);
                            command.Parameters.AddWithValue("@bndtemplateguid", request.DataModel.bndtemplateguid);
                            command.Parameters.AddWithValue("@cfrid", request.DataModel.cfrid);
                            command.Parameters.AddWithValue("@bndindex", request.DataModel.bndindex);
                            command.Parameters.AddWithValue("@name", request.DataModel.name);
                            command.Parameters.AddWithValue("@title", request.DataModel.title);
                            command.Parameters.AddWithValue("@bndtype", request.DataModel.bndtype);
                            command.Parameters.AddWithValue("@periodseqtypeid", request.DataModel.periodseqtypeid);
                            command.Parameters.AddWithValue("@yedate", request.DataModel.yedate);
                            command.Parameters.AddWithValue("@begdate", request.DataModel.begdate);
                            command.Parameters.AddWithValue("@enddate", request.DataModel.enddate);
                            command.Parameters.AddWithValue("@periodnum", request.DataModel.periodnum);
                            command.Parameters.AddWithValue("@chrgcode", request.DataModel.chrgcode);
                            command.Parameters.AddWithValue("@status", request.DataModel.status);
                            command.Parameters.AddWithValue("@pwd", request.DataModel.pwd);
                            command.Parameters.AddWithValue("@consolid", request.DataModel.consolid);
                            command.Parameters.AddWithValue("@writeup", request.DataModel.writeup);
                            command.Parameters.AddWithValue("@permbinder", request.DataModel.permbinder);
                            command.Parameters.AddWithValue("@leadpartner", request.DataModel.leadpartner);
                            command.Parameters.AddWithValue("@dtcreated", request.DataModel.dtcreated);
                            command.Parameters.AddWithValue("@createdby", request.DataModel.createdby);
                            command.Parameters.AddWithValue("@dtdeliv", request.DataModel.dtdeliv);
                            command.Parameters.AddWithValue("@dtarchived", request.DataModel.dtarchived);
                            command.Parameters.AddWithValue("@archivedby", request.DataModel.archivedby);
                            command.Parameters.AddWithValue("@archivedlocation", request.DataModel.archivedlocation);
                            command.Parameters.AddWithValue("@archivedfilename", request.DataModel.archivedfilename);
                            command.Parameters.AddWithValue("@dtfinalized", request.DataModel.dtfinalized);
                            command.Parameters.AddWithValue("@finalizedby", request.DataModel.finalizedby);
                            command.Parameters.AddWithValue("@dbflag", request.DataModel.dbflag);
                            command.Parameters.AddWithValue("@lastchangeddate", request.DataModel.lastchangeddate);
                            command.Parameters.AddWithValue("@firmguid", request.DataModel.firmguid);
                            command.Parameters.AddWithValue("@location", request.DataModel.location);
                            command.Parameters.AddWithValue("@destCFR", request.DataModel.destCFR);
                            command.Parameters.AddWithValue("@finalizeversion", request.DataModel.finalizeversion);
                            // Only converteddate goes through SqlCommandExtentions.ToDb before it
                            // is bound; every other property is passed exactly as it is.
                            command.Parameters.AddWithValue("@converteddate", SqlCommandExtentions.ToDb(request.DataModel.converteddate));
                            command.Parameters.AddWithValue("@lastchangeddateDestCFR", request.DataModel.lastchangeddateDestCFR);
                            command.Parameters.AddWithValue("@lastchangeddateNewCFR", request.DataModel.lastchangeddateNewCFR);
                            command.Parameters.AddWithValue("@dbflagex", request.DataModel.dbflagex);
                            command.Parameters.AddWithValue("@FinancialStatmtsSubmitDate", request.DataModel.FinancialStatmtsSubmitDate);
                            command.Parameters.AddWithValue("@DCDPeriodStartDateTypeID", request.DataModel.DCDPeriodStartDateTypeID);
                            command.Parameters.AddWithValue("@DCDPeriodDays", request.DataModel.DCDPeriodDays);
                            command.Parameters.AddWithValue("@RetentionPeriodStartDateTypeID", request.DataModel.RetentionPeriodStartDateTypeID);
                            command.Parameters.AddWithValue("@RetentionPeriodYears", request.DataModel.RetentionPeriodYears);
                            command.Parameters.AddWithValue("@DateOfReport", request.DataModel.DateOfReport);
                            command.Parameters.AddWithValue("@ReportReleaseDate", request.DataModel.ReportReleaseDate);
                            command.Parameters.AddWithValue("@DCD", request.DataModel.DCD);
                            command.Parameters.AddWithValue("@DCDOverridden", request.DataModel.DCDOverridden);
                            command.Parameters.AddWithValue("@RetentionPeriodEndDate", request.DataModel.RetentionPeriodEndDate);
                            command.Parameters.AddWithValue("@RetentionOverridden", request.DataModel.RetentionOverridden);
                            command.Parameters.AddWithValue("@DCDRLastChangedDate", request.DataModel.DCDRLastChangedDate);
                            command.Parameters.AddWithValue("@CustomStatus", request.DataModel.CustomStatus);
                            
                            // Inserts the main Binder row first; the three inserts that follow
                            // reuse its bid and lfrguid.
                            command.ExecuteNonQuery();
                        }
                        
                        using (var command = connection.CreateCommand())
                        {
                            // Links the new binder to the active bin, with the timestamp taken
                            // from the server clock and DBFlag fixed at 0.
                            command.CommandText = @"
INSERT INTO Bin_Binder (Bid, BinGuid, LfrGuid, CreateDateTime, DBFlag)
VALUES(@Bid, @BinGuid, @LfrGuid, GETUTCDATE(), 0)";
                            
                            command.Transaction = transaction;
                            command.Parameters.AddWithValue("@Bid", request.DataModel.bid);
                            // The bin found before the transaction began supplies the link, so
                            // every binder created by this handler is attached to whichever bin
                            // was active at that moment.
                            command.Parameters.AddWithValue("@BinGuid", bin.BinGuid);
                            command.Parameters.AddWithValue("@LfrGuid", request.DataModel.lfrguid);

                            command.ExecuteNonQuery();
                        }
                        
                        using (var command = connection.CreateCommand())
                        {
                            // A database name cannot be passed as a parameter, so it is placed in
                            // the SQL text as a bracketed identifier; doubling each ']' keeps the
                            // name inside the brackets, for example a]b becomes [a]]b]. The '..'
                            // form uses the default schema of that database, and the four date
                            // columns are all filled with the server's UTC time.
                            string sql = $@"
INSERT INTO [{bin.BinDBName?.Replace("]", "]]")}]..Binder (bid, lfrguid, lastchangeddate, DateOfReport, DCD, RetentionPeriodEndDate)

VALUES(@bid, @lfrguid, GETUTCDATE(), GETUTCDATE(), GETUTCDATE(), GETUTCDATE())";
                            
                            command.CommandText = sql;
                            
                            command.Transaction = transaction;
                            command.Parameters.AddWithValue("@bid", request.DataModel.bid);
                            command.Parameters.AddWithValue("@lfrguid", request.DataModel.lfrguid);

                            // This insert targets a second database on the same connection and
                            // still runs inside the same transaction, so it is rolled back
                            // together with the others.
                            command.ExecuteNonQuery();
                        }
                        
                        using (var command = connection.CreateCommand())
                        {
                            // Assigns the new binder to one staff member, with a fixed dbflag
                            // value of 64.
                            command.CommandText = @"
INSERT INTO Binder_Staff_Assigned (Bid, StaffGuid, lastchangeddate, dbflag)
VALUES(@Bid, @StaffGuid, GETUTCDATE(), 64)";

                            command.Transaction = transaction;
                            command.Parameters.AddWithValue("@Bid", request.DataModel.bid);
                            // The creator's createdby value is used as StaffGuid, so whoever
                            // created the binder becomes its first assigned staff member.
                            command.Parameters.AddWithValue("@StaffGuid", request.DataModel.createdby);

                            command.ExecuteNonQuery();
                        }
                        // Reached only after all four inserts have succeeded; nothing becomes
                        // permanent before this point.
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        // Undoes every insert made so far; the bare `throw;` then rethrows the
                        // original exception with its stack trace unchanged.
                        transaction.Rollback();
                        throw;
                    }
                }
            }
            // Failures never reach this line, because they leave Handle as exceptions; a returned
            // result always means the commit happened.
            return RequestResult.Completed;
        }
    }
}
