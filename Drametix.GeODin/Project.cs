using System;
using System.Collections.Generic;
using static Drametix.GeODin.Data;
using System.Data.Common;
using System.Data;
using Drametix.Logger;

namespace Drametix.GeODin
{
    /// <summary>
    /// A project row in the project register, keyed by PRJ_ID.
    /// </summary>
    public class Project
    {
        #region Public Properties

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
        /// Gets or sets the PRJ_NAME
        /// </summary>
        public string PRJ_NAME
        {
            get { return _prj_NAME; }
            set { _prj_NAME = value; }
        }
        private string _prj_NAME;

        /// <summary>
        /// Gets or sets the PRJ_ALIAS
        /// </summary>
        public string PRJ_ALIAS
        {
            get { return _prj_ALIAS; }
            set { _prj_ALIAS = value; }
        }
        private string _prj_ALIAS;

        /// <summary>
        /// Gets or sets the PRJ_TYPE
        /// </summary>
        public string PRJ_TYPE
        {
            get { return _prj_TYPE; }
            set { _prj_TYPE = value; }
        }
        private string _prj_TYPE;

        /// <summary>
        /// Gets or sets the PRJ_OPT
        /// </summary>
        public int PRJ_OPT
        {
            get { return _prj_OPT; }
            set { _prj_OPT = value; }
        }
        private int _prj_OPT;

        /// <summary>
        /// Gets or sets the PRJ_USER
        /// </summary>
        public string PRJ_USER
        {
            get { return _prj_USER; }
            set { _prj_USER = value; }
        }
        private string _prj_USER;

        /// <summary>
        /// Gets or sets the PRJ_DATE
        /// </summary>
        public DateTime? PRJ_DATE
        {
            get { return _prj_DATE; }
            set { _prj_DATE = value; }
        }
        private DateTime? _prj_DATE;

        /// <summary>
        /// Gets or sets the PRJ_PATH
        /// </summary>
        public string PRJ_PATH
        {
            get { return _prj_PATH; }
            set { _prj_PATH = value; }
        }
        private string _prj_PATH;

        #endregion

        /// <summary>
        /// Constructor with no parameters
        /// </summary>
		public Project()
        {
            // Every new instance gets a generated id; Store() inserts the project under it.
            this.PRJ_ID = GeODinHelper.GenerateUniqueProjectId();
            this.PRJ_OPT = 0;
            // Defaults to type "P" with option 0. The two-argument constructor runs this first and
            // then overwrites both values.
            this.PRJ_TYPE = "P";
        }

        /// <summary>
        /// Constructor with optParam and type parameters
        /// </summary>
        /// <param name="optParam"></param>
        /// <param name="type"></param>
        public Project(int optParam, string type) : this()
        {
            this.PRJ_OPT = optParam;
            this.PRJ_TYPE = type;
        }

        private void Read(IDataReader reader)
        {
            // PRJ_ID, PRJ_NAME, PRJ_TYPE and PRJ_OPT have no DBNull check. A NULL in any of them
            // throws.
            this.PRJ_ID = (string)reader["PRJ_ID"];
            this.PRJ_NAME = (string)reader["PRJ_NAME"];
            this.PRJ_ALIAS = (reader["PRJ_ALIAS"] != DBNull.Value) ? (string)reader["PRJ_ALIAS"] : null;
            this.PRJ_TYPE = (string)reader["PRJ_TYPE"];
            this.PRJ_OPT = Convert.ToInt32(reader["PRJ_OPT"]);
            this.PRJ_USER = (reader["PRJ_USER"] != DBNull.Value) ? (string)reader["PRJ_USER"] : null;
            this.PRJ_DATE = (reader["PRJ_DATE"] == DBNull.Value) ? (DateTime?)null : (DateTime?)reader["PRJ_DATE"];
            this.PRJ_PATH = (reader["PRJ_PATH"] != DBNull.Value) ? (string)reader["PRJ_PATH"] : null;
        }


        #region Static Methods (Load)

        /// <summary>
        /// Loads all the projects from the database
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, Project> Load()
        {

            DbCommand cmd = DataSource.CreateCommand("SELECT * FROM #LOCPRMGR");

            Dictionary<string, Project> result = new Dictionary<string, Project>();

            using (DbDataReader dbReader = DataSource.GetReader(cmd))
            {
                try
                {
                    while (dbReader.Read())
                    {
                        // The constructor generates an id here, and Read then immediately
                        // overwrites it.
                        Project LOCPRMGRObject = new Project();
                        LOCPRMGRObject.Read(dbReader);

                        // A duplicate PRJ_ID throws ArgumentException, which the catch logs and
                        // passes on.
                        result.Add(LOCPRMGRObject.PRJ_ID, LOCPRMGRObject);
                    }
                }
                catch(Exception ex)
                {
                    // Read errors are logged and passed on, so the caller never gets a partial
                    // dictionary.
                    Log.Error(typeof(Project), "Error occurred while trying to load project from database.", ex);
                    throw;
                }
            }

            return result;
        }

