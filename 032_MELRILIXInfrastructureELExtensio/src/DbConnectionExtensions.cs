/*
 * Opens database connections, retrying transient SQL errors when a local XML config turns retries
 * on. The static constructor reads that config once into shared static fields. Both
 * OpenConnectionWithRetry overloads then either call Open directly or wrap it in an Enterprise
 * Library RetryPolicy, which uses GaldalinSQLTransientErrorDetectionStrategy to decide which
 * exceptions are retried. The first overload takes its retry timing from the config; the second
 * takes it from its arguments.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Xml;
using Microsoft.Practices.TransientFaultHandling;

namespace MELRILIX.Infrastructure.ELExtension.TransientFaultHandling
{
    public static class DbConnectionExtensions
    {
        /// <summary>
        /// This is a relative path, so File.Exists and Load resolve it against the process's
        /// current directory, not the assembly folder.
        /// </summary>
        private static string commonDALcnfgName = "CommonDAL.config";
        private static bool useTransientFaultHandling = false;
        /// <summary>
        /// These are the defaults for the three timing fields. The config overwrites them only when
        /// it also enables retries.
        /// </summary>
        private static int maxRetryCount = 3;
        private static TimeSpan initialInterval = TimeSpan.FromSeconds(0);
        private static TimeSpan retryIncrement = TimeSpan.FromSeconds(15);

        /// <summary>
        /// Runs once before the class is first used. Any read or parse error is swallowed, which
        /// leaves retries off.
        /// </summary>
        static DbConnectionExtensions()
        {
            try
            {
                useTransientFaultHandling = isTransientFaultHandlingEnabled();
            }
            catch
            { }
        }

        private static bool isTransientFaultHandlingEnabled()
        {
            bool useTFH = false;
            if (System.IO.File.Exists(commonDALcnfgName))
            {
                System.Xml.XmlDocument doc = null;
                try
                {
                    doc = new System.Xml.XmlDocument();
                    // With no resolver, external DTDs or entities referenced by the file are not
                    // fetched.
                    doc.XmlResolver = null;
                    doc.PreserveWhitespace = true;
                    doc.Load(commonDALcnfgName);
                    XmlNode useTFHNode = doc.SelectSingleNode("commonDataAccessLayer/useTransientFaultHandling");
                    if (useTFHNode != null && useTFHNode.Attributes["enabled"] != null && !String.IsNullOrEmpty(useTFHNode.Attributes["enabled"].Value))
                    {
                        // Accepts true or false in any letter case; any other text leaves retries
                        // off.
                        bool.TryParse(useTFHNode.Attributes["enabled"].Value, out useTFH);
                    }
                    if (useTFH)
                    {
                        if (useTFHNode.Attributes["maxRetryCount"] != null && !String.IsNullOrEmpty(useTFHNode.Attributes["maxRetryCount"].Value))
                        {
                            // A value that fails to parse sets the field to 0 rather than keeping
                            // 3. The TimeSpan fields below behave the same way and become zero.
                            int.TryParse(useTFHNode.Attributes["maxRetryCount"].Value, out maxRetryCount);
                        }
                        if (useTFHNode.Attributes["initialInterval"] != null && !String.IsNullOrEmpty(useTFHNode.Attributes["initialInterval"].Value))
                        {
                            TimeSpan.TryParse(useTFHNode.Attributes["initialInterval"].Value, out initialInterval);
                        }
                        if (useTFHNode.Attributes["retryIncrement"] != null && !String.IsNullOrEmpty(useTFHNode.Attributes["retryIncrement"].Value))
                        {
                            TimeSpan.TryParse(useTFHNode.Attributes["retryIncrement"].Value, out retryIncrement);
                        }
                    }
                }
                finally
                {
                    doc = null;
                }
            }
            return useTFH;
        }

        public static void OpenConnectionWithRetry(this DbConnection connection)
        {
            if (useTransientFaultHandling)
            {
                // Incremental waits initialInterval plus retryIncrement times the retry index.
                // With the defaults of 0s and 15s, the three retries wait 0s, 15s and 30s.
                RetryStrategy DefaultFixedTermRetryStrategy = new Incremental(maxRetryCount, initialInterval, retryIncrement);
                RetryPolicy retryPolicy = new RetryPolicy<GaldalinSQLTransientErrorDetectionStrategy>(DefaultFixedTermRetryStrategy);
                (retryPolicy ?? RetryPolicy.NoRetry).ExecuteAction(() => { connection.Open(); });
            }
            else
            {
                connection.Open();
            }
        }

        /// <summary>
        /// A call with no arguments binds to the overload above, so these defaults apply only when
        /// at least one argument is passed. The config still decides whether any retrying happens.
        /// </summary>
        public static void OpenConnectionWithRetry(this DbConnection connection, int MaxRetry = 3, int initialIntervalSeconds = 15, int retryIncrementSeconds = 15)
        {
            if (useTransientFaultHandling)
            {
                TimeSpan initialInterval = new TimeSpan(0, 0, initialIntervalSeconds);
                TimeSpan retryIncrement = new TimeSpan(0, 0, retryIncrementSeconds);
                RetryStrategy DefaultFixedTermRetryStrategy = new Incremental(MaxRetry, initialInterval, retryIncrement);
                RetryPolicy retryPolicy = new RetryPolicy<GaldalinSQLTransientErrorDetectionStrategy>(DefaultFixedTermRetryStrategy);
                (retryPolicy ?? RetryPolicy.NoRetry).ExecuteAction(() => { connection.Open(); });
            }
            else
            {
                connection.Open();
            }
        }
    }
}
