/*
 * Carries only the proposal_key that identifies the renegotiation proposal to cancel.
 */
using System;
using System.Runtime.Serialization;

namespace IXTEREN.Back.DML
{
    [DataContractAttribute]
    public class QiTechRequestCancelamentoRenegociacao
    {
        [DataMember]
        public String proposal_key { get; set; }
        
    }
}
