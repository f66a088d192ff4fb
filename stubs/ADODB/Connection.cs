// Stands in for ADODB.Connection and ADODB.Command (Microsoft ActiveX Data Objects 2.x interop). No OLE DB
// provider exists here, so Open fails as ADO does when its provider is not installed, and a command on a closed
// connection fails as ADO's does.
using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    internal static class AdoErrors
    {
        /// <summary>A collection item by ordinal or by name (names compare without regard to case, as in ADO).</summary>
        internal static T Item<T>(System.Collections.Generic.List<T> items, object index, Func<T, string> nameOf)
        {
            if (index is string name)
            {
                var found = items.Find(item => string.Equals(nameOf(item), name, StringComparison.OrdinalIgnoreCase));
                if (found == null)
                {
                    throw ItemNotFound();
                }
                return found;
            }
            int ordinal = Convert.ToInt32(index);
            if (ordinal < 0 || ordinal >= items.Count)
            {
                throw ItemNotFound();
            }
            return items[ordinal];
        }

        internal static COMException ProviderNotFound()
        {
            return new COMException("Provider cannot be found. It may not be properly installed.", unchecked((int)0x800A0E7A));
        }

        internal static COMException ConnectionClosed()
        {
            return new COMException("The connection cannot be used to perform this operation. It is either closed or invalid in this context.", unchecked((int)0x800A0E7D));
        }

        internal static COMException ObjectClosed()
        {
            return new COMException("Operation is not allowed when the object is closed.", unchecked((int)0x800A0E78));
        }

        internal static COMException ItemNotFound()
        {
            return new COMException("Item cannot be found in the collection corresponding to the requested name or ordinal.", unchecked((int)0x800A0CC1));
        }
    }

    public class Connection
    {
        public string ConnectionString { get; set; } = string.Empty;
        public int CommandTimeout { get; set; } = 30;
        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseServer;
        public int State { get; private set; } = (int)ObjectStateEnum.adStateClosed;

        public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1)
        {
            if (!string.IsNullOrEmpty(ConnectionString))
            {
                this.ConnectionString = ConnectionString;
            }
            throw AdoErrors.ProviderNotFound();
        }

        public void Close()
        {
            if (State == (int)ObjectStateEnum.adStateClosed)
            {
                throw AdoErrors.ObjectClosed();
            }
            State = (int)ObjectStateEnum.adStateClosed;
        }
    }

    public class Command
    {
        public Connection ActiveConnection { get; set; }
        public string CommandText { get; set; } = string.Empty;
        public int CommandTimeout { get; set; } = 30;
        public CommandTypeEnum CommandType { get; set; } = CommandTypeEnum.adCmdUnspecified;
        public Parameters Parameters { get; }

        public Command()
        {
            Parameters = new Parameters(this);
        }

        public Recordset Execute(out object RecordsAffected, ref object Parameters, int Options = -1)
        {
            RecordsAffected = null;
            throw AdoErrors.ConnectionClosed();
        }
    }

    public class Parameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public int Attributes { get; set; }
    }

    public class Parameters
    {
        private readonly Command _command;
        private readonly System.Collections.Generic.List<Parameter> _items = new System.Collections.Generic.List<Parameter>();

        internal Parameters(Command command)
        {
            _command = command;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>By ordinal or by name (names compare without regard to case, as in ADO).</summary>
        public Parameter this[object Index]
        {
            get { return AdoErrors.Item(_items, Index, p => p.Name); }
        }

        /// <summary>Asks the provider for the procedure's parameters, which needs an open connection.</summary>
        public void Refresh()
        {
            if (_command.ActiveConnection == null || _command.ActiveConnection.State != (int)ObjectStateEnum.adStateOpen)
            {
                throw AdoErrors.ConnectionClosed();
            }
        }
    }
}
