/*
 * A generic base for XML-bound classes such as AGS, Groups and Keys, which pass their own type as
 * T. It converts instances to and from XML strings and files with one XmlSerializer per T. The
 * string and file operations are layered: file saving calls Serialize, and file loading reads the
 * text and calls Deserialize. Each throwing operation also has a Try-style overload that returns
 * false and hands back the caught exception.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace File.Importer
{
    public class EntityBase<T>
    {
        /// <summary>
        /// A static field in a generic class is separate for each closed type, so
        /// EntityBase&lt;AGS&gt; and EntityBase&lt;Keys&gt; each hold their own serializer.
        /// </summary>
        private static XmlSerializer serializer;

        /// <summary>
        /// The serializer is built on first use, not on every call.
        /// </summary>
        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new XmlSerializer(typeof(T));
                }

                return serializer;
            }
        }

        /// <summary>
        /// The serializer is built for typeof(T), so the instance being written is expected to be a
        /// T, as with AGS : EntityBase&lt;AGS&gt;.
        /// </summary>
        public virtual string Serialize()
        {
            StreamReader sr = null;
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream();
                Serializer.Serialize(ms, this);
                // The stream must be rewound after writing, or ReadToEnd would start at the end
                // and return an empty string.
                ms.Seek(0, SeekOrigin.Begin);
                sr = new StreamReader(ms);
                return sr.ReadToEnd();
            }
            finally
            {
                if (sr != null) sr.Dispose();
                if (ms != null) ms.Dispose();
            }
        }

        /// <summary>
        /// Catches every exception from parsing or casting; on failure obj stays default(T), which
        /// is null for the class types here.
        /// </summary>
        public static bool Deserialize(string xml, out T obj, out Exception exception)
        {
            exception = null;
            obj = default(T);
            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (Exception E)
            {
                exception = E;
                return false;
            }
        }

        /// <summary>
        /// Same as the three-argument overload, but the caught exception is dropped and only the
        /// success flag is returned.
        /// </summary>
        public static bool Deserialize(string xml, out T obj)
        {
            Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static T Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                // The result is cast to T, which matches the type the serializer was built for.
                return (T)Serializer.Deserialize(XmlReader.Create(stringReader));
            }
            finally
            {
                if (stringReader != null) stringReader.Dispose();
            }
        }

        public virtual bool SaveToFile(string fileName, out Exception exception)
        {
            exception = null;
            try
            {
                SaveToFile(fileName);
                return true;
            }
            catch (Exception E)
            {
                exception = E;
                return false;
            }
        }

        /// <summary>
        /// CreateText creates the file or overwrites an existing one, and WriteLine adds a line
        /// break after the XML.
        /// </summary>
        public virtual void SaveToFile(string fileName)
        {
            StreamWriter streamWriter = null;
            try
            {
                string xmlString = Serialize();
                FileInfo file = new FileInfo(fileName);
                streamWriter = file.CreateText();
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();
            }
            finally
            {
                if (streamWriter != null) streamWriter.Dispose();
            }
        }

        /// <summary>
        /// Any failure, including a missing file or malformed XML, becomes a false return with the
        /// exception passed out.
        /// </summary>
        public static bool LoadFromFile(string fileName, out T obj, out Exception exception)
        {
            exception = null;
            obj = default(T);
            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (Exception E)
            {
                exception = E;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out T obj)
        {
            Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static T LoadFromFile(string fileName)
        {
            FileStream fileStream = null;
            StreamReader streamReader = null;
            try
            {
                // FileMode.Open throws if the file does not exist.
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                streamReader = new StreamReader(fileStream);
                string xmlString = streamReader.ReadToEnd();
                streamReader.Close();
                fileStream.Close();

                return Deserialize(xmlString);
            }
            finally
            {
                if (fileStream != null) fileStream.Dispose();
                if (streamReader != null) streamReader.Dispose();
            }
        }
    }
}
