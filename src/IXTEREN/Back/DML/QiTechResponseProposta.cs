/*
 * Models an event body with event_datetime, key, status and webhook_type, where data nests a
 * borrower object and a contract object.
 */
using System;
using System.Runtime.Serialization;

namespace IXTEREN.Back.DML
{
    [DataContractAttribute]
    public class QiTechResponseProposta
    {
        [DataMember]
        public DateTime event_datetime { get; set; }
        [DataMember]
        public String key { get; set; }
        [DataMember]
        public String status { get; set; }
        [DataMember]
        public String webhook_type { get; set; }
        /// <summary>
        /// Only the borrower and contract parts of data are mapped; any other keys inside data are
        /// not read.
        /// </summary>
        [DataMember]
        public QiTechResponsePropostaData data { get; set; }
    }
    [DataContractAttribute]
    public class QiTechResponsePropostaData
    {
        [DataMember]
        public QiTechResponsePropostaBorrower borrower { get; set; }
        [DataMember]
        public QiTechResponsePropostaContract contract { get; set; }
    }
}
