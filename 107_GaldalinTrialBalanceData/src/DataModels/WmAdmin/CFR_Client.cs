/*
 * Holds one record pairing a cfrguid with a clientguid, plus an optional dbflag, version and
 * lastchangeddate, as a plain property bag with no logic of its own. Each property reads and
 * writes its own private backing field directly, so values are returned exactly as stored. Every
 * accessor and the constructor carry the ExceptionHandled attribute.
 */
using Galdalin.TrialBalance.Infrastructure.Aspects;
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class CFR_Client
    {
        /// <summary>
        /// Both Guid fields hold Guid.Empty until assigned, because nothing sets them on
        /// construction.
        /// </summary>
        private Guid cfrguidField;
        private Guid clientguidField;
        /// <summary>
        /// Nullable, so an unset dbflag reads as null rather than zero.
        /// </summary>
        private Nullable<Int16> dbflagField;
        private Nullable<Double> versionField;
        private Nullable<DateTime> lastchangeddateField;
        public Guid cfrguid
        {

            [ExceptionHandled]
            get
            {

                return cfrguidField;
            }

            [ExceptionHandled]
            set
            {
                cfrguidField = value;
            }
        }

        public Guid clientguid
        {

            [ExceptionHandled]
            get
            {

                return clientguidField;
            }

            [ExceptionHandled]
            set
            {
                clientguidField = value;
            }
        }

        public Nullable<Int16> dbflag
        {

            [ExceptionHandled]
            get
            {

                return dbflagField;
            }

            [ExceptionHandled]
            set
            {
                dbflagField = value;
            }
        }

        public Nullable<Double> version
        {

            [ExceptionHandled]
            get
            {

                return versionField;
            }

            [ExceptionHandled]
            set
            {
                versionField = value;
            }
        }

        public Nullable<DateTime> lastchangeddate
        {

            [ExceptionHandled]
            get
            {

                return lastchangeddateField;
            }

            [ExceptionHandled]
            set
            {
                lastchangeddateField = value;
            }
        }

        /// <summary>
        /// Leaves both Guids empty and the three nullable fields null.
        /// </summary>
        [ExceptionHandled]
        public CFR_Client()
        {
        }
    }
}
