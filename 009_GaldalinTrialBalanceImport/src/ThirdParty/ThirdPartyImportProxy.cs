/*
 * Wraps an IExternalImport implementation: settings pass through to it, calls are forwarded, and
 * its two-dimensional string arrays become typed lists. Derived classes supply the implementation
 * through the protected constructor. They typically obtain it from CreateRealExternalImportObject,
 * which activates a COM object by ProgID or loads a sibling assembly by reflection.
 * GetRuntimeProxyType picks between those two routes at run time.
 */
using System;
using System.Collections.Generic;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Interfaces;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Helpers;

namespace Galdalin.TrialBalance.Import.ThirdParty
{
    [Log]
    public class ThirdPartyImportProxy
    {
        public enum ProxyType
        {
            OutOfProc,
            InProc
        }

        private const string ImportExternalAssemblyName = "Galdalin.TrialBalance.BL.ImportExternal";
        /// <summary>
        /// Every member reaches the implementation through ThirdPartyImport, so until this is set
        /// each member throws NullReferenceException.
        /// </summary>
        private IExternalImport _impl;

        protected ThirdPartyImportProxy(IExternalImport thirdPartyImport)
        {
            ThirdPartyImport = thirdPartyImport;
        }

        protected IExternalImport ThirdPartyImport
        {
            set { _impl = value; }
            get { return _impl; }
        }

        /// <summary>
        /// Write-only: the value is kept only in the wrapped implementation, never copied into this
        /// proxy.
        /// </summary>
        public int ImportOption
        {
            set { ThirdPartyImport.ImportOption = value; }
        }

        public bool IsNewRounding
        {
            set { ThirdPartyImport.IsNewRounding = value; }
        }

        public bool IsRounding
        {
            set { ThirdPartyImport.IsRounding = value; }
            get { return ThirdPartyImport.IsRounding; }
        }

        public int NumberOfAccountsImported
        {
            get { return ThirdPartyImport.NumberOfAccountsImported; }
        }

        public int RoundingDegree
        {
            set { ThirdPartyImport.RoundDegree = value; }
        }

        public string RoundingAccountDescription
        {
            set { ThirdPartyImport.RoundingAccDesc = value; }
            get { return ThirdPartyImport.RoundingAccDesc; }
        }

        public string RoundingAccountId
        {
            set { ThirdPartyImport.RoundingAccID = value; }
            get { return ThirdPartyImport.RoundingAccID; }
        }

        /// <summary>
        /// Passed back in the implementation's string form, with no parsing here.
        /// </summary>
        public string RoundingAmount
        {
            get { return ThirdPartyImport.RoundingAmountAsString; }
        }

        public void BuildMappingForGroupingList(int engagementGroupingListIndex, int externalGroupingListIndex)
        {
            ThirdPartyImport.BuildMappingForGroupingList(engagementGroupingListIndex, externalGroupingListIndex);
        }

        /// <summary>
        /// Row i gives one account: column 0 is the number and column 1 the description, untrimmed.
        /// The loop includes GetUpperBound(0), so an upper bound of 2 yields three accounts.
        /// </summary>
        public List<ThirdPartyAccount> ChartAccount()
        {
            var accounts = new List<ThirdPartyAccount>();
            var fields = ThirdPartyImport.ChartAccount();
            for(int i=0; i<=fields.GetUpperBound(0); i++)
            {
                accounts.Add(new ThirdPartyAccount()
                {
                    AccountNumber = fields[i, 0],
                    Description = fields[i, 1]
                });
            }
            return accounts;
        }


        /// <summary>
        /// Column 0 is the account id and column 1 a grouping index, both trimmed. Every mapping is
        /// created with -1 as its third argument.
        /// </summary>
        public List<IAccountMapping> GetTaxAccountMappings()
        {
            var accountMappings = new List<IAccountMapping>();
            var fields = ThirdPartyImport.AcctLinks;
            for(int i=0; i<=fields.GetUpperBound(0); i++)
            {
                var accountId = fields[i, 0].Trim();
                var grouping = GroupingIdentity.CreateFromGroupingIndex(fields[i, 1].Trim());
                accountMappings.Add(AccountMapping.Create(accountId, grouping, -1));
            }
            return accountMappings;
        }

