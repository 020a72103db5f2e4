using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Drametix.GeODin.Object
{
    /// <summary>
    /// One row of GEODIN_LOC_PRBREG, keyed by PRJ_ID, LOCID and RECID; instances order by INVID.
    /// </summary>
    public class GeodinPRBObject : System.IComparable
    {
        private string m_PRJ_ID;
        private System.Nullable<short> m_LOCID;
        private System.Nullable<short> m_RECID;
        private string m_INVID;
        private System.Nullable<double> m_INVZBEG;
        private System.Nullable<double> m_INVZEND;
        private string m_INVNAME;


        /// <summary>
        /// Gets or sets the project id.
        /// </summary>
        /// <value>The project id.</value>
        public string PRJ_ID
        {
            get { return m_PRJ_ID; }
            set { m_PRJ_ID = value; }
        }

        /// <summary>
        /// Gets or sets the location id.
        /// </summary>
        /// <value>The location id.</value>
        public System.Nullable<short> LOCID
        {
            get { return m_LOCID; }
            set { m_LOCID = value; }
        }

        /// <summary>
        /// Gets or sets the record id.
        /// </summary>
        /// <value>The record id.</value>
        public System.Nullable<short> RECID
        {
            get { return m_RECID; }
            set { m_RECID = value; }
        }

        /// <summary>
        /// Gets or sets the INVID.
        /// </summary>
        /// <value>The INVID.</value>
        public string INVID
        {
            get { return m_INVID; }
            set { m_INVID = value; }
        }

        /// <summary>
        /// Gets or sets the INV Z begin.
        /// </summary>
        /// <value>The INV Z begin.</value>
        public System.Nullable<double> INVZBEG
        {
            get { return m_INVZBEG; }
            set { m_INVZBEG = value; }
        }

        /// <summary>
        /// Gets or sets the INV Z end.
        /// </summary>
        /// <value>The INV Z end.</value>
        public System.Nullable<double> INVZEND
        {
            get { return m_INVZEND; }
            set { m_INVZEND = value; }
        }

        /// <summary>
        /// Gets or sets the name of the INV.
        /// </summary>
        /// <value>The name of the INV.</value>
        public string INVNAME
        {
            get { return m_INVNAME; }
            set { m_INVNAME = value; }
        }

        /// <summary>
        /// Loads the PRB object by INV name.
        /// </summary>
        /// <param name="INVNAME">Name of the INV.</param>
        /// <returns>The PRB-object</returns>
        public static List<GeodinPRBObject> LoadByInvName(string INVNAME)
        {
            // Names are not unique, so every matching row is returned; the list is empty when none
            // match.
            List<GeodinPRBObject> objectList = new List<GeodinPRBObject>();

            DbCommand cmd = Data.DataSource.CreateCommand("SELECT * FROM #GEODIN_LOC_PRBREG WHERE INVNAME = @INVNAME");
            Data.DataSource.AddParameter(cmd, "INVNAME", INVNAME);

            using (DbDataReader r = Data.DataSource.GetReader(cmd))
            {
                while (r.Read())
                {
                    GeodinPRBObject prbObject = new GeodinPRBObject();
                    prbObject.Read(r);

                    objectList.Add(prbObject);
                }
            }

            return objectList;
        }

        /// <summary>
        /// Loads the PRB object by INVID.
        /// </summary>
        /// <param name="INVID">The INVID.</param>
        /// <returns>The PRB-object</returns>
        public static GeodinPRBObject LoadByInvID(string INVID)
        {
            DbCommand cmd = Data.DataSource.CreateCommand("SELECT * FROM #GEODIN_LOC_PRBREG WHERE INVID = @INVID");
            Data.DataSource.AddParameter(cmd, "INVID", INVID);

            using (DbDataReader r = Data.DataSource.GetReader(cmd))
            {
                // Only the first matching row is used; null when there is none.
                if (r.Read())
                {
                    GeodinPRBObject prbObject = new GeodinPRBObject();
                    prbObject.Read(r);

                    return prbObject;
                }
            }

            return null;
        }

        /// <summary>
        /// Loads a list of PRr objects
        /// </summary>
        /// <param name="PRJ_ID">The ID of the project</param>
        /// <param name="LOCID">The LOCID.</param>
        /// <returns>A list with PRB objects</returns>
        public static List<GeodinPRBObject> Load(string PRJ_ID, int LOCID)
        {
            List<GeodinPRBObject> objectList = new List<GeodinPRBObject>();

            DbCommand cmd = Data.DataSource.CreateCommand(string.Format("SELECT * FROM #GEODIN_LOC_PRBREG WHERE PRJ_ID=@PRJ_ID AND LOCID=@LOCID"));
            Data.DataSource.AddParameter(cmd, "PRJ_ID", PRJ_ID);
            Data.DataSource.AddParameter(cmd, "LOCID", LOCID);

            using (DbDataReader r = Data.DataSource.GetReader(cmd))
            {
                // Returns an empty list when the location has no rows.
                while (r.Read())
                {
                    GeodinPRBObject prbObject = new GeodinPRBObject();
                    prbObject.Read(r);

                    objectList.Add(prbObject);
                }
            }

            return objectList;
        }

        /// <summary>
        /// Loads a specific PRB object according to a the general keys PRJ_ID, LOCID & RECID
        /// </summary>
        /// <param name="PRJ_ID">The ID of the project.</param>
        /// <param name="LOCID">The LOC ID.</param>
        /// <param name="RECID">The record ID.</param>
        /// <returns>The specific PRB object</returns>
        public static GeodinPRBObject Load(string PRJ_ID, int LOCID, int RECID)
        {
            DbCommand cmd = Data.DataSource.CreateCommand("SELECT * FROM #GEODIN_LOC_PRBREG WHERE PRJ_ID=@PRJ_ID AND LOCID=@LOCID AND RECID=@RECID");
            Data.DataSource.AddParameter(cmd, "PRJ_ID", PRJ_ID);
            Data.DataSource.AddParameter(cmd, "LOCID", LOCID);
            Data.DataSource.AddParameter(cmd, "RECID", RECID);

            using (DbDataReader r = Data.DataSource.GetReader(cmd))
            {
                // Null when no row has this key.
                if (r.Read())
                {
                    GeodinPRBObject prbObject = new GeodinPRBObject();
                    prbObject.Read(r);

                    return prbObject;
                }
            }

            return null;
        }

       

        /// <summary>
        /// Reads the GEODIN-PRB object.
        /// </summary>
        /// <param name="reader">A DataReader pointing to the correct row.</param>
        public void Read(DbDataReader reader)
        {
            // PRJ_ID, INVID and INVNAME are cast directly, so a NULL in any of them throws.
            m_PRJ_ID = (string)reader["PRJ_ID"];
            // Going through a string lets any numeric column type convert, but values outside
            // -32768..32767 throw.
            m_LOCID = Convert.ToInt16(reader["LOCID"].ToString());
            m_RECID =Convert.ToInt16(reader["RECID"].ToString());
            m_INVID = (string)reader["INVID"];
            // NULL depths stay null instead of becoming 0.
            m_INVZBEG = (reader["INVZBEG"] == Convert.DBNull ? new System.Nullable<double>() : Convert.ToDouble(reader["INVZBEG"]));
            m_INVZEND = (reader["INVZEND"] == Convert.DBNull ? new System.Nullable<double>() : Convert.ToDouble(reader["INVZEND"]));
            m_INVNAME = (string) reader["INVNAME"];
        }

        public int CompareTo(object obj)
        {
            // Throws when obj is null or not a GeodinPRBObject, because the as-cast then yields
            // null; also throws when this INVID is null.
            return this.INVID.CompareTo((obj as GeodinPRBObject).INVID);
        }

        /// <summary>
        /// Stores the specified PRB object in the database. Update when RECID is set other wise create new.
        /// </summary>
        /// <param name="prbObject">The PRB object.</param>
        /// <param name="locType">The object type.</param>
        /// <returns>true when storing is succesful otherwise false</returns>
        public static bool Store(GeodinPRBObject prbObject, string locType)
        {
            return prbObject.Store(locType);
        }

        /// <summary>
        /// Stores the specified location type (INSERT/UPDATE).
        /// </summary>
        /// <param name="locType">Type of the loc.</param>
        /// <returns>true when storing is succesful otherwise false</returns>
        public bool Store(string locType)
        {
            DbCommand cmd;
            short recid;
            string invID;

            // A null RECID marks an object not yet stored; the insert path then requires LOCID to
            // have a value, otherwise .Value throws.
            if (RECID == null)
            {
                cmd = Data.DataSource.CreateCommand("INSERT INTO #GEODIN_LOC_PRBREG (PRJ_ID, LOCID, RECID, INVID, INVZBEG, INVZEND, INVNAME) VALUES (@PRJ_ID, @LOCID, @RECID, @INVID, @INVZBEG, @INVZEND, @INVNAME)");
                // The new RECID is one above the location's current maximum. The INVID is derived
                // from the record number, so both must come from the same value.
                recid = (short)(GeODinHelper.GetMaxRECID("GEODIN_LOC_PRBREG", PRJ_ID, LOCID.Value) + 1);
                invID = GeODinHelper.GetINVID(PRJ_ID, LOCID.Value, locType, recid);

                Data.DataSource.AddParameter(cmd, "PRJ_ID", PRJ_ID);
                Data.DataSource.AddParameter(cmd, "LOCID", LOCID);
                Data.DataSource.AddParameter(cmd, "RECID", recid);
                Data.DataSource.AddParameter(cmd, "INVID", invID);
                Data.DataSource.AddParameter(cmd, "INVZBEG", INVZBEG);
                Data.DataSource.AddParameter(cmd, "INVZEND", INVZEND);
                Data.DataSource.AddParameter(cmd, "INVNAME", INVNAME);

                try
                {
                    Data.DataSource.ExecuteNonQuery(cmd);

                    // Ids are assigned only after the insert succeeds, so a failed insert leaves
                    // RECID null and the object can be stored again.
                    m_RECID = recid;
                    m_INVID = invID;
                }
                catch (Exception ex)
                {
                    Drametix.Logger.Log.Error(typeof(GeodinLOCObject), "Error storing into GEODIN_LOC_PRBREG table", ex);
                    return false;
                }
            }
            else
            {
                // Only depths and name change; key columns and INVID keep their stored values.
                cmd = Data.DataSource.CreateCommand("UPDATE #GEODIN_LOC_PRBREG SET INVZBEG=@INVZBEG, INVZEND=@INVZEND, INVNAME=@INVNAME WHERE PRJ_ID = @PRJ_ID AND LOCID=@LOCID AND RECID=@RECID");
                
                Data.DataSource.AddParameter(cmd, "INVZBEG", INVZBEG);
                Data.DataSource.AddParameter(cmd, "INVZEND", INVZEND);
                Data.DataSource.AddParameter(cmd, "INVNAME", INVNAME);
                Data.DataSource.AddParameter(cmd, "PRJ_ID", PRJ_ID);
                Data.DataSource.AddParameter(cmd, "LOCID", LOCID);
                Data.DataSource.AddParameter(cmd, "RECID", RECID);

                try
                {
                    Data.DataSource.ExecuteNonQuery(cmd);
                }
                catch (Exception ex)
                {
                    Drametix.Logger.Log.Error(typeof(GeodinLOCObject), "Error updating GEODIN_LOC_PRBREG table", ex);
                    return false;
                }
            }

            return true;
        }



    }
}
