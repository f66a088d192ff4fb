/*
 * Overwrites one Binder row, matched on both bid and lfrguid, with every field of the request's
 * DataModel in a single UPDATE. Two audit timestamps move only when their watched columns change:
 * DCDRLastChangedDate follows the DCD and retention fields, and lastchangeddate follows the
 * descriptive and period fields. Handle builds the command, binds one parameter per column, swaps
 * null values for DBNull and executes it. The affected row count is ignored, so a request that
 * matches no row still returns Completed.
 */
using System;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Binder;

public class UpdateBinderDataRequestHandler(Func<ISqlDataContext> dataContextFactory) :
    IRequestHandler<UpdateBinderDataRequest>
{
    private readonly Func<ISqlDataContext> _dataContextFactory = dataContextFactory;

    /// <summary>
    /// Casts and forwards to the typed overload below.
    /// </summary>
    public RequestResult Handle(object request)
    {
        return Handle(request as UpdateBinderDataRequest);
    }

    /// <summary>
    /// The data context is disposed when the using block ends, after the command has run.
    /// </summary>
    public RequestResult Handle(UpdateBinderDataRequest request)
    {
        using (var dataContext = _dataContextFactory())
        {
            var connection = dataContext.GetAdminConnection();
            // Throws before any command is built when the context gives no admin connection.
            if(connection == null) throw new Exception("unable to acquire db connection");
            using (var updateCommand = connection.CreateCommand())
            {
                // SQL Server evaluates every right-hand side in SET against the row's values from
                // before the update, so the CASE comparisons see the old values even though the
                // same statement overwrites them. For example, changing only title moves
                // lastchangeddate and keeps DCDRLastChangedDate. Changing only DCD does the
                // reverse. Changing only cfrid moves neither, since cfrid is in no list. A <>
                // comparison involving NULL is not true, so a column going to or from NULL does
                // not by itself move a timestamp.
                updateCommand.CommandText = @"
UPDATE Binder SET 
    cfrid = @cfrid, clnt = @clnt, dtdeliv = @dtdeliv,
    bndindex = @bndindex, name = @name, title = @title, bndtype = @bndtype, periodseqtypeid = @periodseqtypeid, yedate = @yedate, begdate = @begdate, enddate = @enddate, 
    periodnum = @periodnum, chrgcode = @chrgcode, leadpartner = @leadpartner, dbflag = @dbflag, DCDPeriodStartDateTypeID = @DCDPeriodStartDateTypeID, 
    DCDPeriodDays = @DCDPeriodDays, RetentionPeriodStartDateTypeID = @RetentionPeriodStartDateTypeID, RetentionPeriodYears = @RetentionPeriodYears, DateOfReport = @DateOfReport, 
    ReportReleaseDate = @ReportReleaseDate, DCD = @DCD, DCDOverridden = @DCDOverridden, RetentionPeriodEndDate = @RetentionPeriodEndDate, RetentionOverridden = @RetentionOverridden, 
    CustomStatus = @CustomStatus, finalizedby = @finalizedby, 
    DCDRLastChangedDate = CASE WHEN (   DCDPeriodStartDateTypeID	    <> @DCDPeriodStartDateTypeID
								    OR  DCDPeriodDays			        <> @DCDPeriodDays
								    OR  RetentionPeriodStartDateTypeID	<> @RetentionPeriodStartDateTypeID
								    OR  RetentionPeriodYears		    <> @RetentionPeriodYears
								    OR  DateOfReport			        <> @DateOfReport
								    OR  ReportReleaseDate			    <> @ReportReleaseDate
								    OR  DCD					            <> @DCD
								    OR  DCDOverridden			        <> @DCDOverridden
								    OR  RetentionPeriodEndDate		    <> @RetentionPeriodEndDate
								    OR  RetentionOverridden			    <> @RetentionOverridden
						   	    )
						   	    THEN	GETUTCDATE()	
						   	    ELSE 	DCDRLastChangedDate
                        END,
    lastchangeddate = CASE WHEN (   bndindex	        <> @bndindex
								    OR  name			<> @name
								    OR  title	        <> @title
								    OR  bndtype		    <> @bndtype
								    OR  periodseqtypeid	<> @periodseqtypeid
								    OR  yedate			<> @yedate
								    OR  begdate			<> @begdate
								    OR  enddate			<> @enddate
                                    OR  periodnum		<> @periodnum
                                    OR  chrgcode		<> @chrgcode
                                    OR  leadpartner		<> @leadpartner
                                    OR  dbflag			<> @dbflag
                                    OR  CustomStatus	<> @CustomStatus
                                    OR  finalizedby     <> @finalizedby
                                    OR  clnt            <> @clnt
                                    OR  dtdeliv         <> @dtdeliv
						   	    )
						   	    THEN	GETUTCDATE()	
						   	    ELSE 	lastchangeddate
                        END
WHERE bid = @bid
AND lfrguid = @lfrguid";
            // AddWithValue infers each parameter's SQL type from the runtime value of the
            // DataModel property.
            updateCommand.Parameters.AddWithValue("@clnt", request.DataModel.clnt);
            updateCommand.Parameters.AddWithValue("@bid", request.DataModel.bid);
            updateCommand.Parameters.AddWithValue("@lfrguid", request.DataModel.lfrguid);
            updateCommand.Parameters.AddWithValue("@cfrid", request.DataModel.cfrid);
            updateCommand.Parameters.AddWithValue("@bndindex", request.DataModel.bndindex);
            updateCommand.Parameters.AddWithValue("@name", request.DataModel.name);
            updateCommand.Parameters.AddWithValue("@title", request.DataModel.title);
            updateCommand.Parameters.AddWithValue("@bndtype", request.DataModel.bndtype);
            updateCommand.Parameters.AddWithValue("@periodseqtypeid", request.DataModel.periodseqtypeid);
            updateCommand.Parameters.AddWithValue("@yedate", request.DataModel.yedate);
            updateCommand.Parameters.AddWithValue("@begdate", request.DataModel.begdate);
            updateCommand.Parameters.AddWithValue("@enddate", request.DataModel.enddate);
            updateCommand.Parameters.AddWithValue("@periodnum", request.DataModel.periodnum);
            updateCommand.Parameters.AddWithValue("@chrgcode", request.DataModel.chrgcode);
            updateCommand.Parameters.AddWithValue("@leadpartner", request.DataModel.leadpartner);
            updateCommand.Parameters.AddWithValue("@dtdeliv", request.DataModel.dtdeliv);
            updateCommand.Parameters.AddWithValue("@dbflag", request.DataModel.dbflag);
            updateCommand.Parameters.AddWithValue("@DCDPeriodStartDateTypeID", request.DataModel.DCDPeriodStartDateTypeID);
            updateCommand.Parameters.AddWithValue("@DCDPeriodDays", request.DataModel.DCDPeriodDays);
            updateCommand.Parameters.AddWithValue("@RetentionPeriodStartDateTypeID", request.DataModel.RetentionPeriodStartDateTypeID);
            updateCommand.Parameters.AddWithValue("@RetentionPeriodYears", request.DataModel.RetentionPeriodYears);
            updateCommand.Parameters.AddWithValue("@DateOfReport", request.DataModel.DateOfReport);
            updateCommand.Parameters.AddWithValue("@ReportReleaseDate", request.DataModel.ReportReleaseDate);
            updateCommand.Parameters.AddWithValue("@DCD", request.DataModel.DCD);
            updateCommand.Parameters.AddWithValue("@DCDOverridden", request.DataModel.DCDOverridden);
            updateCommand.Parameters.AddWithValue("@RetentionPeriodEndDate", request.DataModel.RetentionPeriodEndDate);
            updateCommand.Parameters.AddWithValue("@RetentionOverridden", request.DataModel.RetentionOverridden);
            updateCommand.Parameters.AddWithValue("@CustomStatus", request.DataModel.CustomStatus);
            updateCommand.Parameters.AddWithValue("@finalizedby", request.DataModel.finalizedby);
            // A parameter whose Value is null is not sent to the server, and the statement would
            // then fail for a missing parameter. DBNull.Value sends SQL NULL instead.
            foreach (SqlParameter parameter in updateCommand.Parameters)
            {
                if (parameter.Value == null) parameter.Value = DBNull.Value;
            }
            // The rows-affected result is not checked.
            updateCommand.ExecuteNonQuery();
            }
            return RequestResult.Completed;
        }
    }
}
