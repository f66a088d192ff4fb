/*
 * Holds the settings chosen for a workpaper being added: identifiers, index and name, target tab,
 * roll-forward, replacement and source file paths, document type, and the overwrite, locked,
 * copy-to-local and frozen flags. The longer constructor sets every flag. The shorter one leaves
 * copy, locked and frozen false. Index, Name, Tab, RollForward, file paths and DocType have
 * private setters, so only the constructors assign them. Id, AlternateId and the flags stay
 * publicly writable. ToString renders a multi-line text summary of most of the values.
 */
using System;
using System.Text;
using Galdalin.CommonLibrary.Infrastructure;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using Galdalin.CommonLibrary.Infrastructure.Exceptions;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Entities.Enums;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public class WorkpaperProperties
    {
        private WorkpaperGuid _id;
        private AlternateWorkpaperGuid _alternateId;
        private string _index;
        private string _name;
        private TabGuid _tab;
        private bool _overwrite;
        private bool _locked;
        private bool _copyFileToLocal;
        private bool _isFrozen;
        private RollForward _rollForward;
        private string _replaceFileWith;
        private string _sourceFilePath;
        private WorkpaperType _docType;

        /// <summary>
        /// Full constructor; overwrite defaults to false when omitted.
        /// </summary>
        public WorkpaperProperties(WorkpaperGuid id, string index, string name, TabGuid tab, RollForward rollForward, string replaceFileWith, string sourceFilePath, WorkpaperType docType, bool copyFileToLocal, bool isLocked, bool isFrozen, bool overwrite = false)
        {
            Id = id;
            Index = index;
            Name = name;
            Tab = tab;
            RollForward = rollForward;
            ReplaceFileWith = replaceFileWith;
            SourceFilePath = sourceFilePath;
            DocType = docType;
            CopyFileToLocal = copyFileToLocal;
            // The isLocked argument is stored through the lowercase locked property.
            locked = isLocked;
            IsFrozen = isFrozen;
            Overwrite = overwrite;
        }

        /// <summary>
        /// Shorter constructor. CopyFileToLocal, locked and IsFrozen keep their default false, and
        /// AlternateId keeps its default value.
        /// </summary>
        public WorkpaperProperties(WorkpaperGuid id, string index, string name, TabGuid tab, RollForward rollForward, string replaceFileWith, string sourceFilePath, WorkpaperType docType, bool overwrite = false)
        {
            Id = id;
            Index = index;
            Name = name;
            Tab = tab;
            RollForward = rollForward;
            ReplaceFileWith = replaceFileWith;
            SourceFilePath = sourceFilePath;
            DocType = docType;
            Overwrite = overwrite;
        }

        public WorkpaperGuid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Neither constructor assigns AlternateId; it is set only through this public setter.
        /// </summary>
        public AlternateWorkpaperGuid AlternateId
        {
            get { return _alternateId; }
            set { _alternateId = value; }
        }

        /// <summary>
        /// The private setter means Index is fixed once a constructor has run.
        /// </summary>
        public string Index
		{
			get { return _index;}
			private set { _index = value;}
		}

		public string Name
		{
			get { return _name;}
			private set { _name = value;}
		}

        public TabGuid Tab
        {
            get { return _tab; }
            private set { _tab = value; }
        }

        public bool Overwrite 
        {
            get { return _overwrite; }
            set { _overwrite = value; }
        }

        public bool locked 
        {
            get { return _locked; }
            set { _locked = value; }
        }

        public bool CopyFileToLocal
        {
            get { return _copyFileToLocal; }
            set { _copyFileToLocal = value; }
        }
        public bool IsFrozen
        {
            get { return _isFrozen; }
            set { _isFrozen = value; }
        }

        public RollForward RollForward
        {
            get { return _rollForward; }
            private set { _rollForward = value; }
        }

        public string ReplaceFileWith
        {
            get { return _replaceFileWith; }
            private set { _replaceFileWith = value; }
        }

        public string SourceFilePath
        {
            get { return _sourceFilePath; }
            private set { _sourceFilePath = value; }
        }

        public WorkpaperType DocType
        {
            get { return _docType; }
            private set { _docType = value; }
        }

        /// <summary>
        /// Lists Id, Index, Name, Tab, RollForward and both file paths. AlternateId, DocType and
        /// the boolean flags are not included.
        /// </summary>
        public override string ToString()
        {
            // Capacity 5000 is reserved up front; the builder still grows if the text is longer.
            StringBuilder sb = new StringBuilder(5000);
            sb.AppendLine("Selected WorkpaperProperties");
            sb.AppendLine("------------------");
            sb.AppendLine("Id: " + Id);
            // Concatenating a null string adds nothing, so a null Index prints as "Index: ".
            sb.AppendLine("Index: " + Index);
            sb.AppendLine("Name: " + Name);
            sb.AppendLine("Tab Location: " + Tab);
            // Enum ToString yields the member name, or the bare number for an undefined value.
            sb.AppendLine("Rollforward:" + RollForward.ToString());
            sb.AppendLine("Replace File With: " + ReplaceFileWith);
            sb.AppendLine("Source File Path: " + SourceFilePath);
            // The string is taken before the builder is cleared, so the clearing below does not
            // affect the returned text.
            var _result = sb.ToString();

            sb.Clear();
            sb.Length = 0;


            return _result;
        }
   }
}
