/*
 * Reads a workbook with ExcelDataReader from the given stream and builds one read-only grid tab
 * per sheet, each named after its sheet. Columns are labelled with spreadsheet letters and rows
 * are numbered from 1 in their header cells. The sheet's first row is shown as data, not as column
 * headers.
 */
using ExcelDataReader;
using System.IO;
using System.Windows.Forms;

namespace K3Excel
{
    // Every sheet of an .xls or .xlsx file as a tab with its cells' values (no formatting, no formulas).
    public class ucExcelSpreadsheet : UserControl
    {
        public ucExcelSpreadsheet(MemoryStream stream)
        {
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            // The stream may already have been written or read; the reader needs it from the
            // start.
            stream.Position = 0;
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersWidth = 60 };
                    // Column headers follow the spreadsheet letters: index 27 gives ColumnName(0)
                    // = "A" followed by 'A' + 1, so "AB", and index 25 gives "Z".
                    for (int i = 0; i < reader.FieldCount; i++)
                        grid.Columns.Add(ColumnName(i), ColumnName(i));
                    // A sheet with no columns produces an empty tab, because the FieldCount check
                    // stops rows from being added to a grid that has no columns.
                    while (reader.FieldCount > 0 && reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        for (int i = 0; i < values.Length; i++)
                            values[i] = reader.GetValue(i);
                        int row = grid.Rows.Add(values);
                        grid.Rows[row].HeaderCell.Value = (row + 1).ToString();
                    }
                    TabPage page = new TabPage(reader.Name);
                    page.Controls.Add(grid);
                    tabs.TabPages.Add(page);
                }
                while (reader.NextResult());
            }
            Controls.Add(tabs);
        }

        // A, B, ..., Z, AA, AB, ... as in the spreadsheet program.
        static string ColumnName(int index) => (index >= 26 ? ColumnName(index / 26 - 1) : "") + (char)('A' + index % 26);
    }
}
