/*
 * Exposes tickmark storage by forwarding calls to a COM object that the constructor creates from a
 * ProgID. Every property and method after the constructor passes its arguments through unchanged,
 * apart from the null mapping in TickmarkNameIsUsed, and returns the COM result. Because the
 * wrapper is dynamic, a mismatch with the COM members shows up only at runtime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Xml.Serialization;
namespace Galdalin.TrialBalance.BL.Tickmarks
{
    internal class TickmarkData64Bit : ITickmarkData
    {
        /// <summary>
        /// Late-bound reference: each member access is resolved at runtime, and its result is
        /// converted to the calling member's declared return type.
        /// </summary>
        readonly dynamic _comTickmarkWrapper;

        public TickmarkData64Bit()
        {
            // GetTypeFromProgID returns null for an unregistered ProgID, and CreateInstance then
            // throws ArgumentNullException.
            _comTickmarkWrapper = Activator.CreateInstance(Type.GetTypeFromProgID("Galdalin.TrialBalance.ComServer32.TickmarkData"));
        }

        public string TickmarkDatabaseDirectory
        {
            get { return _comTickmarkWrapper.TickmarkDatabaseDirectory; }
        }

        public string TickmarkMdbPath
        {
            get { return _comTickmarkWrapper.TickmarkMdbPath; }
        }

        public List<TickmarkDataModel> AllTickmarks()
        {
            // The COM call yields one serialized string per tickmark, and each string is
            // deserialized in array order.
            return ((string[])_comTickmarkWrapper.AllTickmarks())
                .Select(t => (TickmarkDataModel)t.Deserialize(typeof(TickmarkDataModel)))
                .ToList();
        }

        public int InsertNewTickmark(int tickmarkId, string name, string description, string filename)
        {
            return _comTickmarkWrapper.InsertNewTickmark(tickmarkId, name, description, filename);
        }

        public int UpdateTickmark(int tickmarkId, string name, string description, string filename)
        {
            return _comTickmarkWrapper.UpdateTickmark(tickmarkId, name, description, filename);
        }

        public int DeleteTickmark(int tickmarkId)
        {
            return _comTickmarkWrapper.DeleteTickmark(tickmarkId);
        }

        public int NewTickmarkId()
        {
            return _comTickmarkWrapper.NewTickmarkId();
        }

        public bool TickmarkExists(int tickmarkId)
        {
            return _comTickmarkWrapper.TickmarkExists(tickmarkId);
        }

        public bool TickmarkNameIsUsed(int? excludeTickmarkId, string name)
        {
            // The COM side takes a plain int, so a null exclusion is sent as -1.
            return _comTickmarkWrapper.TickmarkNameIsUsed(excludeTickmarkId ?? -1, name);
        }

        public bool ShowIndexColumnExists()
        {
            return _comTickmarkWrapper.ShowIndexColumnExists();
        }

        public void AddShowIndexColumn()
        {
            _comTickmarkWrapper.AddShowIndexColumn();
        }

        public bool SchemaIsValid(string tickmarkMdbPath)
        {
            return _comTickmarkWrapper.SchemaIsValid(tickmarkMdbPath);
        }
    }
}
