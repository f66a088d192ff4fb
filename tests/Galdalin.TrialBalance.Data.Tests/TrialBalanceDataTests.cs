using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;
using Galdalin.TrialBalance.Data.Helpers;
using Galdalin.TrialBalance.Data.Queries.Aoptx;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.RequestHandlers;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Data.Requests.WM.Workpapers;
using Galdalin.TrialBalance.Data.DataModels.WmBin;
using Galdalin.TrialBalance.Data.Queries.WmBin;
using Galdalin.TrialBalance.Infrastructure;
using Xunit;

namespace Galdalin.TrialBalance.Data.Tests
{
    public class TrialBalanceDataTests
    {
        private sealed class RecordingTbviewCommands : ITbviewDataCommands
        {
            public TbviewDeleteDataRequest Deleted;
            public void Add(TbviewAddDataRequest request) { }
            public void AddWithId(TbviewAddDataRequest request) { }
            public void Update(TbviewUpdateDataRequest request) { }
            public void Delete(TbviewDeleteDataRequest request) { Deleted = request; }
        }

        private sealed class SingleHandlerFactory : IRequestHandlerFactory
        {
            private readonly IRequestHandler _handler;
            public SingleHandlerFactory(IRequestHandler handler) { _handler = handler; }
            public IRequestHandler CreateRequestHandler(Type requestType) { return _handler; }
        }

        // The job: a data request sent through the request sink reaches its handler, which runs the data command and
        // reports the request completed.
        [Fact]
        public void DeleteViewRequestThroughSinkRunsCommandAndCompletes()
        {
            var commands = new RecordingTbviewCommands();
            var sink = new RequestSink(new SingleHandlerFactory(new TbviewDeleteDataRequestHandler(commands)));
            var request = new TbviewDeleteDataRequest { TrialBalanceId = 7, TbviewIntId = 3 };

            Assert.Equal(RequestResult.Completed, sink.Handle(request));
            Assert.Same(request, commands.Deleted);
        }

        private sealed class NoSignOffQueries : IWorkpaperSignOffDataQueries
        {
            public List<DocSignOffDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
            {
                return new List<DocSignOffDataModel>();
            }
        }

        // A workpaper with no sign-offs yet loads as an empty, successful result.
        [Fact]
        public void SignOffsOfAWorkpaperWithNoneLoadSucceeded()
        {
            var request = new GetWorkpaperSignOffsDataRequest
            {
                FileRoomGuid = new FileRoomGuid(Guid.NewGuid()),
                BinderGuid = new BinderGuid(Guid.NewGuid()),
                WorkpaperGuid = new WorkpaperGuid(Guid.NewGuid())
            };

            new GetWorkpaperSignOffsDataRequestHandler(new NoSignOffQueries()).Handle(request);

            Assert.True(request.Results.Succeeded);
            Assert.Empty(request.Results.SignOffs);
        }

        [Fact]
        public void HandlerRejectsRequestOfAnotherType()
        {
            var handler = new TbviewDeleteDataRequestHandler(new RecordingTbviewCommands());
            Assert.Throws<ArgumentOutOfRangeException>(() => handler.Handle(new TbviewAddDataRequest()));
        }

        [Theory]
        [InlineData(typeof(ColumnAddDataRequest), typeof(ColumnAddDataRequestHandler))]
        [InlineData(typeof(TbviewDeleteDataRequest), typeof(TbviewDeleteDataRequestHandler))]
        [InlineData(typeof(string), null)]
        public void FactoryPicksHandlerByRequestTypeName(Type requestType, Type handlerType)
        {
            var handler = new DataRequestHandlerFactory().CreateRequestHandler(requestType);
            Assert.Equal(handlerType, handler?.GetType());
        }

        [Theory]
        [InlineData(1, 2015, "MELRILIX15")]
        [InlineData(2, 2005, "FastTax5")]
        [InlineData(4, 2019, "Can")]
        [InlineData(9, 2015, null)]
        public void AoptxTableNameFollowsVendorAndYear(short vendorId, int year, string expected)
        {
            var vendorYear = new TaxVendorYearDataModel { AoptxVendorId = vendorId, Year = year };
            Assert.Equal(expected, AoptxDataQueries.GetAoptxTableName(vendorYear));
        }

        [Fact]
        public void JsonWriterSeparatesRowsAndWritesNullWithoutReader()
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Rows.Add(1);
            table.Rows.Add(2);
            var sb = new StringBuilder();
            JsonTableWriter.WriteTableToJson(table.CreateDataReader(), sb);
            var nl = Environment.NewLine;
            Assert.Equal("{\"Rows\":[" + nl + "{\"Id\":1}," + nl + "{\"Id\":2}]}", sb.ToString());

            var empty = new StringBuilder();
            JsonTableWriter.WriteTableToJson(null, empty);
            Assert.Equal("null", empty.ToString());
        }

        // A cell read as a nullable number gives the cell's value, by column name and by position.
        [Fact]
        public void CellAsNullableTypeReadsTheValue()
        {
            var table = new DataTable();
            table.Columns.Add("Sequence", typeof(int));
            var row = table.Rows.Add(5);

            Assert.Equal(5, row.CellAs<int?>("Sequence"));
            Assert.Equal(5, row.CellAs<int?>(0));
        }

        // A data context whose bin connection was never opened, as when the bin database cannot be reached.
        private sealed class UnopenedBinContext : RealProxy
        {
            public UnopenedBinContext() : base(typeof(ISQLTBDataContext)) { }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = call.MethodName == "GetBinConnection" ? new SqlConnection() : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        // A balance query that fails reaches the link evaluator, which shows #VALUE!, instead of passing for a zero
        // balance that would silently enter the cell's total.
        [Fact]
        public void BalanceQueryThatFailsIsNotReportedAsZero()
        {
            var queries = new TbLinkDataQueries(() => (ISQLTBDataContext)new UnopenedBinContext().GetTransparentProxy());
            var trialBalance = new Galdalin.TrialBalance.Data.DataModels.TbAdmin.TrialBalanceDataModel { TrialBalanceIntId = 1 };

            Assert.ThrowsAny<InvalidOperationException>(() => queries.GetAccountTypeBalance(trialBalance, 1, "A", 1, null, null));
            Assert.ThrowsAny<InvalidOperationException>(() => queries.GetAccountImportedBalance(trialBalance, "1000", 1));
        }
    }
}
