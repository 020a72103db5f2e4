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
    public class Keys : EntityBase<Keys>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<string> keyField;

        public Keys()
        {
            this.keyField = new List<string>();
        }

        [XmlElement("Key", DataType = "NCName", Order = 0)]
        public List<string> Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }
    }


}
