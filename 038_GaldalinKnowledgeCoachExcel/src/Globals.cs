using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using ExcelTools = Microsoft.Office.Tools.Excel;

namespace Galdalin.KnowledgeCoach.Excel
{
    [DebuggerNonUserCode]
    [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisWorkbook ThisWorkbook
        {
            get
            {
                return _ThisWorkbook;
            }
            set
            {
                if (_ThisWorkbook == null)
                {
                    _ThisWorkbook = value;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        private static ExcelTools.Factory _factory;
        internal static ExcelTools.Factory Factory
        {
            get
            {
                return _factory;
            }
            set
            {
                if (_factory == null)
                {
                    _factory = value;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        internal static Sheet1 Sheet1
        {
            get
            {
                return _Sheet1;
            }
            set
            {
                if (_Sheet1 == null)
                {
                    _Sheet1 = value;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        internal static Sheet2 Sheet2
        {
            get
            {
                return _Sheet2;
            }
            set
            {
                if (_Sheet2 == null)
                {
                    _Sheet2 = value;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        internal static Sheet3 Sheet3
        {
            get
            {
                return _Sheet3;
            }
            set
            {
                if (_Sheet3 == null)
                {
                    _Sheet3 = value;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                if (_ThisRibbonCollection == null)
                {
                    _ThisRibbonCollection = new ThisRibbonCollection(_factory.GetRibbonFactory());
                }

                return _ThisRibbonCollection;
            }
        }
    }
}
