/*
 * Edits the list of store-to-showroom mappings in a grid and hands it back as StoreMap objects or
 * JSON. SetMapData fills one row per StoreMap, keeping the employee list as JSON in a hidden
 * column and showing its count beside it. GetStoreMapping reads the rows back. Employee lists are
 * edited in a modal MappingEmployee dialog, opened from the row's button, from the menu item, or
 * from a prompt when a row without employees is left. Closing without Done & Save asks for
 * confirmation, and Done & Save is the only code here that sets DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RALLATO.ALRARIX.Config
{
    public partial class Mapping : Form
    {
        public Mapping()
        {
            InitializeComponent();
            StoreShowroomMap.ParseTypedText(ConvertValues);
        }
        public void SetMapData(List<RALLATO.ALRARIX.Model.EdgeDealer.StoreMap> sm)
        {
            // Clearing first means a second call replaces the rows rather than appending to them.
            this.StoreShowroomMap.Rows.Clear();
            foreach (RALLATO.ALRARIX.Model.EdgeDealer.StoreMap m in sm)
            {
                // Values go in column order: Edge ID, showroom ID, employee count, then JSON. The
                // fifth (button) column takes its caption from the column's Text. A StoreMap with
                // IDs 12 and 3 and two employees shows as 12 | 3 | 2, with the JSON hidden.
                this.StoreShowroomMap.Rows.Add(new object[]
                                                   {
                                                       m.EdgeStoreID,
                                                       m.TRAXshowroomID,
                                                       m.EmployeeMapping.Count,
                                                       m.GetEmployeeMapJSON()
                                                   });
            }
                               
        }
        private void RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Map Employees is enabled only when both IDs of the entered row hold values. An empty
            // new row leaves it as RowLeave set it, which is disabled.
            if (StoreShowroomMap.Rows[e.RowIndex].Cells["EdgeStoreID"].Value != null &&
                StoreShowroomMap.Rows[e.RowIndex].Cells["TRAXshowroomID"].Value != null)
            {
                mapEmployeesToolStripMenuItem.Enabled = true;
            }
        }
        private void RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Disabling first keeps the menu item off until RowEnter checks the next row.
            mapEmployeesToolStripMenuItem.Enabled = false;
            // The prompt appears in two cases. The first is when both IDs are set but the count is
            // null, as on a freshly typed row that was never mapped. The second is when the count
            // is 0, as for a loaded StoreMap with an empty list. The int cast holds because
            // SetMapData and DoEmployeeMap both store an int in that cell.
            if ((StoreShowroomMap.Rows[e.RowIndex].Cells["EdgeStoreID"].Value != null &&
                StoreShowroomMap.Rows[e.RowIndex].Cells["TRAXshowroomID"].Value != null &&
                StoreShowroomMap.Rows[e.RowIndex].Cells["MappedEmployees"].Value == null) ||
                (StoreShowroomMap.Rows[e.RowIndex].Cells["MappedEmployees"].Value != null &&
                              ((int)StoreShowroomMap.Rows[e.RowIndex].Cells["MappedEmployees"].Value) == 0))
            {
                if (MessageBox.Show("Would you like to map employees for this store now?",
                    "Map Employees", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                        == DialogResult.Yes)
                {
                    DoEmployeeMap(e.RowIndex);
                }
            }
        }
        /// <summary>
        /// Rows that fail a cast or a read throw and are skipped. These include empty IDs, the
        /// new-record row, and a row never mapped, whose JSON cell is null. The returned list can
        /// therefore be shorter than the grid.
        /// </summary>
        public List<RALLATO.ALRARIX.Model.EdgeDealer.StoreMap> GetStoreMapping()
        {
            List<RALLATO.ALRARIX.Model.EdgeDealer.StoreMap> TempSM =
                                                    new List<RALLATO.ALRARIX.Model.EdgeDealer.StoreMap>();
            foreach (DataGridViewRow r in StoreShowroomMap.Rows)
            {
                try
                {
                    RALLATO.ALRARIX.Model.EdgeDealer.StoreMap sm = new RALLATO.ALRARIX.Model.EdgeDealer.StoreMap();
                    // The int casts rely on ConvertValues having stored the typed IDs as int
                    // rather than text.
                    sm.EdgeStoreID = (int)r.Cells["EdgeStoreID"].Value;
                    sm.TRAXshowroomID = (int)r.Cells["TRAXshowroomID"].Value;
                    sm.EmployeeMapping = Newtonsoft.Json.JsonConvert
                                        .DeserializeObject<List<RALLATO.ALRARIX.Model.EdgeDealer.StoreMap.EmployeeMap>>(
                                            r.Cells["EmployeeMapJSON"].Value.ToString());
                    TempSM.Add(sm);
                }
                catch (Exception)
                {
                    //certain cell values are probably empty for 
                    //a blank store mapping row
                    continue;
                }
            }
            return TempSM;
        }
        public override string ToString()
        {
            // Serializes the same list GetStoreMapping builds, so rows it skips are missing from
            // the JSON as well.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this.GetStoreMapping());
        }
        /// <summary>
        /// Runs when a cell edit is committed. Only the two ID columns are converted, and every
        /// other column keeps the grid's default parsing.
        /// </summary>
        private void ConvertValues(object sender, DataGridViewCellParsingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            int IntVal = -1;
            switch (dgv.Columns[e.ColumnIndex].Name)
            {
                case "EdgeStoreID":
                case "TRAXshowroomID":

                    // For "42", ParsingApplied becomes true and the cell stores int 42. For "4x",
                    // parsing fails and the message reads "The Edge StoreID entered must be
                    // numeric", using the column's header text.
                    e.ParsingApplied = int.TryParse(e.Value.ToString(), out IntVal);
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
                    break;
            }
        }
        private void ButtonClick(object sender, DataGridViewCellEventArgs e)
        {
            // CellContentClick also fires for text cells, and for headers with row index -1. So
            // only a click on the button column in a data row opens the dialog.
            if (StoreShowroomMap.Columns[e.ColumnIndex]
                                is DataGridViewButtonColumn &&
                    e.RowIndex >= 0  )
            {
                this.DoEmployeeMap(e.RowIndex);
            }
        }
        /// <summary>
        /// Opens the employee dialog for one row, seeded from that row's JSON when it has any.
        /// After the dialog closes, the count and the re-serialized list are written back into the
        /// row, whichever way it was closed.
        /// </summary>
        private void DoEmployeeMap(int RowIndex)
        {
            // The using block disposes the dialog, because a form shown with ShowDialog is not
            // disposed when it closes.
            using (MappingEmployee me = new MappingEmployee())
            {
                if (StoreShowroomMap.Rows[RowIndex].Cells["EmployeeMapJSON"].Value != null)
                {
                    me.SetMapData(
                        RALLATO.ALRARIX.Model.EdgeDealer.StoreMap.EmployeeMap.ListFromJSON(
                            (string)StoreShowroomMap.Rows[RowIndex].Cells["EmployeeMapJSON"].Value));
                }
                me.ShowDialog();
                // This count includes rows that MappingEmployee.ToString later leaves out of the
                // JSON.
                StoreShowroomMap.Rows[RowIndex].Cells["MappedEmployees"].Value = me.MappedEmployeeCount;
                StoreShowroomMap.Rows[RowIndex].Cells["EmployeeMapJSON"].Value = me.ToString();
            }
        }
        private void mapEmployeesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SelectedRows holds only fully selected rows. The click acts only when exactly one
            // row is picked and otherwise does nothing.
            if (StoreShowroomMap.SelectedRows.Count == 1)
            {
                this.DoEmployeeMap(StoreShowroomMap.SelectedRows[0].Index);
            }
        }
        private void VerifyClose(object sender, FormClosingEventArgs e)
        {
            // Done & Save sets DialogResult to OK before closing, so that path skips the question.
            // Any other close asks, and answering No cancels the close.
            if (this.DialogResult != DialogResult.OK &&
                MessageBox.Show("Are you sure you want to close without saving?",
                    "Don't Save?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)
                        == DialogResult.No)
            {
                e.Cancel = true;
            }
        }
        private void doneSaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StoreShowroomMap.ClearSelection();
            // DialogResult must be set before Close so that VerifyClose sees OK and does not
            // prompt.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
    }
}
