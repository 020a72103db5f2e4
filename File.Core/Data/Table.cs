using System;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace File.Core.Data
{
	/// <summary>
	/// The file table class to support files format read and write infrastructure
	/// </summary>
	[Serializable]
	public class Table : DataTable
	{
		#region Private Members
		/// <summary>
		/// A private index of the current row
		/// </summary>
		private int rowIndex = 0;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Table"/> class.
		/// </summary>
		public Table() : base()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="Table"/> class using Serialization info and Streaming context
		/// </summary>
		public Table(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="Table"/> class using table name
		/// </summary>
		/// <param name="name">The name.</param>
		public Table(string name) : this() 
		{ 
			TableName = name; 
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Table"/> class using table name and schema
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="shema">The shema</param>
		public Table(string name, DataTable shema) : this() 
		{
			this.TableName = name;

			// Create Schema
			foreach (DataRow row in shema.Rows)
			{
				// Reads the column name from position 0 and the type name from position 5 of each
				// schema row. Type.GetType returns null for a name it cannot resolve.
				this.Columns.Add(row[0].ToString(), Type.GetType(row[5].ToString()));
				// Stores the column size as the "Size" extended property. A DBNull size makes
				// Convert.ToInt32 throw.
				this.Columns[row[0].ToString()].ExtendedProperties.Add("Size", Convert.ToInt32(row["ColumnSize"]));
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String" /> that represents this instance.</returns>
		public override string ToString()
		{
			var value = new StringBuilder();
			// The header and column-name line come first, so the table prints its layout even when
			// it has no rows.
			value.AppendLine(String.Format("---------------------------{0}---------------------------", this.TableName));
			foreach (DataColumn col in this.Columns)
				value.AppendFormat("| {0} |", col.ColumnName);
			value.AppendLine();

			foreach (DataRow row in this.Rows)
			{
				// ItemArray is in column order, so each value lines up with the names printed
				// above.
				foreach (object item in row.ItemArray)
					value.AppendFormat("| {0} |", item);
				value.AppendLine();
			}
			value.AppendLine(String.Format("---------------------------------------------------------"));
			return value.ToString();
		}

		/// <summary>
		/// Gets the Value of The Current Row with Respect to Column (Name of the Column)
		/// </summary>
		/// <param name="column">The Name of the Column.</param>
		/// <returns>The Value of The Current Row</returns>
		public object GetRowColumnValue(string column)
		{
			// Returns null when the cursor is past the last row (including an empty table) or the
			// column is unknown, instead of throwing.
			if (this.Rows.Count <= rowIndex || !this.Columns.Contains(column)) return null;

			return Rows[rowIndex][column];
		}

		/// <summary>
		/// Gets the Value of The Row Relative to the Current with Respect to Column (Name of the Column)
		/// </summary>
		/// <param name="column">The Name of the Column.</param>
		/// <param name="offsetIndex">The Index Offset witch Respect to the Current Row.</param>
		/// <returns>The Value of The Relative Row</returns>
		public object GetRowColumnValue(string column, int offsetIndex)
		{
			// The offset may be negative. For example, with rowIndex 3 and offset -2 this reads
			// row 1, and any target outside 0..Count-1 returns null.
			if (!(this.Rows.Count > rowIndex + offsetIndex && rowIndex + offsetIndex >= 0 && Columns.Contains(column))) return null;

			return Rows[rowIndex + offsetIndex][column];
		}


		/// <summary>
		/// Gets the Value of The Row Relative to the Current with Respect to Column (Name of the Column),
		/// but only if the values for the determined filter column is the same for the current row and the offset value.
		/// </summary>
		/// <param name="column">The Name of the Column.</param>
		/// <param name="offsetIndex">The Index Offset witch Respect to the Current Row.</param>
		/// <param name="filterColumn">The Filter Column.</param>
		/// <returns>The Value of The Relative Row or null of not the same</returns>
		public object GetRowColumnValue(string column, int offsetIndex, string filterColumn)
		{
			// Only the column is checked. A filterColumn that is not in the table makes the
			// comparison below throw.
			bool isValid = rowIndex + offsetIndex >= 0 && this.Rows.Count > rowIndex + offsetIndex && Columns.Contains(column);
			if (!(isValid)) return null;
			// Values are compared as trimmed text, so "A " and "A" count as equal, and DBNull
			// matches an empty string.
			if (Rows[rowIndex][filterColumn].ToString().Trim() == Rows[rowIndex + offsetIndex][filterColumn].ToString().Trim())
				return Rows[rowIndex + offsetIndex][column];

			return null;
		}

		/// <summary>
		/// Moves to The Next Row
		/// </summary>
		public void NextRow()
		{
			// Stops at the last row and never moves past it. On an empty table the index stays at
			// 0.
			if (Rows.Count - 1 > rowIndex)
				rowIndex++;
		}

		/// <summary>
		/// Reset Current Row Index to Zero
		/// </summary>
		public void ResetRowIndex()
		{
			rowIndex = 0;
		}

		/// <summary>
		/// Sets a Row Index to an Specified Value
		/// </summary>
		/// <param name="ind">The row index.</param>
		public void SetRowIndex(int ind)
		{
			// No bounds check is done here. An out-of-range index makes the getters return null
			// until it is reset.
			rowIndex = ind;
		}

		/// <summary>
		/// Gets the index of the current row.
		/// </summary>
		/// <returns>The index of the current row.</returns>
		public int GetRowIndex()
		{
			return rowIndex;
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// Gets the create table command text.
		/// </summary>
		/// <param name="dataTable">The data table.</param>
		/// <returns>A query to create a table.</returns>
		public static String GetCreateCommandText(DataTable dataTable)
		{
			String commandText = "";
			foreach (DataColumn column in dataTable.Columns)
			{
				// A column is skipped only when "Export" parses as false. A value that is not
				// "true" or "false" makes bool.Parse throw.
				if (column.ExtendedProperties.ContainsKey("Export") && !bool.Parse(column.ExtendedProperties["Export"].ToString())) continue;

				// Any type not listed here, including string, becomes Text. TimeSpan becomes
				// Text(8), which holds a value such as "12:34:56".
				if (column.DataType == typeof(int))
					commandText += string.Format("{0} Integer,", column.ColumnName);
				else if (column.DataType == typeof(long))
					commandText += string.Format("{0} Long,", column.ColumnName);
				else if (column.DataType == typeof(double))
					commandText += string.Format("{0} Double,", column.ColumnName);
				else if (column.DataType == typeof(DateTime))
					commandText += string.Format("{0} DateTime,", column.ColumnName);
				else if (column.DataType == typeof(TimeSpan))
					commandText += string.Format("{0} Text(8),", column.ColumnName);
				else
					commandText += string.Format("{0} Text,", column.ColumnName);
			}
			// TrimEnd removes the trailing comma. With every column skipped, the result is "CREATE
			// TABLE name ()". Names are inserted as they are, without quoting.
			return String.Format("CREATE TABLE {0} ({1})",
					dataTable.TableName,
					commandText.TrimEnd(new char[] { ',' }));
		}
		#endregion

		#region Sort
		/// <summary>
		/// Sorts the specified sort columns.
		/// </summary>
		/// <param name="sortColumns">The sort columns.</param>
		public void Sort(string sortColumns)
		{
			// The rows are selected from a copy because the Rows.Clear call below would detach the
			// original rows before they were re-added.
			DataRow[] rows = this.Copy().Select(string.Empty, sortColumns);
			this.Rows.Clear();
			// Rows are re-added by value, so the new rows are in the Added state. All is used only
			// for its loop and always runs to the end.
			rows.All(row => { this.Rows.Add(row.ItemArray); return true; });
		}
		#endregion
	}
}
