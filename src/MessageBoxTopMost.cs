/*
 * Declares shared delegate signatures and integer-backed enumerations: callbacks for checking a
 * paper size for duplicates, reporting a value added to a combo box and reporting a grid's
 * modified state, plus startup modes, tree node kinds, device types, measurement units, size-check
 * kinds and tools.
 */
using System;
using System.Windows.Forms;

namespace PaperManagementApplication
{
            /// <summary>
            /// The checktype argument selects which PMA_SizeCheckType comparison the callee applies
            /// to newSize.
            /// </summary>
            public delegate bool CheckSizeDup(PaperSize newSize, PMA_SizeCheckType checktype);

            public delegate void ComboValueAdded(object newValue);








            public delegate void SetGridState(bool modified);

            public enum PCU_Startup_Mode : int
            {
                LastOpenedFile = 0,
                UseDefaultFile = 1
            }

            public enum PCU_TreeNodeItem
            {
                Size,
                Color,
                Weight,
                Type
            }

            /// <summary>
            /// Each value is a separate bit, so both can be combined: MonochromePrinter |
            /// MSeriesPress gives 0x03.
            /// </summary>
            [FlagsAttribute]
            public enum PMA_Device_Types : int
            {
                MonochromePrinter = 0x01,
                MSeriesPress = 0x02
            }

            public enum PMA_MergeToolUOM : int
            {
                Inches = 0,
                /// <summary>
                /// MM and Points take 1 and 2 implicitly after Inches = 0.
                /// </summary>
                MM,
                Points
            }

            public enum PMA_SizeCheckType : int
            {
                SizeOnly,
                NameOnly,
                SizeAndName,
                SizeOrName
            }

            public enum PMA_Startup_Mode : int
            {
                LastOpenedFile = 0,
                /// <summary>
                /// UseDefaultFile is 1 and NoPPDStartupFile is 2; PCU_Startup_Mode and
                /// SubstrateCatalog_Startup_Mode share values 0 and 1 but have no third member.
                /// </summary>
                UseDefaultFile,
                NoPPDStartupFile
            }

            public enum PMA_SyncResult : int
            {
                OK,
                DuplicateSizeFound
            }

            public enum PMA_Tool : int
            {
                PCU,
                PSU,
                MERGE,
                SYNC
            }

            public enum PSU_Startup_Mode : int
            {
                LastOpenedFile = 0,
                UseDefaultFile,
                NoPPDStartupFile
            }

     public enum SubstrateCatalog_Startup_Mode : int
            {
                    LastOpenedFile = 0,
                    UseDefaultFile
            };
}
