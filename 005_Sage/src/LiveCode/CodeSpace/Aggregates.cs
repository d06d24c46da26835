using System;
using System.Data;
using System.Collections;
using Sage.STO.ABStoredProcedures;

namespace Sage.LiveCode.CodeSpace
{
    /// <summary>
    /// Each function replaces the contents of the DataSet passed in with one table holding one row
    /// and one column named like AVG_RESULTS. Callers read the result from that same object, and
    /// the original rows are gone afterwards.
    /// </summary>
    internal class Aggregates
    {
        //
        // AVG function.
        //
        public static void AVG(
            DataSet dataSet,
            string fieldName)
        {
            if (dataSet.Tables.Count == 0)
            {
                UpdateDataSetWithValue(dataSet, "AVG_RESULTS", typeof(double), 0);
                return;
            }

            DataTable table = dataSet.Tables[0];

            DataColumn column = table.Columns[fieldName];
            if (column == null)
            {
                UpdateDataSetWithValue(dataSet, "AVG_RESULTS", typeof(double), 0);
                return;
            }

            // If the column isn't some kind of number, just return 0.
            if (!IsNumberType(column.DataType))
            {
                // A non-numeric column yields 0 rather than an error.
                UpdateDataSetWithValue(dataSet, "AVG_RESULTS", typeof(double), 0);
                return;
            }

            double sum = 0;
            double converted;
            int valueCount = 0;
            if (table.Rows.Count != 0)
            {
                foreach (DataRow dataRow in table.Rows)
                {
                    // A null holds no value, so it counts neither in the sum nor in the division.
                    if (dataRow.IsNull(fieldName))
                    {
                        continue;
                    }
                    // Each value is converted to double, so mixed integer widths add up alike; a
                    // char goes by its code, as Convert takes no char to double.
                    object value = dataRow[fieldName];
                    converted = (double)Convert.ChangeType(value is char ? Convert.ToInt32(value) : value, typeof(double));
                    sum += converted;
                    valueCount++;
                }

                // Rows 2, 4, null and 9 give 15 / 3 = 5. A table with no values skips the division
                // and reports 0.
                if (valueCount != 0)
                {
                    sum /= valueCount;
                }
            }

            UpdateDataSetWithValue(dataSet, "AVG_RESULTS", typeof(double), sum);
        }

        //
        // SUM function.
        //
        public static void SUM(
            DataSet dataSet,
            string fieldName)
        {
            if (dataSet.Tables.Count == 0)
            {
                UpdateDataSetWithValue(dataSet, "SUM_RESULTS", typeof(double), 0);
                return;
            }

            DataTable table = dataSet.Tables[0];

            DataColumn column = table.Columns[fieldName];
            if (column == null)
            {
                UpdateDataSetWithValue(dataSet, "SUM_RESULTS", typeof(double), 0);
                return;
            }

            // If the column isn't some kind of number, just return 0.
            if (!IsNumberType(column.DataType))
            {
                UpdateDataSetWithValue(dataSet, "SUM_RESULTS", typeof(double), 0);
                return;
            }

            double sum = 0;
            double converted;
            foreach (DataRow dataRow in table.Rows)
            {
                // A null holds no value, so it adds nothing.
                if (dataRow.IsNull(fieldName))
                {
                    continue;
                }
                // Values are summed as doubles, so the result column is double whatever the source
                // type; a char goes by its code, as in AVG.
                object value = dataRow[fieldName];
                converted = (double)Convert.ChangeType(value is char ? Convert.ToInt32(value) : value, typeof(double));
                sum += converted;
            }

            UpdateDataSetWithValue(dataSet, "SUM_RESULTS", typeof(double), sum);
        }

        //
        // COUNT function.
        //
        public static void COUNT(
            DataSet dataSet)
        {
            if (dataSet.Tables.Count == 0)
            {
                UpdateDataSetWithValue(dataSet, "COUNT_RESULTS", typeof(int), 0);
                return;
            }

            DataTable table = dataSet.Tables[0];

            // Note: We don't look at the column to see whether it
            // is some kind of number or not. Count works on any kind of object

            int rowCount = table.Rows.Count;

            UpdateDataSetWithValue(dataSet, "COUNT_RESULTS", typeof(int), rowCount);
        }

