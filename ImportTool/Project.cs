/*
 * Saves an import project to a file and reads it back. Save serializes the whole object, its
 * importer included, with BinaryFormatter through a Rijndael encryptor into memory and then writes
 * the bytes to disk. Load decrypts and deserializes such a file through ProjectBinder and copies
 * the parts it needs into the current instance. Each raises ProjectChange first and then
 * ProjectSave or ProjectLoad. Fields marked NonSerialized are never written to the file.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using File.Importer;

namespace ImportTool
{
    [Serializable]
    public class Project
    {
      

        #region events

        /// <summary>
        /// The delegates behind the three events are kept out of serialization, so subscribers such
        /// as windows are not written into a project file. Load fills this instance instead of
        /// replacing it, so it keeps its current subscribers.
        /// </summary>
        [NonSerialized]
        private ProjectChangeDelegate projectChange;
        [NonSerialized]
        private ProjectLoadDelegate projectLoad;
        [NonSerialized]
        private ProjectSaveDelegate projectSave;

        /// <summary>
        /// Project change delegate
        /// </summary>
        public delegate void ProjectChangeDelegate();
        public delegate void ProjectLoadDelegate();
        public delegate void ProjectSaveDelegate();

        /// <summary>
        /// Event is fired when the project changes
        /// </summary>
        public event ProjectChangeDelegate ProjectChange
        {
            add { projectChange += value; }
            remove { projectChange -= value; }
        }
        public event ProjectLoadDelegate ProjectLoad
        {
            add { projectLoad += value; }
            remove { projectLoad -= value; }
        }
        public event ProjectSaveDelegate ProjectSave
        {
            add { projectSave += value; }
            remove { projectSave -= value; }
        }
        #endregion

        #region properties

        // project properteis

        private bool isNew = true;
        /// <summary>
        /// Gets or sets whether the project is new
        /// </summary>
        public bool IsNew
        {
            get { return isNew; }
            set { isNew = value; }
        }

        // title
        private string title;
        /// <summary>
        /// Gets or sets the project's title
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        // create date
        private DateTime createDate = DateTime.Now;
        /// <summary>
        /// Gets sets the project's create date
        /// </summary>
        public DateTime CreateDate
        {
            get { return createDate; }
            set { createDate = value; }
        }

        /// <summary>
        /// No property exposes this field; Save sets it to the time of saving and Load copies it
        /// from the file.
        /// </summary>
        private DateTime modifiedDate = DateTime.Now;
        // import type
        private ImportType importType;

        /// <summary>
        /// Gets or sets the import type which the file is going to be converted to
        /// </summary>
        public ImportType ImportType
        {
            get { return importType; }
            set { importType = value; }
        }

        // project file path
        private string projectFilePath = string.Empty;
        public string ProjectFilePath
        {
            get { return projectFilePath; }
            set { projectFilePath = value; }
        }

        // project file paths
        [NonSerialized]
        private string[] projectFiles;
        /// <summary>
        /// Gets or sets the all project's file names
        /// </summary>
        public string[] ProjectFiles
        {
            // Not written by Save, and Load leaves the current value as it is.
            get { return projectFiles; }
            set { projectFiles = value; }
        }

        // file importer
        private File.Importer.IFileImporter fileImporter;
        /// <summary>
        /// Gets or sets the project's file importer
        /// </summary>
        public File.Importer.IFileImporter FileImporter
        {
            // Serialized with the project, so the importer's type must be one that ProjectBinder
            // accepts (AGS3 or AGS4) for the file to load again.
            get { return fileImporter; }
            set { fileImporter = value; }
        }

        /// <summary>
        /// Save and Load use the same key and IV bytes, so a project file opens only with exactly
        /// these bytes. As NonSerialized fields they are not written into the file, and the
        /// deserialized Project has them null; Load decrypts with this instance's arrays.
        /// </summary>
        [NonSerialized]
        private byte[] Key = System.Text.Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_32_BYTES_LONG_00");
        [NonSerialized]
        private byte[] IV = System.Text.Encoding.ASCII.GetBytes("IV_PLACEHOLDER16");
        #endregion


        #region public methods
        public Project()
        {
            this.title = "Untitled project";
        }

        /// <summary>
        /// Loads the project from the specified file
        /// </summary>
        /// <param name="filePath"></param>
        public void Load(string filePath)
        {
            // Any failure ends in the catch below, which shows and logs the message; this covers a
            // missing file, a key that does not match and a type that ProjectBinder refuses. No
            // field of this instance changes before Deserialize returns.
            try
            {

                using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    RijndaelManaged rmCrypto = (RijndaelManaged)Rijndael.Create();
                    ICryptoTransform decryptor = rmCrypto.CreateDecryptor(Key, IV);
                    using (CryptoStream cryptoStream =
                           new CryptoStream(fs, decryptor, CryptoStreamMode.Read))
                    {

                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Binder = new ProjectBinder();
                        Project project = (Project)bf.Deserialize(cryptoStream);
                        // A new importer of the saved type is created, and only ProjectID and
                        // SourceTables are carried over, so everything else the saved importer
                        // held starts fresh. A file whose importer is null fails here, before any
                        // field is assigned.
                        this.fileImporter = File.Importer.FileImporter.GetFileImporter(project.FileImporter.Type);
                        this.fileImporter.ProjectID = project.FileImporter.ProjectID;
                        this.fileImporter.SourceTables = project.fileImporter.SourceTables;
                        this.projectFilePath = filePath;
                        this.Title = project.Title;
                        this.IsNew = false;
                        this.createDate = project.CreateDate;
                        this.modifiedDate = project.modifiedDate;
                    }
                }
                // Reached only when the load succeeds: ProjectChange first, then ProjectLoad.
                this.OnProjectChange();
                this.OnProjectLoad();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, "Error");
                Drametix.Logger.Log.Fatal(ex.Message);

            }
        }

        /// <summary>
        /// Saves the project into the specified path
        /// </summary>
        /// <param name="savePath"></param>
        public void Save(string savePath)
        {
            // The title comes from the file name, so saving as Site A.prj gives the title Site A.
            // Both changes remain even when the write below fails.
            this.modifiedDate = DateTime.Now;
            this.Title =  System.IO.Path.GetFileNameWithoutExtension(savePath);

            // The encrypted output goes to memory first, so the file is created only after
            // serialization has succeeded; a failed serialization leaves an existing file
            // untouched.
            MemoryStream msBufferOutput = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                
                    RijndaelManaged rmCrypto = (RijndaelManaged)Rijndael.Create();
                    ICryptoTransform encryptor = rmCrypto.CreateEncryptor(Key, IV);

                    // Disposing the CryptoStream at the end of this block writes the final padded
                    // block, which is why ToArray is called only after the block ends.
                    using (CryptoStream cryptoStream =
                               new CryptoStream(msBufferOutput, encryptor, CryptoStreamMode.Write))
                    {
                        
                        bf.Serialize(cryptoStream, this);
                    }
                    byte[] encrypted = msBufferOutput.ToArray();
                    using (System.IO.FileStream fs = new System.IO.FileStream(savePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        fs.Write(encrypted, 0, encrypted.Length);
                        fs.Close();
                    }
                        encrypted = null;
                

                // Reached only after the write, so a failed save keeps the project marked new and
                // keeps its old path.
                this.IsNew = false;
                this.projectFilePath = savePath;

                this.OnProjectChange();
                this.OnProjectSave();

            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, "Error");
                Drametix.Logger.Log.Fatal(ex.Message);
            }
            finally
            {
                msBufferOutput.Close();
                msBufferOutput.Dispose();
                msBufferOutput = null;
             
            }

           
        }
        #endregion
        /// <summary>
        /// Raise ProjectChange event
        /// </summary>
        public void OnProjectChange()
        {
            if (projectChange != null)
                projectChange();
        }

        /// <summary>
        /// Raise ProjectSave event
        /// </summary>
        public void OnProjectSave()
        {
            if (projectSave != null)
                projectSave();
        }

        public void OnProjectLoad()
        {
            if (projectLoad != null)
                projectLoad();
        }
        /// <summary>
        /// Dispose the file importer
        /// </summary>
        internal void Dispose()
        {
            // Hands the release of data to the importer; nothing happens when there is none.
            if (this.FileImporter != null)
                this.FileImporter.Dispose();
        }

        /// <summary>
        /// Lets the formatter create only the types that a project file holds.
        /// </summary>
        private sealed class ProjectBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Only these types may be created from a stream, so a new serializable field in
            /// Project or the importers needs its type added here, or files that hold it no longer
            /// load.
            /// </summary>
            private static readonly Type[] types = { typeof(Project), typeof(File.Importer.Import.AGS3), typeof(File.Importer.Import.AGS4), typeof(File.Core.Data.Table),
                typeof(ImportType), typeof(LayerStandard), typeof(Drametix.GeODin.GeODinHelper.UnitStandard), typeof(Version),
                typeof(System.Collections.Generic.Dictionary<string, File.Core.Data.Table>), typeof(System.Collections.Generic.KeyValuePair<string, File.Core.Data.Table>),
                System.Collections.Generic.EqualityComparer<string>.Default.GetType() };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType returns null for a name it cannot resolve, and null is not in the
                // list, so unknown names are refused the same way as unlisted ones.
                Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                if (Array.IndexOf(types, type) < 0)
                    throw new System.Runtime.Serialization.SerializationException(string.Format("A project file holds no {0}.", typeName));
                return type;
            }
        }
    }
  
}
