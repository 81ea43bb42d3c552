/*
 * Reply to a renegotiation cancellation: echoes proposal_key and reports proposal_status.
 */
using System;
using System.Runtime.Serialization;

namespace IXTEREN.Back.DML
{
    [DataContractAttribute]
    public class QiTechResponseCancelamentoRenegociacao
    {
        [DataMember]
        public String proposal_key { get; set; }
        [DataMember]
        public String proposal_status { get; set; }

    }
}
