/*
 * Tests the store and employee mapping dialogs on the shared UI thread by typing into their grids
 * as a user would and checking which rows each dialog keeps. Type commits one cell so that the
 * grid's validation runs. A Dialogs instance answers each window that opens and records what the
 * message boxes said. The tests wait with Ui.Until before reading that record, because a box is
 * only noticed on a later timer tick.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RALLATO.ALRARIX.Config;
using RALLATO.ALRARIX.Model;
using Xunit;

namespace RALLATO.Tests
{
    /// <summary>
    /// The rules of the Mapping and MappingEmployee dialogs, under Xvfb.
    /// </summary>
    public class MappingTests
    {
        /// <summary>
        /// Types a value into a cell and commits it, as a user does.
        /// </summary>
        public static void Type(DataGridView grid, int column, int row, string text)
        {
            // EditingControl exists only after BeginEdit has been called on a current cell, so
            // these steps must run in this order; EndEdit commits the text and starts validation.
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        /// <summary>
        /// The first store has two employees and the second has none.
        /// </summary>
        static List<EdgeDealer.StoreMap> Stores()
        {
            EdgeDealer.StoreMap first = new EdgeDealer.StoreMap { EdgeStoreID = 1000, TRAXshowroomID = 55 };
            first.EmployeeMapping.Add(new EdgeDealer.StoreMap.EmployeeMap { EdgeAssociateID = 12345, TRAXemployeeID = "E1" });
            first.EmployeeMapping.Add(new EdgeDealer.StoreMap.EmployeeMap { EdgeAssociateID = 22222, TRAXemployeeID = "E2" });
            return new List<EdgeDealer.StoreMap> { first, new EdgeDealer.StoreMap { EdgeStoreID = 1001, TRAXshowroomID = 56 } };
        }

        [Fact]
        public void OnlyCompleteNumericStoreRowsAreKept()
        {
            Ui.Run(() =>
            {
                // Every window that opens during this test, message boxes included, is answered
                // with No.
                using (Mapping m = new Mapping())
                using (Dialogs dialogs = new Dialogs(f => f.DialogResult = DialogResult.No))
                {
                    m.SetMapData(Stores());
                    m.Show();
                    DataGridView grid = Ui.Find<DataGridView>(m, "StoreShowroomMap");
                    // Column 2 holds the employee count from the seed data: 2 for store 1000 and 0
                    // for store 1001.
                    Assert.Equal(2, grid[2, 0].Value);
                    Assert.Equal(0, grid[2, 1].Value);

                    // A store ID without its showroom ID is not kept
                    Type(grid, 0, grid.NewRowIndex, "1002");
                    // RowCount includes the empty new-row slot, so the two seeded rows plus 1002
                    // give 3.
                    Assert.Equal(3, grid.RowCount - 1);
                    // Pumps messages briefly so that any work the grid posted after the edit runs
                    // before the mapping is read.
                    Ui.Wait(0.3);
                    List<EdgeDealer.StoreMap> kept = m.GetStoreMapping();
                    Assert.Equal(new[] { 1000, 1001 }, kept.Select(s => s.EdgeStoreID));
                    Assert.Equal(new[] { "E1", "E2" }, kept[0].EmployeeMapping.Select(e => e.TRAXemployeeID));
                    Assert.Equal(Newtonsoft.Json.JsonConvert.SerializeObject(kept), m.ToString());

                    // A letter is refused and its row goes
                    Type(grid, 1, 2, "x");
                    Ui.Until(() => dialogs.Messages.Any(text => text.StartsWith("Invalid value")));
                    Assert.Contains("Invalid value: The RALLATO ShowroomID entered must be numeric", dialogs.Messages);
                    Assert.Equal(2, grid.RowCount - 1);
                }
            });
        }

        [Fact]
        public void EmployeeRowsNeedANumericAssociateID()
        {
            Ui.Run(() =>
            {
                // Each refusal box is answered with OK, so the messages can be read back in order.
                using (MappingEmployee me = new MappingEmployee())
                using (Dialogs dialogs = new Dialogs(f => f.DialogResult = DialogResult.OK))
                {
                    me.SetMapData(Stores()[0].EmployeeMapping);
                    me.Show();
                    DataGridView grid = Ui.Find<DataGridView>(me, "EmployeeMap");
                    Assert.Equal(2, me.MappedEmployeeCount);

                    // This adds 33333 as row 2; clearing its employee cell on the next line brings
                    // up the empty-value message.
                    Type(grid, 0, grid.NewRowIndex, "33333");
                    Type(grid, 1, 2, "");
                    Ui.Until(() => dialogs.Messages.Count > 0);
                    Assert.Equal("Invalid value: The RALLATO EmployeeID entered cannot be empty", dialogs.Messages[0]);

                    Type(grid, 0, grid.NewRowIndex, "abc");
                    Ui.Until(() => dialogs.Messages.Count > 1);
                    Assert.Equal("Invalid value: The Edge Associate ID entered must be numeric", dialogs.Messages[1]);

                    // Three rows remain: the two seeded rows and 33333, which stays even though
                    // its employee ID was refused, while the "abc" row is not counted.
                    Assert.Equal(3, me.MappedEmployeeCount);
                    List<EdgeDealer.StoreMap.EmployeeMap> employees = EdgeDealer.StoreMap.EmployeeMap.ListFromJSON(me.ToString());
                    Assert.Equal(new[] { 12345, 22222, 33333 }, employees.Select(e => e.EdgeAssociateID));
                    Assert.True(string.IsNullOrEmpty(employees[2].TRAXemployeeID));
                }
            });
        }
    }
}
