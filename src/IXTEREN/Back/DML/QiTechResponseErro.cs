/*
 * Defines two shapes for a reply's top-level data key. QiTechResponse reads data as a plain
 * string, while QiTechResponseErro reads it as an object with title, description, translation and
 * code. Use the one that matches the body being read.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace IXTEREN.Back.DML
{
    [DataContractAttribute]
    public class QiTechResponse
    {
        [DataMember]
        public String data { get; set; }
    }

    [DataContractAttribute]
    public class QiTechResponseErro
    {
        [DataMember]
        public QiTechResponseErroData data { get; set; }
        
    }

    [DataContractAttribute]
    public class QiTechResponseErroData
    {
        [DataMember]
        public String title { get; set; }
        [DataMember]
        public String description { get; set; }
        [DataMember]
        public String translation { get; set; }
        [DataMember]
        public String code { get; set; }


    }
}
