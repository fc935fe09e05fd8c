// Stand-in for ExcelDataReader.DataSet (not served here; not the real package): its AsDataSet() extension, which the
// 001 web app's BulkCreationController calls on the readers of ExcelDataReader (served, 3.6.0). Each sheet becomes
// a table named after it, with columns Column0, Column1, ... and every row of the sheet, the first one included;
// empty cells are DBNull.
using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelDataReader
{
    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader self)
        {
            self.Reset();
            var result = new DataSet();
            do
            {
                var rows = new List<object[]>();
                int width = 0;
                while (self.Read())
                {
                    var row = new object[self.FieldCount];
                    for (int column = 0; column < row.Length; column++)
                    {
                        row[column] = self.GetValue(column);
                    }
                    rows.Add(row);
                    width = Math.Max(width, row.Length);
                }
                var table = new DataTable(self.Name);
                for (int column = 0; column < width; column++)
                {
                    table.Columns.Add("Column" + column, typeof(object));
                }
                foreach (object[] row in rows)
                {
                    table.Rows.Add(row);
                }
                result.Tables.Add(table);
            }
            while (self.NextResult());
            return result;
        }
    }
}
