/*
 * Maps rows of the #GEODIN_MES_MESREG table to GeodinMESObject instances. LoadBySMPNAME finds a
 * row by name and fills an object through Read. Store inserts when SMPID is null, numbering the
 * row one above the table's highest SMPID and defaulting a missing date and time to the current
 * local ones; otherwise it updates the row with that SMPID. Delete removes a row by SMPID. Every
 * write logs database errors and returns false instead of throwing, and CompareTo orders instances
 * by SMPNAME.
 */
using System;
using System.Linq;
using static Drametix.GeODin.Data;
using System.Data.Common;
using Drametix.Logger;

namespace Drametix.GeODin.Object
{
    public class GeodinMESObject : IComparable
    {
        #region GeodinMESObject Properties

        /// <summary>
        /// Gets or sets the SMPID
        /// </summary>
        public int? SMPID
        {
            get { return _smpid; }
            set { _smpid = value; }
        }
        /// <summary>
        /// Null means the sample is not stored yet; Store then inserts and assigns the next SMPID.
        /// </summary>
        private int? _smpid;

        /// <summary>
        /// Gets or sets the INVID
        /// </summary>
        public string INVID
        {
            get { return _invid; }
            set { _invid = value; }
        }
        private string _invid;

        /// <summary>
        /// Gets or sets the SMPNAME
        /// </summary>
        public string SMPNAME
        {
            get { return _smpname; }
            set { _smpname = value; }
        }
        private string _smpname;

        /// <summary>
        /// Gets or sets the SMPDATE
        /// </summary>
        public DateTime? SMPDATE
        {
            get { return _smpdate; }
            set { _smpdate = value; }
        }
        private DateTime? _smpdate;

        /// <summary>
        /// Gets or sets the SMPTIME
        /// </summary>
        public string SMPTIME
        {
            get { return _smptime; }
            set { _smptime = value; }
        }
        private string _smptime;

        /// <summary>
        /// Gets or sets the INV_TYPE
        /// </summary>
        public string INV_TYPE
        {
            get { return _inv_Type; }
            set { _inv_Type = value; }
        }
        private string _inv_Type;

        /// <summary>
        /// Gets or sets the DAT_TYPE
        /// </summary>
        public string DAT_TYPE
        {
            get { return _dat_Type; }
            set { _dat_Type = value; }
        }
        private string _dat_Type;
        
        #endregion

        /// <summary>
        /// implementation of the IComparable interface 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // The argument must be a GeodinMESObject and this SMPNAME must be non-null, or the
            // call throws; the string comparison is culture-sensitive.
            return this.SMPNAME.CompareTo((obj as GeodinMESObject).SMPNAME);
        }

        /// <summary>
        /// Read data from the DataReader
        /// </summary>
        /// <param name="reader"></param>
        public void Read(DbDataReader reader)
        {
            // SMPID, INVID, INV_TYPE and DAT_TYPE have no DBNull check, so a null in any of them
            // throws InvalidCastException.
            SMPID = Convert.ToInt32(reader["SMPID"]);
            INVID = (string)reader["INVID"];
            SMPNAME = (reader["SMPNAME"] != DBNull.Value)? (string)reader["SMPNAME"] : null;
            // The stored value is kept with any time part; Store later writes back only its date.
            SMPDATE = (reader["SMPDATE"] != DBNull.Value) ? Convert.ToDateTime(reader["SMPDATE"]) : (DateTime?)null;
            SMPTIME = (reader["SMPTIME"] != DBNull.Value) ? (string)reader["SMPTIME"] : null;
            INV_TYPE = (string)reader["INV_TYPE"];
            DAT_TYPE = (string)reader["DAT_TYPE"];
        }

        #region Static Methods (Load)

