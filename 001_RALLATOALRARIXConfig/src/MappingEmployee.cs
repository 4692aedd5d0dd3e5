/*
 * Edits one store's list of employee ID pairs in a grid and returns it as JSON. The caller seeds
 * it with SetMapData, shows it modally, then reads MappedEmployeeCount and ToString. When an edit
 * is committed, a typed Edge associate ID is parsed to int, and the other column is only checked
 * for blank text. A message is shown on bad input in either case. Done & Save moves the current
 * cell onto the new row before closing, so any pending edit is committed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RALLATO.ALRARIX.Config
{
    public partial class MappingEmployee : Form
    {
        public MappingEmployee()
        {
            InitializeComponent();
            EmployeeMap.ParseTypedText(ParseCellType);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        public int MappedEmployeeCount
        {
            get
            {
                // Subtracts the row for new records that the grid keeps at the bottom. Three
                // visible rows, one of them the empty new row, give 2. Rows that ToString later
                // drops still count here.
                return EmployeeMap.RowCount - 1;
            }
        }
        private void doneSaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Moving the current cell to the new row commits any pending edit, running CellParsing
            // and RowLeave, before the caller reads ToString.
            EmployeeMap.CurrentCell = this.EmployeeMap[TRAXemployeeID.Index, EmployeeMap.NewRowIndex];
            this.Close();
        }
        public void SetMapData(List<RALLATO.ALRARIX.Model.EdgeDealer.StoreMap.EmployeeMap> eml)
        {
            // Clearing first makes the grid show only the given list. Each item fills the Edge
            // associate ID column, then the employee ID column.
            EmployeeMap.Rows.Clear();
            foreach (RALLATO.ALRARIX.Model.EdgeDealer.StoreMap.EmployeeMap em in eml)
            {
                EmployeeMap.Rows.Add(new object[]
                                    {
                                        em.EdgeAssociateID
                                        ,em.TRAXemployeeID
                                    });
            }
        }
        public override string ToString()
        {
            List<RALLATO.ALRARIX.Model.EdgeDealer.StoreMap.EmployeeMap> TempEM =
                new List<RALLATO.ALRARIX.Model.EdgeDealer.StoreMap.EmployeeMap>();
            // Keeps rows whose associate ID cell holds an int. The new row, and rows with a
            // missing or unconverted associate ID, throw on the cast and are left out. An empty
            // grid serializes as [].
            foreach (DataGridViewRow r in EmployeeMap.Rows)
            {
                try
                {
                    RALLATO.ALRARIX.Model.EdgeDealer.StoreMap.EmployeeMap em = new RALLATO.ALRARIX.Model.EdgeDealer.StoreMap.EmployeeMap();
                    em.EdgeAssociateID = (int)r.Cells["EdgeAssociateID"].Value;
                    // The employee ID stays as typed text, because ParseCellType does not convert
                    // this column. A (string) cast of a null cell gives null without throwing, so
                    // that row is still added.
                    em.TRAXemployeeID = (string)r.Cells["TRAXemployeeID"].Value;
                    TempEM.Add(em);
                }
                catch (Exception)
                {
                    //certain cell values are probably empty for 
                    //a blank employee mapping row
                    continue;
                }
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(TempEM);
        }
        /// <summary>
        /// Carries the column index from the throw in RowLeave to its catch, where the header text
        /// is looked up.
        /// </summary>
        public class InvalidEmployeeMapping : Exception
        {
            public InvalidEmployeeMapping(int columnIndex)
            {
                this.ColumnIndex = columnIndex;
            }
            /// <summary>
            /// The offending column
            /// </summary>
            public int ColumnIndex { get; set; }
        }
        /// <summary>
        /// Converts the Edge associate ID column to int the same way Mapping.ConvertValues does.
        /// Every other column goes to CheckForEmpty, which only warns and leaves ParsingApplied
        /// false, so the grid parses the text itself.
        /// </summary>
        private void ParseCellType(object sender, DataGridViewCellParsingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            
            int IntVal = -1;
            switch (dgv.Columns[e.ColumnIndex].Name)
            {
                case "EdgeAssociateID":
                    // For "007", parsing succeeds and the cell stores int 7.
                    e.ParsingApplied = int.TryParse(e.Value.ToString(),out IntVal);
                    if (e.ParsingApplied)
                    {
                        e.Value = IntVal;
                    }
                    else
                    {
                        MessageBox.Show(String.Format("The {0} entered must be numeric",
                                                        dgv.Columns[e.ColumnIndex].HeaderText),
                                        "Invalid value");
                        // No row can be removed while its edit is committed, so it goes once that
                        // is over; the row for new records can't be removed at all.
                        dgv.BeginInvoke((Action)(() =>
                        {
                            if (!dgv.Rows[e.RowIndex].IsNewRow)
                            {
                                dgv.Rows.RemoveAt(e.RowIndex);
                            }
                        }));
                    }
                    break;

                default:
                    CheckForEmpty(e.ColumnIndex, e.RowIndex, e.Value, dgv);
                    break;
            }
        }
        /// <summary>
        /// Shows a warning when the value is null or only whitespace. The exception is caught
        /// within this method, so the edit itself is not refused.
        /// </summary>
        private static void CheckForEmpty(int ColumnIndex, int RowIndex, object Value, DataGridView dg)
        {
            switch (dg.Columns[ColumnIndex].Name)
            {
                case "EdgeAssociateID":
                    break;
                default:
                    try
                    {
                        if (Value == null)
                        {
                            throw new InvalidCastException();
                        }
                        else if (string.IsNullOrWhiteSpace(Value.ToString()))
                        {
                            throw new InvalidCastException();
                        }
                    }
                    catch (InvalidCastException)
                    {
                        MessageBox.Show(String.Format("The {0} entered cannot be empty",
                                                      dg.Columns[ColumnIndex].HeaderText),
                                        "Invalid value");
                    }
                     
                    break;
            }
        }   
        /// <summary>
        /// Checks each cell of the row being left and stops at the first one that fails, showing a
        /// single message. The column named in that message comes from e.ColumnIndex, the current
        /// cell's column when the row was left.
        /// </summary>
        private void RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            DataGridViewCellCollection cells = dgv.Rows[e.RowIndex].Cells;
            try
            {
                foreach (DataGridViewCell cell in cells)
                {
                    if (cell == null)
                    {
                        throw new InvalidEmployeeMapping(e.ColumnIndex);
                    }
                    if (string.IsNullOrWhiteSpace(cell.ToString()))
                    {
                        throw new InvalidEmployeeMapping(e.ColumnIndex);
                    }
                }
            }
            catch (InvalidEmployeeMapping ex)
            {
                MessageBox.Show(String.Format("The {0} column must have a value",
                                dgv.Columns[ex.ColumnIndex].HeaderText));
            }
        }
    }
}
