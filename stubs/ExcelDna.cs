// Stand-in for Excel-DNA (ExcelDna.Integration, ExcelDna.Documentation) and
// Microsoft.Office.Interop.Excel, which are not served here: only what the add-in uses. Excel and
// Excel-DNA's loader, the host that calls the add-in's functions, are not rebuilt.
using System;

namespace ExcelDna.Integration
{
    /// <summary>
    /// What Excel-DNA passes for an argument that the user left out.
    /// </summary>
    public sealed class ExcelMissing
    {
        public static readonly ExcelMissing Value = new ExcelMissing();

        private ExcelMissing() { }
    }

    /// <summary>
    /// Marks a public static method that Excel-DNA registers as an Excel function.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ExcelFunctionAttribute : Attribute
    {
        public string Description;
    }
}

namespace ExcelDna.Documentation { }

namespace Microsoft.Office.Interop.Excel { }
