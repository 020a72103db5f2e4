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
    public class Groups : EntityBase<Groups>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<Group> groupField;

        public Groups()
        {
            this.groupField = new List<Group>();
        }

        [XmlElement("Group", Order = 0)]
        public List<Group> Group
        {
            get
            {
                return this.groupField;
            }
            set
            {
                this.groupField = value;
            }
        }
    }
}