        /// <summary>
        /// Exact match on SMPNAME; only the first row the reader returns is used, and no match
        /// gives null.
        /// </summary>
        public static GeodinMESObject LoadBySMPNAME(string SMPNAME)
        {
            DbCommand cmd = DataSource.CreateCommand(string.Format("SELECT * FROM #GEODIN_MES_MESREG WHERE SMPNAME=@SMPNAME"));

            DataSource.AddParameter(cmd, "SMPNAME", SMPNAME);

            using (DbDataReader dbReader = DataSource.GetReader(cmd))
            {
                if (dbReader.Read())
                {
                    GeodinMESObject mesObject = new GeodinMESObject();
                    mesObject.Read(dbReader);
                    return mesObject;
                }
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Attempts to delete the GeodinMESObject
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            // Needs SMPID to have a value, or .Value throws InvalidOperationException; SMPID is
            // not cleared after the row is deleted.
            return Delete(this.SMPID.Value);
        }

        /// <summary>
        /// Attempts to delete the GeodinMESObject with a certain SMPID
        /// </summary>
        /// <param name="SMPID"></param>
        /// <returns></returns>
        public static bool Delete(int SMPID)
        {
            DbCommand cmd = DataSource.CreateCommand("DELETE FROM #GEODIN_MES_MESREG WHERE SMPID = @SMPID");
            DataSource.AddParameter(cmd, "SMPID", SMPID);

            try
            {
                // A statement that matches no row still counts as success and the method returns
                // true.
                DataSource.ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                Log.Error(typeof(GeodinMESObject), string.Format("Error deleting record in GEODIN_MES_MESREG table with SMPID '{0}'", SMPID), ex);
                return false;
            }

            return true;
        }

        #region Static Methods (Store)

        /// <summary>
        /// Stores the GeodinMESObject
        /// </summary>
        public bool Store()
        {
            if (!this.SMPID.HasValue)
            {
                DbCommand cmd = DataSource.CreateCommand("INSERT INTO #GEODIN_MES_MESREG (SMPID, INVID, SMPNAME, SMPDATE, SMPTIME, INV_TYPE, DAT_TYPE) " +
                    "VALUES (@SMPID, @INVID, @SMPNAME, @SMPDATE, @SMPTIME, @INV_TYPE, @DAT_TYPE)");

                // The new SMPID is one above the highest SMPID in the whole table, not per INVID,
                // so an empty table gives 1 if the helper returns 0.
                int smpid = GeODinHelper.GetMaxSMPID();

                smpid++;

                 // The stored date is always date-only: 2024-03-05 14:30 becomes 2024-03-05 00:00.
                 // A missing time becomes the current local time as "HH:mm", such as "14:05". The
                 // date and the time come from two separate reads of DateTime.Now.
                 DateTime smpDate = this.SMPDATE.HasValue ? this.SMPDATE.Value.Date : DateTime.Now.Date;
                 string smpTime = this.SMPTIME != null ? this.SMPTIME : DateTime.Now.ToString("HH:mm");

                DataSource.AddParameter(cmd, "SMPID", smpid);
                DataSource.AddParameter(cmd, "INVID", this.INVID);
                DataSource.AddParameter(cmd, "SMPNAME", this.SMPNAME);
                DataSource.AddParameter(cmd, "SMPDATE", smpDate);
                DataSource.AddParameter(cmd, "SMPTIME", smpTime);
                DataSource.AddParameter(cmd, "INV_TYPE", this.INV_TYPE);
                DataSource.AddParameter(cmd, "DAT_TYPE", this.DAT_TYPE);

                try
                {
                    DataSource.ExecuteNonQuery(cmd);

                    // The object takes the stored SMPID, date and time only after the insert
                    // succeeds, so on failure it keeps SMPID null.
                    this.SMPID = smpid;
                    this.SMPDATE = smpDate;
                    this.SMPTIME = smpTime;
                }
                catch (Exception ex)
                {
                    Log.Error(typeof(GeodinMESObject), "Error storing into GEODIN_MES_MESREG table", ex);
                    return false;
                }
            }
            else
            {
                DbCommand cmd = DataSource.CreateCommand("UPDATE #GEODIN_MES_MESREG SET " +
                    "INVID = @INVID, SMPNAME = @SMPNAME, SMPDATE = @SMPDATE, SMPTIME = @SMPTIME, INV_TYPE = @INV_TYPE, DAT_TYPE = @DAT_TYPE WHERE SMPID = @SMPID");

                // The update uses the same defaults and date truncation, but unlike the insert it
                // does not write them back, so the object can keep a null date or a time part that
                // the row no longer has.
                DateTime smpDate = this.SMPDATE.HasValue ? this.SMPDATE.Value.Date : DateTime.Now.Date;
                string smpTime = this.SMPTIME != null ? this.SMPTIME : DateTime.Now.ToString("HH:mm");

                DataSource.AddParameter(cmd, "INVID", this.INVID);
                DataSource.AddParameter(cmd, "SMPNAME", this.SMPNAME);
                DataSource.AddParameter(cmd, "SMPDATE", smpDate);
                DataSource.AddParameter(cmd, "SMPTIME", smpTime);
                DataSource.AddParameter(cmd, "INV_TYPE", this.INV_TYPE);
                DataSource.AddParameter(cmd, "DAT_TYPE", this.DAT_TYPE);
                DataSource.AddParameter(cmd, "SMPID", this.SMPID);

                try
                {
                    // A SMPID with no matching row updates nothing and the method still returns
                    // true.
                    DataSource.ExecuteNonQuery(cmd);
                }
                catch (Exception ex)
                {
                    Log.Error(typeof(GeodinMESObject), "Error updating into GEODIN_MES_MESREG table", ex);
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
