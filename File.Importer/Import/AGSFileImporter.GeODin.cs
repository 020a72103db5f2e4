using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Drametix.GeODin;
using Drametix.GeODin.Object;
using File.Core;
using File.Core.Data;
using File.Importer.Properties;
using GeODinData = Drametix.GeODin.Data;

namespace File.Importer.Import
{
    partial class AGSFileImporter
    {
        #region GeODin Export
        /// <summary>
        /// The export to a GeODin database: copies the empty GeODin database (GeODin_empty.mdb in the program's
        /// folder) to path and stores in it the project, named after ProjectID, with UnitStandard as its option;
        /// each location of the LOCA group (AGS 3.1: HOLE) as a location of the object type of LayerStandard; each
        /// SAMP row as a sample of its location and each GEOL row as a row of the object type's layer table
        /// (GEODIN_LOC_&lt;INV_TYPE&gt;). Numbers are rounded to the decimals of their field for UnitStandard.
        /// </summary>
        /// <param name="path">The new GeODin database.</param>
        /// <returns>False, with Error messages, when the object type is not installed (then nothing is stored)
        /// or when a row could not be stored.</returns>
        private bool ExportToGeODin(string path)
        {
            try
            {
                OnMessage(ErrorType.Progress, Resource.geode_import_generatingdb);
                FillDestinationTables();
                System.IO.File.Copy(Drametix.Common.File.ResolveRelativePath("GeODin_empty.mdb"), path, true);
                GeODinData.CreateDataSource(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", path));

                // LoadInvType also gives the object type's layer table; a type without one is not usable.
                string objectType = GetObjectType(LayerStandard);
                string invType = GeODinHelper.IsObjectTypeInstalled(objectType) ? GeODinHelper.LoadInvType(objectType) : null;
                if (string.IsNullOrEmpty(invType))
                {
                    OnError(Resource.geode_objectTypeNotInstalled.Replace("[FILE]", Path.GetFileName(filePath ?? path))
                        .Replace(" line [LINENUMBER]", string.Empty).Replace("[NAME]", objectType), path);
                    return false;
                }

                OnMessage(ErrorType.Progress, Resource.geode_import_exporttodb.Replace("[TYPE]", "GeODin"));

                Project project = new Project((int)UnitStandard, "P") { PRJ_NAME = ProjectID };
                if (!project.Store())
                {
                    OnError(string.Format("The project '{0}' could not be stored in the GeODin database.", ProjectID), path);
                    return false;
                }

                string loca = Type == ImportType.AGS3 ? "HOLE" : "LOCA";
                string key = loca + "_ID";
                bool result = true;

                Dictionary<string, short> locations = new Dictionary<string, short>();
                Dictionary<string, UnitFormat> units = GeODinHelper.GetTableColumnsUnits("GEODIN_LOC_LOCREG", UnitStandard);
                foreach (DataRow row in GetRows(loca))
                {
                    GeodinLOCObject location = new GeodinLOCObject
                    {
                        PRJ_ID = project.PRJ_ID,
                        LOCTYPE = objectType,
                        XCOORD = ToNumber(row, loca + "_NATE", units["XCOORD"]),
                        YCOORD = ToNumber(row, loca + "_NATN", units["YCOORD"]),
                        ZCOORDB = ToNumber(row, loca + "_GL", units["ZCOORDB"]),
                        ZCOORDE = ToNumber(row, loca + "_FDEP", units["ZCOORDE"]),
                        SHORTNAME = GetText(row, key),
                        LONGNAME = GetText(row, key)
                    };
                    if (location.Store())
                        locations[location.SHORTNAME] = location.LOCID.Value;
                    else
                        result = OnStoreFailed("location", GetText(row, key), path);
                }

                units = GeODinHelper.GetTableColumnsUnits("GEODIN_LOC_PRBREG", UnitStandard);
                foreach (DataRow row in GetRows("SAMP"))
                {
                    short locid;
                    GeodinPRBObject sample = new GeodinPRBObject
                    {
                        PRJ_ID = project.PRJ_ID,
                        LOCID = locations.TryGetValue(GetText(row, key), out locid) ? locid : (short?)null,
                        INVZBEG = ToNumber(row, "SAMP_TOP", units["INVZBEG"]),
                        INVZEND = ToNumber(row, "SAMP_BASE", units["INVZEND"]),
                        INVNAME = GetText(row, "SAMP_REF")
                    };
                    if (!sample.LOCID.HasValue || !sample.Store(objectType))
                        result = OnStoreFailed("sample", string.Format("{0} {1}", GetText(row, key), sample.INVNAME), path);
                }

                string layerTable = "GEODIN_LOC_" + invType;
                List<TableColumnInfo> fields = TableColumnInfo.GetTableColumns(layerTable, UnitStandard);
                units = GeODinHelper.GetTableColumnsUnits(layerTable, UnitStandard);
                string insert = string.Format("INSERT INTO #{0} ({1}) VALUES ({2})", layerTable,
                    string.Join(", ", fields.Select(x => x.Name)), string.Join(", ", fields.Select(x => "@" + x.Name)));
                foreach (DataRow row in GetRows("GEOL"))
                {
                    short locid;
                    if (!locations.TryGetValue(GetText(row, key), out locid) || !StoreLayer(row, insert, fields, units, project.PRJ_ID, locid, layerTable, invType))
                        result = OnStoreFailed("layer", string.Format("{0} {1}", GetText(row, key), GetText(row, "GEOL_TOP")), path);
                }
                return result;
            }
            catch (Exception ex)
            {
                OnError(string.Format("Error occurred during export to '{0}'.", path), ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Stores a GEOL row as the next layer of its location: the key fields from the location, the others from
        /// the row's columns of the same name.
        /// </summary>
        private bool StoreLayer(DataRow row, string insert, List<TableColumnInfo> fields, Dictionary<string, UnitFormat> units,
            string projectID, short locid, string layerTable, string invType)
        {
            short recid = (short)(GeODinHelper.GetMaxRECID(layerTable, projectID, locid) + 1);
            DbCommand command = GeODinData.DataSource.CreateCommand(insert);
            foreach (TableColumnInfo field in fields)
            {
                object value;
                switch (field.Name)
                {
                    case "PRJ_ID": value = projectID; break;
                    case "LOCID": value = locid; break;
                    case "RECID": value = recid; break;
                    case "INVID": value = GeODinHelper.GetINVID(projectID, locid, invType, recid); break;
                    default:
                        UnitFormat unit;
                        string text = GetText(row, field.Name);
                        double? number = units.TryGetValue(field.Name, out unit) && (unit.Unit.Length > 0 || unit.Decimals > 0) ? ToNumber(row, field.Name, unit) : null;
                        value = number.HasValue ? number.Value : (object)(text.Length > 0 ? text : null);
                        break;
                }
                GeODinData.DataSource.AddParameter(command, field.Name, value);
            }

            try
            {
                GeODinData.DataSource.ExecuteNonQuery(command);
                return true;
            }
            catch (Exception ex)
            {
                Drametix.Logger.Log.Error(typeof(AGSFileImporter), string.Format("Error storing into {0} table", layerTable), ex);
                return false;
            }
        }

        private bool OnStoreFailed(string what, string name, string path)
        {
            OnError(string.Format("The {0} '{1}' could not be stored in the GeODin database.", what, name), path);
            return false;
        }

        /// <summary>
        /// The GeODin object type of the standard: its description, else its name.
        /// </summary>
        private static string GetObjectType(LayerStandard standard)
        {
            FieldInfo field = typeof(LayerStandard).GetField(standard.ToString());
            DescriptionAttribute description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return description != null ? description.Description : standard.ToString();
        }

        /// <summary>
        /// The rows of the group's exported table; none when the data lacks the group.
        /// </summary>
        private IEnumerable<DataRow> GetRows(string group)
        {
            Table table;
            return DestinationTables.TryGetValue(group, out table) ? table.Rows.Cast<DataRow>() : Enumerable.Empty<DataRow>();
        }

        private static string GetText(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? row[column].ToString().Trim() : string.Empty;
        }

        /// <summary>
        /// The column's value rounded to the unit's decimals; null when it is empty or no number.
        /// </summary>
        private static double? ToNumber(DataRow row, string column, UnitFormat unit)
        {
            double number;
            if (!double.TryParse(GetText(row, column), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return null;
            return Math.Round(number, unit.Decimals);
        }
        #endregion
    }
}
