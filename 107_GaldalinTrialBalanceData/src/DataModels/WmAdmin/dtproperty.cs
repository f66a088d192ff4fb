/*
 * Stores one property entry: an integer id, a nullable object id, a property name, two string
 * values, a byte array and a version number. Each member is a plain pass-through to its private
 * field.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Recording;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    /// <summary>
    /// dtproperty class
    /// </summary>
    public class dtproperty
    {
        private int id;
        public int PropertyId { get { return id; } set { id = value; } }

        private Nullable<int> objectId;
        public Nullable<int> objectid { get { return objectId; } set { objectId = value; } }

        private string propertyName;
        public string property { get { return propertyName; } set { propertyName = value; } }

        /// <summary>
        /// The property is named value, but inside the setter value is the implicit incoming
        /// argument, so the setter stores the new value in propertyValue.
        /// </summary>
        private string propertyValue;
        public string value { get { return propertyValue; } set { propertyValue = value; } }

        private string uValue;
        public string uvalue { get { return uValue; } set { uValue = value; } }

        /// <summary>
        /// Both the getter and the setter pass the array reference through unchanged, so a caller
        /// that edits the array also changes what this object holds.
        /// </summary>
        private byte[] lValue;
        public byte[] lvalue { get { return lValue; } set { lValue = value; } }

        private int versionNumber;
        public int version { get { return versionNumber; } set { versionNumber = value; } }
    }
}
