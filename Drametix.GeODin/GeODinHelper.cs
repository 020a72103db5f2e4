/*
 * Builds identifiers for GeODin records and reads or writes the database through the shared static
 * Data.DataSource, so Data.CreateDataSource must have run before any query here. Project ids and
 * INVIDs are built from random letters, the current month and zero-padded numbers, while the
 * GetMax methods return the highest LOCID, SMPID, ADC_ID or RECID (0 for no rows) for callers to
 * add one to. ReserveSMPID inserts and numbers a measurement row in one statement and reloads it
 * by a GUID sample name. The unit lookups merge fixed coordinate units with rows from a
 * GEODIN_SYS_*STRS table, taking the metric or US part of FIELD_UNIT. A registry helper writes one
 * setting under the current user's GeODin database key.
 */
namespace Drametix.GeODin
{
    using Microsoft.Win32;
    using System;
    using System.Data.Common;
    using System.Data.Odbc;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Text;
    using System.Text.RegularExpressions;
    using Drametix.GeODin.Object;

    public class GeODinHelper
    {
        /// <summary>
        /// Returns six characters: two capital letters followed by the two-digit year and month of
        /// the local clock.
        /// </summary>
        public static string GenerateUniqueProjectId()
        {
            StringBuilder builder = new StringBuilder();
            Random random = new Random();
            for (int i = 0; i < 2; i++)
            {
                // NextDouble lies in [0,1), so 26x+65 floors to 65..90, which are the character
                // codes of 'A' to 'Z'.
                builder.Append(Convert.ToChar(Convert.ToInt32(Math.Floor(26.0 * random.NextDouble() + 65.0))));
            }
            return string.Format("{0}{1}", builder.ToString(), DateTime.Now.ToString("yyMM"));
        }

        /// <summary>
        /// Pads locid to four digits and recid to three, e.g. "XY", 7, "PRB", 12 gives
        /// "XY0007PRB012"; larger values widen their part instead of being cut.
        /// </summary>
        public static string GetINVID(string projectid, short locid, string invType, short recid)
        {
            return string.Format("{0}{1}{2}{3}", new object[] { projectid, locid.ToString("0000"), invType, recid.ToString("000") });
        }

        /// <summary>
        /// The pattern is wrapped in % signs, so any GEN_DESC containing objectType as a substring
        /// counts as installed.
        /// </summary>
        public static bool IsObjectTypeInstalled(string objectType)
        {
            DbCommand cmd = Data.DataSource.CreateCommand("SELECT GEN_DESC FROM #GEODIN_SYS_LOCTYPES WHERE GEN_DESC LIKE @GEN_DESC");
            Data.DataSource.AddParameter(cmd, "GEN_DESC", string.Format("%{0}%", objectType));

            object ret = cmd.ExecuteScalar();

            // ExecuteScalar gives null when no row matches and DBNull when the first row's value
            // is empty; both mean not installed.
            return (ret != null && ret != Convert.DBNull ? true : false);
        }

        /// <summary>
        /// Follows location type to its tabs to their tab types and returns the INV_TYPE of the
        /// first row whose TAB_TYPE is 1, 6, 8 or 9.
        /// </summary>
        public static string LoadInvType(string object_Type)
        {
            DbCommand cmd = Data.DataSource.CreateCommand("SELECT LT3.INV_TYPE FROM GEODIN_SYS_LOCTYPES LT INNER JOIN GEODIN_SYS_LOCTABS LT2 ON LT2.GEN_DESC=LT.GEN_DESC INNER JOIN " +
                                                          " GEODIN_SYS_LOCTABTY LT3 ON LT3.TAB_DESC=LT2.TAB_DESC WHERE LT3.TAB_TYPE IN (1,6,8,9) AND LT.GEN_DESC =@GEN_DESC");
            Data.DataSource.AddParameter(cmd, "GEN_DESC", object_Type);

            object ret = cmd.ExecuteScalar();

            // No matching row makes ExecuteScalar return null, and the cast passes null through,
            // so both empty cases return null.
            return (ret != Convert.DBNull ? (string) ret : null);
        }

