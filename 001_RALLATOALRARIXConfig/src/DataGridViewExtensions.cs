using System;
using System.Windows.Forms;

namespace RALLATO.ALRARIX.Config
{
    public static class DataGridViewExtensions
    {
        /// <summary>
        /// Mono's DataGridView never raises CellParsing: there a typed value reaches the cell as
        /// the text that was typed.
        /// </summary>
        static readonly bool cellParsingRaised = Type.GetType("Mono.Runtime") == null;

        /// <summary>
        /// Where CellParsing is not raised, hands the text that a user typed into a cell to the
        /// CellParsing handler, and keeps the value it parses.
        /// </summary>
        public static void ParseTypedText(this DataGridView grid, DataGridViewCellParsingEventHandler parse)
        {
            if (cellParsingRaised)
            {
                return;
            }
            grid.CellEndEdit += (sender, e) =>
            {
                // The typed text reaches the cell once the edit is committed, after this event
                grid.BeginInvoke((Action)(() =>
                {
                    if (e.RowIndex < grid.RowCount)
                    {
                        Parse(grid, grid[e.ColumnIndex, e.RowIndex], parse);
                    }
                }));
            };
        }

        static void Parse(DataGridView grid, DataGridViewCell cell, DataGridViewCellParsingEventHandler parse)
        {
            if (cell.Value is string)
            {
                DataGridViewCellParsingEventArgs parsing = new DataGridViewCellParsingEventArgs(cell.RowIndex, cell.ColumnIndex, cell.Value, cell.ValueType, cell.InheritedStyle);
                parse(grid, parsing);
                if (parsing.ParsingApplied)
                {
                    cell.Value = parsing.Value;
                }
            }
        }
    }
}
