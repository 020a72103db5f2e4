/*
 * Describes the columns of a data table as TableColumnInfo objects, each with an ID, name, size,
 * sort order, optional UnitFormat and, for some tables, a description, group and .NET type name.
 * GetTableColumns is the entry point: it parses the table name and, for MES and LOCREG tables,
 * reads field definitions from system structure tables through DataSource, choosing the metric or
 * the other unit from each field's unit string. Every other table name falls back to
 * GetStaticColumns, which builds columns from the DataSource schema and gives only coordinate
 * columns a unit. XML serialization keeps only ID and Name.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.Common;
using static Drametix.GeODin.Data;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Drametix.GeODin
{
    /// <summary>
    /// Pairs a unit label with a number of decimals; ToString yields only the label, so the
    /// decimals never appear in its text.
    /// </summary>
    public class UnitFormat
    {
        private string unit;
        private int decimals;

        public string Unit { get { return unit; } set { unit = value; } }
        public int Decimals { get { return decimals; } set { decimals = value; } }

        public UnitFormat(string unit, int decimals) { Unit = unit; Decimals = decimals; }
        public override string ToString()
        {
            return Unit;
        }
    }

    [XmlType(TypeName = "Column")][Serializable]
    public class TableColumnInfo
    {
        #region Variables
        private string id;
        private string name;
        private int size;
        private string description;
        private int sortnum;
        private UnitFormat unit;
        private string groupName;
        private string groupAbbreviation;
        private string type;
        #endregion Variables

        #region Properties

        /// <summary>
        /// Get or sets the ID for the column
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Get or sets the Name for the column
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// This and each later XmlIgnore property stays at its default when a column is
        /// deserialized.
        /// </summary>
        [XmlIgnore]
        public int Size
        {
            get { return size; }
            set { size = value; }
        }
        [XmlIgnore]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        [XmlIgnore]
        public int Sortnum
        {
            get { return sortnum; }
            set { sortnum = value; }
        }
        [XmlIgnore]
        public UnitFormat Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        [XmlIgnore]
        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; }
        }
        [XmlIgnore]
        public string GroupAbbreviation
        {
            get { return groupAbbreviation; }
            set { groupAbbreviation = value; }
        }
        [XmlIgnore]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        #endregion Properties

        public TableColumnInfo()
        {

        }

        /// <summary>
        /// Copies the name into Description and leaves the group fields and Type null;
        /// GetStaticColumns builds its columns with this overload.
        /// </summary>
        public TableColumnInfo(string id, string name, int size, int sortnum, UnitFormat unit)
        {
            this.id = id;
            this.name = name;
            this.size = size;
            this.sortnum = sortnum;
            this.Description = name;
            this.Unit = unit;
        }

        /// <summary>
        /// Constructor for table columns
        /// NOTE: This only works for LOCREGs and MES for now
        /// </summary>
        public TableColumnInfo(string id, string name, int size, int sortnum, UnitFormat unit,
            string description, string groupName, string groupAbbr, string type)
        {
            this.id = id;
            this.name = name;
            this.size = size;
            this.sortnum = sortnum;
            this.description = description;
            this.Unit = unit;
            this.groupName = groupName;
            this.groupAbbreviation = groupAbbr;
            // type must not be null, since ToUpper is called on it. Unit is assigned first because
            // the N case reads Unit.Decimals, and a null unit with type N would throw. Type ends
            // up as a full .NET name: N with 0 decimals gives System.Int32, N with 2 gives
            // System.Double, D or S gives System.DateTime.
            switch (type.ToUpper())
            {
                case "N":
                    this.type = Unit.Decimals == 0 ? typeof(int).ToString() : typeof(double).ToString();
                    break;
                case "D":
                case "S":
                    this.type = typeof(DateTime).ToString();
                    break;
                default:
                    this.type = typeof(string).ToString();
                    break;
            }
        }

        /// <summary>
        /// Creates a list of TableColumn based on the tablename
        /// NOTE: This only works for LOCREGs and MES for now
        /// </summary>
        /// <param name="tableName">GeODin Table Name</param>
        /// <returns>List of TableColumn</returns>
        public static List<TableColumnInfo> GetTableColumns(string tableName, GeODinHelper.UnitStandard unitStandard)
        {
            // For GEODIN_LOC_LOCREG the source group is LOC and the mnemonic is the whole LOCREG;
            // for GEODIN_MES_MESDATA the source is MES and only the first three letters, MES, are
            // kept. The patterns are not anchored, so a match anywhere in the name counts.
            string srcRegex = @"GEODIN_(\w{3})_\w*";
            string mnemonicRegex = @"GEODIN_\w{3}_((\w{3})\w*)";
            string unitRegex = @"(([^_]+)(?:_([^_|@]*)@(\d+\.\d*))?)";
            if (!Regex.IsMatch(tableName, srcRegex)) return GetStaticColumns(tableName, unitStandard);
            string src = Regex.Match(tableName, srcRegex).Groups[1].Value;
            string mnemonic = Regex.Match(tableName, mnemonicRegex).Groups[src == "LOC" ? 1 : 2].Value;
            if (mnemonic != "MES" && mnemonic != "LOCREG") return GetStaticColumns(tableName, unitStandard);

            List<TableColumnInfo> columns = new List<TableColumnInfo>();
            // The LEFT JOIN together with the DAT_TYPE IS NULL test keeps fields that have no
            // group row. Rows come ordered by group position, then field position, and that order
            // becomes the order of the returned list.
            DbCommand command = DataSource.CreateCommand(string.Format(@"SELECT STRS.TAB_DESC, STRS.FIELD_NAME, STRS.FIELD_TYPE, STRS.FIELD_LEN, STRS.FIELD_CNT, STRS.FIELD_DEC, STRS.FIELD_UNIT, STRS.FIELD_LONG, STFGRP.GRP_NAME, STRS.FIELD_GRP FROM #GEODIN_SYS_{0}STRS STRS LEFT JOIN #GEODIN_SYS_STFGRP STFGRP ON STFGRP.FIELD_GRP=STRS.FIELD_GRP WHERE STRS.TAB_DESC LIKE '{1}%' AND (STFGRP.DAT_TYPE='{1}' OR  STFGRP.DAT_TYPE IS NULL) ORDER BY STFGRP.GRP_CNT, STRS.FIELD_CNT", src, mnemonic));
            using (DbDataReader reader = DataSource.GetReader(command))
            {
                while (reader.Read())
                {
                    // TAB_DESC becomes the ID, FIELD_LONG the description and FIELD_GRP the group
                    // abbreviation; Convert.ToInt32 throws if FIELD_LEN, FIELD_CNT or FIELD_DEC is
                    // DBNull.
                    columns.Add(new TableColumnInfo(Convert.ToString(reader["TAB_DESC"]),
                        Convert.ToString(reader["FIELD_NAME"]), Convert.ToInt32(reader["FIELD_LEN"]), Convert.ToInt32(reader["FIELD_CNT"]),
                        new UnitFormat(Regex.Match(Convert.ToString(reader["FIELD_UNIT"]), unitRegex).Groups[unitStandard == GeODinHelper.UnitStandard.Metric ? 2 : 3].Value,
                        Convert.ToInt32(reader["FIELD_DEC"])), Convert.ToString(reader["FIELD_LONG"]), Convert.ToString(reader["GRP_NAME"]),
                        Convert.ToString(reader["FIELD_GRP"]), Convert.ToString(reader["FIELD_TYPE"])));
                }
            }
            return columns;
        }

        private static List<TableColumnInfo> GetStaticColumns(string tableName, GeODinHelper.UnitStandard unitStandard)
        {
            List<TableColumnInfo> columns = new List<TableColumnInfo>();
            DataTable schema = DataSource.GetTableSchema(tableName);
            // Only these names get a unit, m for metric and ft otherwise, each with 2 decimals;
            // List.Contains compares case-sensitively.
            List<string> coords = new List<string> { "XCOORD", "YCOORD", "ZCOORDB", "ZCOORDE", "INVZBEG", "INVZEND" };
            using (DataTableReader reader = schema.CreateDataReader())
            {
                while (reader.Read())
                {
                    // Each schema row is read as name in column 0, sort number in column 1 and
                    // size in column 2, and the name serves as both ID and Name.
                    if (coords.Contains(Convert.ToString(reader[0])))
                        columns.Add(new TableColumnInfo(Convert.ToString(reader[0]), Convert.ToString(reader[0]), Convert.ToInt32(reader[2]), Convert.ToInt32(reader[1]), new UnitFormat(unitStandard == GeODinHelper.UnitStandard.Metric ? "m" : "ft", 2)));
                    else
                        columns.Add(new TableColumnInfo(Convert.ToString(reader[0]), Convert.ToString(reader[0]), Convert.ToInt32(reader[2]), Convert.ToInt32(reader[1]), null));
                }
            }
            return columns;
        }
    }
}
