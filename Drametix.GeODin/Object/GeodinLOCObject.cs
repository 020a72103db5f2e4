/*
 * Maps rows of the #GEODIN_LOC_LOCREG table to GeodinLOCObject instances and writes them back.
 * Both Load overloads run a parameterized SELECT through DataSource and hand each row to Read,
 * which fills every property from the reader's current record. Store picks insert or update by
 * whether LOCID has a value. The insert path derives LOCID and INVID through GeODinHelper and
 * copies them onto the instance only after the command succeeds. The update path rewrites every
 * column except the PRJ_ID and LOCID key. CompareTo lets lists of these objects be sorted by
 * INVID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Drametix.GeODin.Data;
using System.Data.Common;
using Drametix.Logger;

namespace Drametix.GeODin.Object
{
    public class GeodinLOCObject : IComparable
    {
        #region GeodinLOCObject Properties

        /// <summary>
        /// Gets or sets the PRJ_ID
        /// </summary>
        public string PRJ_ID
        {
            get { return _prj_ID; }
            set { _prj_ID = value; }
        }
        private string _prj_ID;

        /// <summary>
        /// Gets or sets the LOCID
        /// </summary>
        public short? LOCID
        {
            get { return _locid; }
            set { _locid = value; }
        }
        /// <summary>
        /// Null marks an instance with no row yet, which makes Store insert instead of update.
        /// </summary>
        private short? _locid;

        /// <summary>
        /// Gets or sets the LOCTYPE
        /// </summary>
        public string LOCTYPE
        {
            get { return _loctype; }
            set { _loctype = value; }
        }
        private string _loctype;

        /// <summary>
        /// Gets or sets the INVID
        /// </summary>
        public string INVID
        {
            get { return _invid; }
            set { _invid = value; }
        }
        /// <summary>
        /// On insert this value is not used: Store generates a new INVID and overwrites this
        /// property once the insert succeeds.
        /// </summary>
        private string _invid;

        /// <summary>
        /// Gets or sets the OPT_PARAM
        /// </summary>
        public int OPT_PARAM
        {
            get { return _opt_param; }
            set { _opt_param = value; }
        }
        private int _opt_param;

        /// <summary>
        /// Gets or sets the XCOORD
        /// </summary>
        public double? XCOORD
        {
            get { return _xcoord; }
            set { _xcoord = value; }
        }
        private double? _xcoord;


        /// <summary>
        /// Gets or sets the YCOORD
        /// </summary>
        public double? YCOORD
        {
            get { return _ycoord; }
            set { _ycoord = value; }
        }
        private double? _ycoord;

        /// <summary>
        /// Gets or sets the ZCOORDB
        /// </summary>
        public double? ZCOORDB
        {
            get { return _zcoordb; }
            set { _zcoordb = value; }
        }
        private double? _zcoordb;

        /// <summary>
        /// Gets or sets the ZCOORDE
        /// </summary>
        public double? ZCOORDE
        {
            get { return _zcoorde; }
            set { _zcoorde = value; }
        }
        private double? _zcoorde;

        /// <summary>
        /// Gets or sets the SHORTNAME
        /// </summary>
        public string SHORTNAME
        {
            get { return _shortname; }
            set { _shortname = value; }
        }
        private string _shortname;

        /// <summary>
        /// Gets or sets the LONGNAME
        /// </summary>
        public string LONGNAME
        {
            get { return _longname; }
            set { _longname = value; }
        }
        private string _longname;

        /// <summary>
        /// Gets or sets the PHYSFILE
        /// </summary>
        public string PHYSFILE
        {
            get { return _physfile; }
            set { _physfile = value; }
        }
        private string _physfile;

        /// <summary>
        /// Gets or sets the LOCKINFO
        /// </summary>
        public string LOCKINFO
        {
            get { return _lockinfo; }
            set { _lockinfo = value; }
        }
        private string _lockinfo;


        #endregion

        #region Static Methods (Load)

        /// <summary>
        /// Loads all GeodinLOCObject with a certain LOCTYPE
        /// </summary>
        /// <param name="LOCTYPE"></param>
        /// <returns></returns>
        public static List<GeodinLOCObject> Load(string LOCTYPE)
        {
            List<GeodinLOCObject> result = new List<GeodinLOCObject>();

            // LIKE with the value wrapped in % matches any LOCTYPE that contains the argument, so
            // "B" matches "B" and "AB" alike; a null or empty argument yields "%%", which matches
            // every row with a non-null LOCTYPE.
            DbCommand cmd = DataSource.CreateCommand("SELECT * FROM #GEODIN_LOC_LOCREG WHERE LOCTYPE LIKE @LOCTYPE");

            DataSource.AddParameter(cmd, "LOCTYPE", "%" + LOCTYPE + "%");

            // The reader is disposed when the block ends, even if Read throws partway through the
            // rows.
            using (DbDataReader dbReader = DataSource.GetReader(cmd))
            {
                // Each row becomes a new object; with no matching rows the method returns an empty
                // list, never null.
                while(dbReader.Read())
                {
                    GeodinLOCObject locObject = new GeodinLOCObject();
                    locObject.Read(dbReader);
                    result.Add(locObject);
                }
            }

            return result;
        }

        /// <summary>
        /// Loads a GeodinLOCObject with PRJ_ID and certain LOCID
        /// </summary>
        /// <param name="PRJ_ID"></param>
        /// <param name="LOCID"></param>
        /// <returns></returns>
        public static GeodinLOCObject Load(string PRJ_ID, int LOCID)
        {
            DbCommand cmd = DataSource.CreateCommand(string.Format("SELECT * FROM #GEODIN_LOC_LOCREG WHERE PRJ_ID=@PRJ_ID AND LOCID=@LOCID"));

            DataSource.AddParameter(cmd, "PRJ_ID", PRJ_ID);
            // LOCID is taken as int here, while the property it matches is short?.
            DataSource.AddParameter(cmd, "LOCID", LOCID);

            using (DbDataReader dbReader = DataSource.GetReader(cmd))
            {
                // Only the first matching row is read; with no match the method returns null, and
                // the using block still disposes the reader.
                if (dbReader.Read())
                {
                    GeodinLOCObject locObject = new GeodinLOCObject();
                    locObject.Read(dbReader);
                    return locObject;
                }
            }

            return null;
        }

        /// <summary>
        /// Read data from the DataReader
        /// </summary>
        /// <param name="reader"></param>
        public void Read(DbDataReader reader)
        {
            // PRJ_ID, LOCTYPE and INVID are cast directly, so a DBNull in those columns throws
            // InvalidCastException.
            PRJ_ID = (string)reader["PRJ_ID"];
            // LOCID goes through ToString, so a DBNull becomes an empty string and throws
            // FormatException, and a value outside -32768..32767 throws OverflowException.
            LOCID = Convert.ToInt16(reader["LOCID"].ToString());
            LOCTYPE = (string)reader["LOCTYPE"];
            INVID = (string)reader["INVID"];
            OPT_PARAM = Convert.ToInt32(reader["OPT_PARAM"].ToString());
            // The four coordinate columns may be null in the table and stay null on the object
            // instead of becoming 0.
            XCOORD = (reader["XCOORD"] == DBNull.Value) ? (double?)null : Convert.ToDouble(reader["XCOORD"]);
            YCOORD = (reader["YCOORD"] == DBNull.Value) ? (double?)null : Convert.ToDouble(reader["YCOORD"]);
            ZCOORDB = (reader["ZCOORDB"] == DBNull.Value) ? (double?)null : Convert.ToDouble(reader["ZCOORDB"]);
            ZCOORDE = (reader["ZCOORDE"] == DBNull.Value) ? (double?)null : Convert.ToDouble(reader["ZCOORDE"]);
            // The four text columns below may also be null; DBNull becomes a C# null, not an empty
            // string.
            SHORTNAME = (reader["SHORTNAME"] != DBNull.Value) ? (string)reader["SHORTNAME"] : null;
            LONGNAME =(reader["LONGNAME"] != DBNull.Value) ? (string)reader["LONGNAME"] : null;
            PHYSFILE = (reader["PHYSFILE"] != DBNull.Value) ? (string)reader["PHYSFILE"] : null;
            LOCKINFO = (reader["LOCKINFO"] != DBNull.Value)? (string)reader["LOCKINFO"] : null;
        }

        #endregion

        /// <summary>
        /// implementation of the IComparable interface 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // The argument must be a GeodinLOCObject and this INVID must be non-null, or the call
            // throws. The comparison is culture-sensitive, and a null INVID on the other object
            // sorts this one after it.
            return this.INVID.CompareTo((obj as GeodinLOCObject).INVID);
        }

        #region Static Methods (Store)

        /// <summary>
        /// Stores the GeodinLOCObject
        /// </summary>
        /// <param name="locObject">Object to store</param>
        public static bool Store(GeodinLOCObject locObject)
        {
            // Delegates to the instance method; the result is the same true or false.
            return locObject.Store();
        }

        /// <summary>
        /// Stores the GeodinLOCObject
        /// </summary>
        public bool Store()
        {
            // An unset LOCID means the row does not exist yet. Any value, even one no row has,
            // takes the update path.
            if (!LOCID.HasValue)
            {
                DbCommand cmd = DataSource.CreateCommand("INSERT INTO #GEODIN_LOC_LOCREG " +
                    "(PRJ_ID, LOCID, LOCTYPE, INVID, OPT_PARAM, XCOORD, YCOORD, ZCOORDB, ZCOORDE, SHORTNAME, LONGNAME, PHYSFILE, LOCKINFO) VALUES " +
                    "(@PRJ_ID, @LOCID, @LOCTYPE, @INVID, @OPT_PARAM, @XCOORD, @YCOORD, @ZCOORDB, @ZCOORDE, @SHORTNAME, @LONGNAME, @PHYSFILE, @LOCKINFO)");

                // The new LOCID is one above the project's current maximum, so the first location
                // gets 1. Two concurrent inserts for the same project can read the same value.
                short locid = (short)(GeODinHelper.GetMaxLOCID(PRJ_ID) + 1);
                // INVID is derived from the project, the new locid, LOCTYPE and 0, and is computed
                // before the insert so the stored and written-back values are the same. In the
                // default unchecked context, a maximum of 32767 makes locid wrap to -32768.
                string invid = GeODinHelper.GetINVID(PRJ_ID, locid, LOCTYPE, 0);

                DataSource.AddParameter(cmd, "PRJ_ID", PRJ_ID);
                DataSource.AddParameter(cmd, "LOCID", locid);
                DataSource.AddParameter(cmd, "LOCTYPE", LOCTYPE);
                DataSource.AddParameter(cmd, "INVID", invid);
                DataSource.AddParameter(cmd, "OPT_PARAM", OPT_PARAM);
                DataSource.AddParameter(cmd, "XCOORD", XCOORD);
                DataSource.AddParameter(cmd, "YCOORD", YCOORD);
                DataSource.AddParameter(cmd, "ZCOORDB", ZCOORDB);
                DataSource.AddParameter(cmd, "ZCOORDE", ZCOORDE);
                DataSource.AddParameter(cmd, "SHORTNAME", SHORTNAME);
                DataSource.AddParameter(cmd, "LONGNAME", LONGNAME);
                DataSource.AddParameter(cmd, "PHYSFILE", PHYSFILE);
                DataSource.AddParameter(cmd, "LOCKINFO", LOCKINFO);

                try
                {
                    // The key and INVID are copied onto the instance only after the insert
                    // succeeds, so on failure LOCID stays null and the next Store tries an insert
                    // again.
                    DataSource.ExecuteNonQuery(cmd);

                    LOCID = locid;
                    INVID = invid;
                }
                catch (Exception ex)
                {
                    // Database errors are logged and turned into false instead of being thrown, so
                    // callers must check the return value.
                    Log.Error(typeof(GeodinLOCObject), "Error storing into GEODIN_LOC_LOCREG table", ex);
                    return false;
                }
            }
            else
            {

                // The row is found by PRJ_ID and LOCID, which this statement never changes; a key
                // with no matching row updates nothing and Store still returns true.
                DbCommand cmd = DataSource.CreateCommand("UPDATE #GEODIN_LOC_LOCREG SET " +
                    "LOCTYPE=@LOCTYPE, INVID=@INVID, OPT_PARAM=@OPT_PARAM, XCOORD=@XCOORD, YCOORD=@YCOORD, ZCOORDB=@ZCOORDB, ZCOORDE=@ZCOORDE, " +
                    "SHORTNAME=@SHORTNAME, LONGNAME=@LONGNAME, PHYSFILE=@PHYSFILE, LOCKINFO=@LOCKINFO WHERE PRJ_ID = @PRJ_ID AND LOCID=@LOCID");

                DataSource.AddParameter(cmd, "LOCTYPE", LOCTYPE);
                DataSource.AddParameter(cmd, "INVID", INVID);
                DataSource.AddParameter(cmd, "OPT_PARAM", OPT_PARAM);
                DataSource.AddParameter(cmd, "XCOORD", XCOORD);
                DataSource.AddParameter(cmd, "YCOORD", YCOORD);
                DataSource.AddParameter(cmd, "ZCOORDB", ZCOORDB);
                DataSource.AddParameter(cmd, "ZCOORDE", ZCOORDE);
                DataSource.AddParameter(cmd, "SHORTNAME", SHORTNAME);
                DataSource.AddParameter(cmd, "LONGNAME", LONGNAME);
                DataSource.AddParameter(cmd, "PHYSFILE", PHYSFILE);
                DataSource.AddParameter(cmd, "LOCKINFO", LOCKINFO);
                DataSource.AddParameter(cmd, "PRJ_ID", PRJ_ID);
                // LOCID is known to have a value here, since a null would have taken the insert
                // branch.
                DataSource.AddParameter(cmd, "LOCID", LOCID);

                try
                {
                    DataSource.ExecuteNonQuery(cmd);
                }
                catch (Exception ex)
                {
                    Log.Error(typeof(GeodinLOCObject), "Error updating GEODIN_LOC_LOCREG table", ex);
                    return false;
                }
            }

            // Reached after a successful insert or update; both failure paths have already
            // returned false.
            return true;
        }

        #endregion
    }
}