        /// <summary>
        /// MAX over no rows gives DBNull, so a project without locations yields 0 and its first new
        /// LOCID becomes 1.
        /// </summary>
        public static short GetMaxLOCID(string PRJ_ID)
        {
            short locID = 0;
            DbCommand cmd = Data.DataSource.CreateCommand("SELECT MAX(LOCID) FROM #GEODIN_LOC_LOCREG WHERE PRJ_ID=@PRJ_ID");
            Data.DataSource.AddParameter(cmd, "PRJ_ID", PRJ_ID); 

            object ret = cmd.ExecuteScalar();

            // Convert.ToInt16 throws if the stored maximum is above 32767.
            if (ret != Convert.DBNull)
                locID = (short) (locID + Convert.ToInt16(ret));
            
            return locID;
        }

        public static int GetMaxSMPID()
        {
            int smpID = 0;
            object obj = Data.DataSource.ExecuteScalar("SELECT MAX(SMPID) FROM #GEODIN_MES_MESREG");

            if (obj != Convert.DBNull)
                smpID = smpID + Convert.ToInt32(obj);
            
            return smpID;
        }

        /// <summary>
        /// Inserts the row and computes its SMPID inside one statement, so the number is taken from
        /// the table at insert time rather than from an earlier read. Example: recordNumber 0 and
        /// current maximum 150 give SMPID 151; an empty table counts as maximum 0. Returns false and
        /// a null record on any exception.
        /// </summary>
        public static bool ReserveSMPID(int recordNumber, string INVID, string INV_TYPE, string DAT_TYPE, out GeodinMESObject reservedRecord)
        {
            const string INSERT_COMMAND = "INSERT INTO #GEODIN_MES_MESREG (SMPID, INVID, SMPNAME, SMPDATE, SMPTIME, INV_TYPE, DAT_TYPE) SELECT IIF(MAX(SMPID) IS NULL, 0, MAX(SMPID))+{0}, @INVID, @SMPNAME, @SMPDATE, @SMPTIME, @INV_TYPE, @DAT_TYPE FROM #GEODIN_MES_MESREG";

            // The offset is raised by one so that 0 yields maximum + 1; recordNumber 2 with
            // maximum 150 gives 153, letting a caller reserve several numbers in turn.
            recordNumber++;

            // The command is bound to this connection, which the using block closes on both the
            // success and the failure return.
            using (DbConnection connection = Data.DataSource.CreateConnection())
            {
                connection.Open();

                try
                {
                    // The GUID name is the only handle on the new row, because the insert does not
                    // return the SMPID it computed.
                    Guid uniqueName = Guid.NewGuid();

                    // recordNumber is formatted into the SQL text as a number; the other values
                    // are parameters.
                    DbCommand insertCommand = Data.DataSource.CreateCommand(string.Format(INSERT_COMMAND, recordNumber), connection);

                    Data.DataSource.AddParameter(insertCommand, "INVID", INVID);
                    Data.DataSource.AddParameter(insertCommand, "SMPNAME", uniqueName.ToString());
                    Data.DataSource.AddParameter(insertCommand, "SMPDATE", DateTime.Today);
                    Data.DataSource.AddParameter(insertCommand, "SMPTIME", DateTime.Now.ToString("HH:mm"));
                    Data.DataSource.AddParameter(insertCommand, "INV_TYPE", INV_TYPE);
                    Data.DataSource.AddParameter(insertCommand, "DAT_TYPE", DAT_TYPE);

                    Data.DataSource.ExecuteNonQuery(insertCommand);

                    reservedRecord = GeodinMESObject.LoadBySMPNAME(uniqueName.ToString());

                }
                catch (Exception)
                {
                    // The out parameter must be assigned on every return path, so failure sets it
                    // to null.
                    reservedRecord = null;

                    return false;
                }
            }

            return true;
        }

        public static int GetMaxADCID()
        {
            int adcID = 0;
            object obj = Data.DataSource.ExecuteScalar("SELECT MAX(ADC_ID) FROM #GEODIN_ADC_ADCLINK");

            if (obj != Convert.DBNull)
                adcID = adcID + Convert.ToInt32(obj);
            
            return adcID;
        }

