namespace File.Importer
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Collections.Generic;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [Serializable]
    public class Group : EntityBase<Group>
    {

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<string> keysField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<Group> groupsField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string descriptionField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string idField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string sortnumField;

        /// <remarks/>
        [XmlAttribute()]        
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "NCName")]        
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "integer")]        
        public string Sortnum
        {
            get
            {
                return this.sortnumField;
            }
            set
            {
                this.sortnumField = value;
            }
        }

        public Group()
        {
            groupsField = new List<Group>();
            keysField = new List<string>();
        }

        /// <remarks/>
        [XmlArrayItem("Key", typeof(string), DataType = "NCName", IsNullable = false)]
        [XmlArray(Order = 0)]
        public List<string> Keys
        {
            get
            {
                return this.keysField;
            }
            set
            {
                this.keysField = value;
            }
        }

        [XmlArrayItem("Group", typeof(Group), IsNullable = false)]
        [XmlArray(Order = 1)]
        public List<Group> Groups
        {
            get
            {
                return this.groupsField;
            }
            set
            {
                this.groupsField = value;
            }
        }
    }
}
