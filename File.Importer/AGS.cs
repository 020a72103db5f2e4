using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace File.Importer
{
    [XmlType(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [DesignerCategory("code")]
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class AGS : EntityBase<AGS>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<Group> groupsField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private decimal versionField;

        [XmlAttribute]
        public decimal Version { get; set; }

        public AGS()
        {
            this.groupsField = new List<Group>();
        }

        [XmlArrayItem("Group", IsNullable = false)]
        [XmlArray(Order = 0)]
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