        public static short GetMaxRECID(string tableName, string projid, short locid)
        {
            short recid = 0;
            // The table name goes into the SQL text; only project and location are parameters, and
            // MAX is taken within that one location.
            DbCommand cmd = Data.DataSource.CreateCommand(string.Format("SELECT MAX(RECID) FROM #{0} WHERE PRJ_ID = @PRJ_ID AND LOCID = @LOCID", tableName));

            Data.DataSource.AddParameter(cmd, "PRJ_ID", projid);
            Data.DataSource.AddParameter(cmd, "LOCID", locid);

            object ret = cmd.ExecuteScalar();

            if (ret != Convert.DBNull)
                recid = (short) (recid + Convert.ToInt16(ret));

            return recid;
        }

        /// <summary>
        /// Only compared against Metric below; any value other than Metric selects feet and the
        /// second unit of FIELD_UNIT.
        /// </summary>
        public enum UnitStandard
        {
            Metric = 0,
            US = 64
        }

        /// <summary>
        /// Returns a new dictionary on each call, so callers may add entries to it; table names
        /// other than the three listed give an empty one.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, UnitFormat> GetStaticColumnUnits(string tableName, UnitStandard unitStandard)
        {
            var unitsDictionary = new System.Collections.Generic.Dictionary<string, UnitFormat>();

            if (tableName == "GEODIN_LOC_LOCREG")
            {
                unitsDictionary.Add("XCOORD", new UnitFormat(unitStandard == UnitStandard.Metric ? "m" : "ft", 2));
                unitsDictionary.Add("YCOORD", new UnitFormat(unitStandard == UnitStandard.Metric ? "m" : "ft", 2));
                unitsDictionary.Add("ZCOORDB", new UnitFormat(unitStandard == UnitStandard.Metric ? "m" : "ft", 2));
                unitsDictionary.Add("ZCOORDE", new UnitFormat(unitStandard == UnitStandard.Metric ? "m" : "ft", 2));
            }

            if (tableName == "GEODIN_LOC_PRBREG" || tableName == "GEODIN_LOC_FILREG")
            {
                unitsDictionary.Add("XCOORD", new UnitFormat(unitStandard == UnitStandard.Metric ? "m" : "ft", 2));
                unitsDictionary.Add("YCOORD", new UnitFormat(unitStandard == UnitStandard.Metric ? "m" : "ft", 2));
                unitsDictionary.Add("ZCOORDB", new UnitFormat(unitStandard == UnitStandard.Metric ? "m" : "ft", 2));
                unitsDictionary.Add("ZCOORDE", new UnitFormat(unitStandard == UnitStandard.Metric ? "m" : "ft", 2));
                unitsDictionary.Add("INVZBEG", new UnitFormat(unitStandard == UnitStandard.Metric ? "m" : "ft", 2));
                unitsDictionary.Add("INVZEND", new UnitFormat(unitStandard == UnitStandard.Metric ? "m" : "ft", 2));
            }

            return unitsDictionary;
        }

        /// <summary>
        /// Fixed units win; otherwise the unit is read from the structure table of the table's
        /// group.
        /// </summary>
        public static UnitFormat GetTableColumnUnit(string tableName, string columnName, UnitStandard unitStandard)
        {
            var staticColumnUnits = GetStaticColumnUnits(tableName, unitStandard);
            if (staticColumnUnits.ContainsKey(columnName))
                return staticColumnUnits[columnName];

            // get the description of the table (ex. GEODIN_LOC_??G)
            var tableRegEx = @"GEODIN_(\w{3})_\w*";
            var descRegEx =  @"GEODIN_\w{3}_((\w{3})\w*)";
            var formatRegEx = @"(([^_]+)(?:_([^_|@]*)@(\d+\.\d*))?)";
           
            if (!Regex.IsMatch(tableName, tableRegEx))
                return null;

            var tableGroup = Regex.Match(tableName, tableRegEx).Groups[1].Value;
            // For "GEODIN_LOC_PRBREG" the group is "LOC" and the whole suffix "PRBREG" is used;
            // for other groups only the first three suffix letters are matched.
            var tableDesc = Regex.Match(tableName, descRegEx).Groups[tableGroup == "LOC" ? 1 : 2].Value;

            // Group and description are placed into the SQL text, so the query reads
            // GEODIN_SYS_LOCSTRS with TAB_DESC LIKE 'PRBREG%' in the example above.
            var cmd = Data.DataSource.CreateCommand(string.Format("SELECT FIELD_NAME, FIELD_DEC, FIELD_UNIT FROM #GEODIN_SYS_{0}STRS WHERE TAB_DESC LIKE '{1}%' AND FIELD_NAME = @FIELD_NAME", tableGroup, tableDesc));
            Data.DataSource.AddParameter(cmd, "FIELD_NAME", columnName);

            using (DbDataReader r = Data.DataSource.GetReader(cmd))
            {
                // Only the first matching structure row is used; no row returns null.
                if (r.Read())
                {
                    return new UnitFormat(Regex.Match(Convert.ToString(r[2]), formatRegEx).Groups[unitStandard == UnitStandard.Metric ? 2 : 3].Value, Convert.ToInt32(r[1]));
                }
            }

            return null;
        }