        //
        // MIN function.
        //
        public static void MIN(
            DataSet dataSet,
            string selectField)
        {
            if (dataSet.Tables.Count == 0)
            {
                // The fallbacks report an int 0 even when the field is not numeric.
                UpdateDataSetWithValue(dataSet, "MIN_RESULTS", typeof(int), 0);
                return;
            }

            DataTable table = dataSet.Tables[0];

            DataColumn column = table.Columns[selectField];
            if (column == null)
            {
                UpdateDataSetWithValue(dataSet, "MIN_RESULTS", typeof(int), 0);
                return;
            }

            // Add all items in the column to the ArrayList. We'll then sort
            // the ArrayList and return the smallest value. Inefficient, but
            // easier to implement than a binary search tree or some such thing.
            // A null holds no value and compares with none, so it is left out; LiveCode will
            // only call this function when there is at least one row in the result set

            ArrayList columnData = new ArrayList();
            foreach (DataRow dataRow in table.Rows)
            {
                if (!dataRow.IsNull(selectField))
                {
                    columnData.Add(dataRow[selectField]);
                }
            }

            // ArrayList.Sort uses each element's own comparison and puts them in ascending order.
            // Values 7, 3, 5 become 3, 5, 7, so the minimum is first.
            columnData.Sort();

            if (columnData.Count > 0)
            {
                // The result column takes the source column's type, unlike the int 0 fallbacks.
                UpdateDataSetWithValue(dataSet, "MIN_RESULTS", column.DataType, columnData[0]);
            }
            else
            {
                // Every value was null.
                UpdateDataSetWithValue(dataSet, "MIN_RESULTS", typeof(int), 0);
            }
        }

        //
        // MAX function.
        //
        public static void MAX(
            DataSet dataSet,
            string selectField)
        {
            if (dataSet.Tables.Count == 0)
            {
                UpdateDataSetWithValue(dataSet, "MAX_RESULTS", typeof(int), 0);
                return;
            }

            DataTable table = dataSet.Tables[0];

            DataColumn column = table.Columns[selectField];
            if (column == null)
            {
                UpdateDataSetWithValue(dataSet, "MAX_RESULTS", typeof(int), 0);
                return;
            }

            // As in MIN, nulls are left out.
            ArrayList columnData = new ArrayList();
            foreach (DataRow dataRow in table.Rows)
            {
                if (!dataRow.IsNull(selectField))
                {
                    columnData.Add(dataRow[selectField]);
                }
            }

            columnData.Sort();

            if (columnData.Count > 0)
            {
                // After the ascending sort the last element is the maximum. Values 7, 3, 5 give 7.
                UpdateDataSetWithValue(dataSet, "MAX_RESULTS", column.DataType, columnData[columnData.Count - 1]);
            }
            else
            {
                // Every value was null.
                UpdateDataSetWithValue(dataSet, "MAX_RESULTS", typeof(int), 0);
            }
        }

        //
        // Clear the input data set and build an “aggregate result”
        // data set.
        //
        private static void UpdateDataSetWithValue(
            DataSet dataSet,
            string columnName,
            System.Type type,
            object aggregateValue)
        {
            // Clear the input, we don't want log any fields from it.
            dataSet.Tables.Clear();

            // Build a new table which contains the aggregate value.
            DataTable table = new DataTable();
            // The one column is named after the aggregate so callers can find it by name.
            table.Columns.Add(columnName, type);
            table.Rows.Add(new object[] { aggregateValue });

            // Add the new table to the new dataset.
            dataSet.Tables.Add(table);
        }

        /// <summary>
        /// Only these types count as numbers. A column of any other type, decimal among them, makes
        /// AVG and SUM report 0.
        /// </summary>
        private static bool IsNumberType(System.Type t)
        {
            bool rslt = false;

            if ((t == typeof(double)) ||
                (t == typeof(System.UInt32)) ||
                (t == typeof(System.Int32)) ||
                (t == typeof(System.UInt16)) ||
                (t == typeof(System.UInt64)) ||
                (t == typeof(System.Int16)) ||
                (t == typeof(System.Int64)) ||
                (t == typeof(float)) ||
                (t == typeof(byte)) ||
                (t == typeof(char)))
            {
                rslt = true;
            }

            return rslt;
        }
    }
}