        #endregion

        #region Static Methods (Store)

        /// <summary>
        /// Stores the Project
        /// </summary>
        /// <param name="project">Project to store</param>
        public static bool Store(Project project)
        {
            return project.Store();
        }

        /// <summary>
        /// Stores the Project
        /// </summary>
        public bool Store()
        {
            // A PRJ_ID that no row has yet, as a new instance's, is inserted as it is; a null or empty
            // one is inserted under a newly generated id.
            DbCommand find = DataSource.CreateCommand("SELECT COUNT(*) FROM #LOCPRMGR WHERE PRJ_ID=@PRJ_ID");
            DataSource.AddParameter(find, "PRJ_ID", PRJ_ID);
            if (string.IsNullOrEmpty(PRJ_ID) || Convert.ToInt32(DataSource.ExecuteScalar(find)) == 0)
            {
                string projectID = string.IsNullOrEmpty(PRJ_ID) ? GeODinHelper.GenerateUniqueProjectId() : PRJ_ID;
                DbCommand cmd = DataSource.CreateCommand("INSERT INTO #LOCPRMGR (PRJ_ID, PRJ_NAME, PRJ_ALIAS, PRJ_TYPE, PRJ_OPT, PRJ_USER, PRJ_DATE, PRJ_PATH) " +
                    "VALUES (@PRJ_ID, @PRJ_NAME, @PRJ_ALIAS, @PRJ_TYPE, @PRJ_OPT, @PRJ_USER, @PRJ_DATE, @PRJ_PATH)");

                DataSource.AddParameter(cmd, "PRJ_ID", projectID);
                DataSource.AddParameter(cmd, "PRJ_NAME", PRJ_NAME);
                DataSource.AddParameter(cmd, "PRJ_ALIAS", PRJ_ALIAS);
                DataSource.AddParameter(cmd, "PRJ_TYPE", PRJ_TYPE);
                DataSource.AddParameter(cmd, "PRJ_OPT", PRJ_OPT);
                DataSource.AddParameter(cmd, "PRJ_USER", PRJ_USER);
                DataSource.AddParameter(cmd, "PRJ_DATE", PRJ_DATE);
                DataSource.AddParameter(cmd, "PRJ_PATH", PRJ_PATH);
            
                try
                {
                    DataSource.ExecuteNonQuery(cmd);
                    // PRJ_ID is set only after a successful insert, so after a failure the object
                    // still takes the insert path.
                    PRJ_ID = projectID;
                }
                catch (Exception ex)
                {
                    Log.Error(typeof(Project), "Error storing into GEODIN_MES_MESREG table", ex);
                    return false;
                }

                return true;
            }
            else
            {
                 // A row with this PRJ_ID exists, so the update writes it.
                 DbCommand cmd = DataSource.CreateCommand("UPDATE #LOCPRMGR SET " +
                    "PRJ_NAME=@PRJ_NAME, PRJ_ALIAS=@PRJ_ALIAS, PRJ_TYPE=@PRJ_TYPE, PRJ_OPT=@PRJ_OPT, PRJ_USER=@PRJ_USER, PRJ_DATE=@PRJ_DATE, PRJ_PATH=@PRJ_PATH WHERE PRJ_ID=@PRJ_ID");

                DataSource.AddParameter(cmd, "PRJ_NAME", PRJ_NAME);
                DataSource.AddParameter(cmd, "PRJ_ALIAS", PRJ_ALIAS);
                DataSource.AddParameter(cmd, "PRJ_TYPE", PRJ_TYPE);
                DataSource.AddParameter(cmd, "PRJ_OPT", PRJ_OPT);
                DataSource.AddParameter(cmd, "PRJ_USER", PRJ_USER);
                DataSource.AddParameter(cmd, "PRJ_DATE", PRJ_DATE);
                DataSource.AddParameter(cmd, "PRJ_PATH", PRJ_PATH);
                DataSource.AddParameter(cmd, "PRJ_ID", PRJ_ID);

                try
                {
                    DataSource.ExecuteNonQuery(cmd);
                }
                catch (Exception ex)
                {
                    Log.Error(typeof(Project), "Error storing into GEODIN_MES_MESREG table", ex);
                    return false;
                }

                 return true;
            }
        }

        #endregion
    }
}