        public static System.Collections.Generic.Dictionary<string, UnitFormat> GetTableColumnsUnits(string tableName, UnitStandard unitStandard)
        {
            // ADC tables and the measurement register get no unit dictionary at all, unlike an
            // unrecognised table name, which returns the fixed units.
            if (tableName.StartsWith("GEODIN_ADC"))
                return null;

            if (tableName == "GEODIN_MES_MESREG")
                return null;
            
            var unitsDictionary = GetStaticColumnUnits(tableName, unitStandard);

            // get the description of the table (ex. GEODIN_LOC_??G)
            var tableRegEx = @"GEODIN_(\w{3})_\w*";
            var descRegEx =  @"GEODIN_\w{3}_((\w{3})\w*)";
            // Unlike the single-column pattern, the "_unit@number" part is required here, so a
            // FIELD_UNIT without it gives an empty unit for both standards.
            var formatRegEx = @"(([^_]*)_([^_|@]*)@(\d+\.\d*))";

            if (!Regex.IsMatch(tableName, tableRegEx))
                return unitsDictionary;

            var tableGroup = Regex.Match(tableName, tableRegEx).Groups[1].Value;
            var tableDesc = Regex.Match(tableName, descRegEx).Groups[tableGroup == "LOC" ? 1 : 2].Value;

            // No field filter is applied, so every field of every TAB_DESC starting with the
            // description is read.
            using (DbDataReader r = Data.DataSource.GetReader(string.Format("SELECT FIELD_NAME, FIELD_DEC, FIELD_UNIT FROM #GEODIN_SYS_{0}STRS WHERE TAB_DESC LIKE '{1}%'", tableGroup, tableDesc)))
            {
                while (r.Read())
                {
                    // Fixed units take precedence over the structure rows, and of a field listed
                    // under several matching TAB_DESC values the first row is used.
                    if (!unitsDictionary.ContainsKey(r[0].ToString()))
                        unitsDictionary.Add(r[0].ToString(), new UnitFormat(Regex.Match(r[2].ToString(), formatRegEx).Groups[unitStandard == UnitStandard.Metric ? 2 : 3].Value, int.Parse(r[1].ToString())));
                }
            }

            return unitsDictionary;
        }

        /// <summary>
        /// Create a new key to store a settting for the GEODIN part
        /// </summary>
        /// <param name="key">The key to store the setting to.</param>
        /// <param name="paramName">The name of the setting.</param>
        /// <param name="paramValue">The settings value.</param>
        /// <returns>True when the key has been created successfully otherwise false</returns>
        public static bool CreateReqistryKey(string key, string paramName, object paramValue)
        {
            try
            {
                // The parent key is opened writable and is not created; without it the method
                // returns false.
                RegistryKey parent = Registry.CurrentUser.OpenSubKey(@"Software\GeODin-System\Database", true);

                if (parent == null)
                    return false;

                RegistryKey GeodinKey = parent.OpenSubKey(key, true);

                // A missing subkey is created, so repeated calls overwrite the same value rather
                // than failing.
                if (GeodinKey == null)
                    GeodinKey = parent.CreateSubKey(key);

                // SetValue picks the registry value kind from the runtime type of paramValue, e.g.
                // a string becomes a string value.
                GeodinKey.SetValue(paramName, paramValue);
                GeodinKey.Close();
                parent.Close();
                return true;
            }
            catch (Exception)
            {
                // Any exception, such as missing write permission, is reported only as false.
                return false;
            }

        }
    }
}