        public List<IAccountMapping> GetMappedAccounts(int externalGroupingListId)
        {
            var accountMappings = new List<IAccountMapping>();
            // A negative id returns an empty list without calling the implementation.
            if(externalGroupingListId >= 0)
            {
                var fields = ThirdPartyImport.GetMappedAccounts(externalGroupingListId);
                for(int i=0; i<=fields.GetUpperBound(0); i++)
                {
                    var accountId = fields[i, 0].Trim();
                    var groupIndex = fields[i, 1].Trim();
                    // The subgroup column is read only when the second dimension's upper bound
                    // exceeds 1, meaning three or more columns. With upper bound 1 (columns 0 and
                    // 1), the subgroup becomes string.Empty.
                    var subgroupIndex = fields.GetUpperBound(1) > 1 ? fields[i, 2].Trim() : string.Empty;
                    accountMappings.Add(AccountMapping.Create(accountId, GroupingIdentity.Create(groupIndex, subgroupIndex), -1));
                }
            }
            return accountMappings;
        }

        /// <summary>
        /// fieldName is passed through unchanged, and each row's trimmed column 0 becomes one
        /// grouping.
        /// </summary>
        public List<IGroupingIdentity> GetTaxGroupings(string fieldName)
        {
            var groupings = new List<IGroupingIdentity>();
            var fields = ThirdPartyImport.GetTaxGroupings(fieldName);
            for(int i=0; i<=fields.GetUpperBound(0); i++)
            {
                groupings.Add(GroupingIdentity.CreateFromGroupingIndex(fields[i, 0].Trim()));
            }
            return groupings;
        }

        /// <summary>
        /// Columns 0, 1 and 2 map to group index, subgroup index and description, taken untrimmed.
        /// </summary>
        public List<ExternalGroupingModel> GetGroupingsForActiveGroupingLists()
        {
            var groupings = new List<ExternalGroupingModel>();
            var fields = ThirdPartyImport.GroupingsForActiveGroupingLists;
            for(int i=0; i<=fields.GetUpperBound(0); i++)
            {
                groupings.Add(new ExternalGroupingModel()
                {
                    GroupIndex = fields[i, 0],
                    SubgroupIndex = fields[i, 1],
                    Description = fields[i, 2]
                });
            }
            return groupings;
        }

        public string RenameDuplicateGroupingLists()
        {
            return ThirdPartyImport.RenameDuplicateGroupingLists();
        }

        public bool ImportAccountsAndGroupings()
        {
            return ThirdPartyImport.ImportAccountsAndGroupings();
        }

        
        /// <summary>
        /// Throws ApplicationException when the chosen route yields null. An enum value outside the
        /// two cases falls through the switch and returns null.
        /// </summary>
        [Log(AttributeExclude = false)]
        protected static IExternalImport CreateRealExternalImportObject(ProxyType proxyType, string progId, string typeName)
        {
            IExternalImport thirdPartyImport = null;

            switch (proxyType)
            {
                case ProxyType.OutOfProc:
                    // The as cast turns an object that does not implement IExternalImport into
                    // null, which the next check reports.
                    thirdPartyImport = Activator.CreateInstance(ProgIdHelper.GetTypeFromProgID(progId)) as IExternalImport;
                    if (thirdPartyImport == null)
                    {
                        throw new ApplicationException("Unable to create COM instance of " + progId);
                    }
                    break;
                case ProxyType.InProc:
                    thirdPartyImport = CreateRealExternalImportObjectUsing32BitReflection(typeName);
                    if (thirdPartyImport == null)
                    {
                        throw new ApplicationException("Unable to create reflection instance of " + typeName);
                    }
                    break;
            }
            return thirdPartyImport;
        }

        private static IExternalImport CreateRealExternalImportObjectUsing32BitReflection(string typeName)
        {
            // Loading in-process is refused in 64-bit processes; GetRuntimeProxyType never picks
            // InProc there.
            if (Environment.Is64BitProcess)
            {
                throw new ApplicationException("Allowed only in 32-bit processes");
            }
            
            // Starts from the executing assembly's full name and replaces only Name. The requested
            // assembly therefore carries this assembly's version, culture and public key token.
            var assemblyName = new System.Reflection.AssemblyName(
                            System.Reflection.Assembly.GetExecutingAssembly().FullName)
            { Name = ImportExternalAssemblyName };

            var assembly = System.Reflection.Assembly.Load(assemblyName);
            if (assembly == null)
            {
                throw new ApplicationException("Assembly not loaded: " + assemblyName);
            }

            // typeName must be a full type name in the loaded assembly. The result is null if the
            // type is absent or does not implement IExternalImport, and the caller turns that null
            // into an exception.
            return assembly.CreateInstance(typeName) as IExternalImport;
        }

        internal static ProxyType GetRuntimeProxyType()
        {
            // Returns OutOfProc for any 64-bit process and on any machine whose name differs from
            // the one compared here. InProc results only for a 32-bit process on that machine.
            return Environment.Is64BitProcess || Environment.MachineName != "workstation.example" ? ProxyType.OutOfProc : ProxyType.InProc;
        }
    }
}
