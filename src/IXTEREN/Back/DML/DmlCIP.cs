/*
 * Defines the JSON shapes for the WSCC013 request and its reply. A request is assembled through
 * WSCC013RequestDto.Builder from a header and a body. The body's ASCC013 holds a list of groups,
 * and each group field is a small wrapper with a value and an optional CodErro.
 * ConsultaMargemCIPRequest, ConvenioInfo and DefaultHeaderCIP carry query inputs whose fields
 * match parts of that header and group, and ConsultaMargemCIPResponse holds a margin value, CPF
 * and margin status. The reply types mirror the returned JSON and split the items into an Acto
 * list of plain values and a Recsdo list that reuses the request group type.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace IXTEREN.Back.DML
{
  #region "  REQUEST  "
    [DataContract]
    public class WSCC013RequestDto
    {
        /// <summary>
        /// This property is not marked Required, so Newtonsoft accepts null here; Builder.Build is
        /// what rejects a missing header.
        /// </summary>
        [JsonProperty("cabecalhoReq")]
        public CabecalhoReqComplexTypeDto? CabecalhoReq { get; set; }

        [JsonProperty("corpo")]
        public WSCC013CorpoComplexTypeDto? Corpo { get; set; }
        /// <summary>
        /// Fluent builder: each With call stores its argument on one shared requestDto and returns
        /// the same builder, so calls can be chained in either order, e.g. new
        /// Builder().WithCabecalho(h).WithCorpo(c).Build().
        /// </summary>
        public class Builder
        {
            /// <summary>
            /// Created once per builder, and Build returns this same instance on every call, so a
            /// With call made after Build changes the object that was already returned.
            /// </summary>
            private WSCC013RequestDto requestDto = new WSCC013RequestDto();

            /// <summary>
            /// Define o cabecalho da requisição WSCC013
            /// </summary>
            public Builder WithCabecalho(CabecalhoReqComplexTypeDto cabecalho)
            {
                requestDto.CabecalhoReq = cabecalho;
                return this;
            }


            /// <summary>
            /// Define o corpo da requisição WSCC013
            /// </summary>
            public Builder WithCorpo(WSCC013CorpoComplexTypeDto corpo)
            {
                requestDto.Corpo = corpo;
                return this;
            }

            /// <summary>
            /// Constrói e retorna o objeto final conforme a estrutura obrigatória WSCC013
            /// </summary>
            public WSCC013RequestDto Build()
            {
                // Valida estrutura obrigatória do XML
                if (requestDto.CabecalhoReq == null || requestDto.Corpo == null)
                {
                    // Only the two top-level references are checked. A Corpo whose ASCC013 is null
                    // passes here, and Newtonsoft then throws when serializing it, because ASCC013
                    // is Required.Always.
                    throw new InvalidOperationException("CabecalhoReq and Corpo are required.");
                }

                return requestDto;
            }
        }
    }

    /// <summary>
    /// Every property is Required.Always, so Newtonsoft throws when writing a null string here and
    /// when reading JSON that lacks any of these keys.
    /// </summary>
    [DataContract]
    public class CabecalhoReqComplexTypeDto
    {
        [JsonProperty("numCtrlEmis", Required = Required.Always)]
        public string? NumCtrlEmis { get; set; }

        [JsonProperty("ispbEmissor", Required = Required.Always)]
        public string? IspbEmissor { get; set; }

        [JsonProperty("ispbDestinatario", Required = Required.Always)]
        public string? IspbDestinatario { get; set; }

        /// <summary>
        /// DataType affects only XmlSerializer: this field is written as a full xs:dateTime, while
        /// dtRef below, typed date, keeps only the day. Newtonsoft ignores it and writes both as
        /// full ISO timestamps. Being non-nullable, both always pass Required.Always, even when
        /// left at default(DateTime).
        /// </summary>
        [JsonProperty("dtHrEmis", Required = Required.Always)]
        [XmlElement(DataType = "dateTime")]
        public DateTime DtHrEmis { get; set; }

        [JsonProperty("dtRef", Required = Required.Always)]
        [XmlElement(DataType = "date")]
        public DateTime DtRef { get; set; }

        [JsonProperty("domSist", Required = Required.Always)]
        public string? DomSist { get; set; }

        [JsonProperty("nuOp", Required = Required.Always)]
        public string? NuOp { get; set; }
    }

    [DataContract]
    public class WSCC013CorpoComplexTypeDto
    {
        [JsonProperty("ascc013", Required = Required.Always)]
        public ASCC013ComplexTypeDto? ASCC013 { get; set; }
    }

    [DataContract]
    public class ASCC013ComplexTypeDto
    {
        /// <summary>
        /// The list must be non-null to serialize, but an empty list still meets Required.Always
        /// and is sent as [].
        /// </summary>
        [JsonProperty("grupoASCC013MargServdr", Required = Required.Always)]
        public List<GrupoASCC013MargServdrComplexTypeDto>? GrupoASCC013MargServdr { get; set; }
    }

        /// <summary>
        /// One entry of the query list. No property here sets NullValueHandling, so a wrapper left
        /// null is written as JSON null rather than being omitted.
        /// </summary>
        [DataContract]
    public class GrupoASCC013MargServdrComplexTypeDto
    {
        [JsonProperty("identdPartAdmdo")]
        public CNPJBaseCodErroDto? IdentdPartAdmdo { get; set; }

        [JsonProperty("numCtrlConsigrio")]
        public ControleIFCodErroDto? NumCtrlConsigrio { get; set; }

        [JsonProperty("cnpjBaseEnte")]
        public CNPJBaseCodErroDto? CnpjBaseEnte { get; set; }

        [JsonProperty("numConsigrioEnte")]
        public NumConsigrioEnteCodErroDto? NumConsigrioEnte { get; set; }

        [JsonProperty("numDigtConsigrioEnte")]
        public NumDigtConsigrioEnteCodErroDto? NumDigtConsigrioEnte { get; set; }

        [JsonProperty("numCPFServdr")]
        public CPFCodErroDto? NumCPFServdr { get; set; }

        [JsonProperty("identcServdr")]
        public IdentcServdrCodErroDto? IdentcServdr { get; set; }

        [JsonProperty("identcOrgao")]
        public IdentcOrgaoCodErroDto? IdentcOrgao { get; set; }

        [JsonProperty("cnpjOrgaoPagdrServdr")]
        public CNPJCodErroDto? CnpjOrgaoPagdrServdr { get; set; }

        [JsonProperty("identcEsp")]
        public IdentcEspCodErroDto? IdentcEsp { get; set; }
    }

    /// <summary>
    /// Wrapper pattern shared by the classes below: Value goes under "value", and CodErro goes
    /// under its own property name, CodErro, only when it is not null. Because the only constructor
    /// takes value, Newtonsoft uses it on read and matches the parameter to the "value" key.
    /// </summary>
    [DataContract]
    public class CNPJBaseCodErroDto
    {
        [JsonProperty("value")]
        public string? Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? CodErro { get; set; }

        public CNPJBaseCodErroDto(string value)
        {
            Value = value;
        }
    }

    [DataContract]
    public class NUCodErroDto
    {
        [JsonProperty("value")]
        public string? Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? CodErro { get; set; }

        public NUCodErroDto(string value)
        {
            Value = value;
        }
    }

    [DataContract]
    public class ControleIFCodErroDto
    {
        [JsonProperty("value")]
        public string? Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? CodErro { get; set; }

        public ControleIFCodErroDto(string value)
        {
            Value = value;
        }
    }

    [DataContract]
    public class NumConsigrioEnteCodErroDto
    {
        [JsonProperty("value")]
        public string? Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? CodErro { get; set; }

        public NumConsigrioEnteCodErroDto(string value)
        {
            Value = value;
        }
    }

    [DataContract]
    public class NumDigtConsigrioEnteCodErroDto
    {
        [JsonProperty("value")]
        public string? Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? CodErro { get; set; }

        public NumDigtConsigrioEnteCodErroDto(string value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// Unlike the wrappers above, a null Value is left out here, so a wrapper with both properties
    /// null serializes as {}.
    /// </summary>
    [DataContract]
    public class CPFCodErroDto
    {
        [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
        public string? Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? CodErro { get; set; }

        public CPFCodErroDto(string value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// Value is a DateTime, which cannot be null, so NullValueHandling.Ignore never drops it; a
    /// default(DateTime) passed in is sent as 0001-01-01T00:00:00.
    /// </summary>
    [DataContract]
    public class DataCodErroDto
    {
        [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? CodErro { get; set; }

        public DataCodErroDto(DateTime value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// The decimal Value is always written for the same reason, so 0 goes out as "value": 0.
    /// </summary>
    [DataContract]
    public class ValorParcCodErroDto
    {
        [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
        public decimal Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? CodErro { get; set; }

        public ValorParcCodErroDto(decimal value)
        {
            Value = value;
        }
    }

    [DataContract]
    public class NumContratCodErroDto
    {
        [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
        public string? Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? CodErro { get; set; }

        public NumContratCodErroDto(string value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// Same as the date and amount wrappers: the long Value is always written, 0 included.
    /// </summary>
    [DataContract]
    public class IdentcServdrCodErroDto
    {
        [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
        public long Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? CodErro { get; set; }

        public IdentcServdrCodErroDto(long value)
        {
            Value = value;
        }
    }

    [DataContract]
    public class IdentcOrgaoCodErroDto
    {
        [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
        public long Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? CodErro { get; set; }

        public IdentcOrgaoCodErroDto(long value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// This class has no declared constructor, so it gets the implicit parameterless one. Both
    /// Newtonsoft and object initializers use it, and a fresh instance has both properties null and
    /// serializes as {}.
    /// </summary>
    [DataContract]
    public class CNPJCodErroDto
    {
        [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
        public string? Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? CodErro { get; set; }
    }

    [DataContract]
    public class IdentcEspCodErroDto
    {
        [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
        public long Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? CodErro { get; set; }

        public IdentcEspCodErroDto(long value)
        {
            Value = value;
        }
    }



    /// <summary>
    /// Plain query input with no JSON attributes; its fields are not tied to any wire key.
    /// </summary>
    public class ConsultaMargemCIPRequest
    {
        public string? Matricula { get; set; }
        public string? CPF { get; set; }
        public ConvenioInfo? ConvenioInfo { get; set; }
        public DefaultHeaderCIP? DefaultHeaderCIP { get; set; }
    }

    /// <summary>
    /// The property types match the wrapper constructors of the request group: long for IdentcEsp
    /// and CodigoOrgao, and string for IdentdPartAdmdo, CNPJBaseEnte and the NumConsigEnte pair.
    /// </summary>
    public class ConvenioInfo
    {
        public long CodigoInterno { get; set; }
        public long IdentcEsp { get; set; }
        public string? IdentdPartAdmdo { get; set; }
        public string? CNPJBaseEnte { get; set; }
        public string? NumConsigEnte { get; set; }
        public string? NumConsigEnteDigt { get; set; }
        public long CodigoOrgao { get; set; }

        public int VencimentoConvenio { get; set; }
    }

    public class ConsultaMargemCIPResponse
    {
        /// <summary>
        /// This field is a double, while vlrMargDisp in the reply is a decimal, so moving the value
        /// across needs an explicit conversion.
        /// </summary>
        public double ValorMargem { get; set; }
        public string? CPF { get; set; }
        public string? SituacaoMargem { get; set; }
    }

    /// <summary>
    /// Holds four of the seven header fields. DtHrEmis, DtRef and NuOp are not here, and NuOp,
    /// being Required.Always, has to be set separately before serializing.
    /// </summary>
    public class DefaultHeaderCIP
    {
        public string? IspbEmissor { get; set; }
        public string? IspbDestinatario { get; set; }
        public string? NumCtrlEmis { get; set; }
        public string? DomSist { get; set; }
    }
    #endregion

    #region "RETORNO 
    /// <summary>
    /// The reply root. Its properties have no JsonProperty, so Newtonsoft binds keys by member
    /// name, case-insensitively on read. erros uses the Erro type declared with the WSCC023 shapes.
    /// Any of the three stays null when the reply omits it.
    /// </summary>
    public class WSCC013ResponseDto
    {
      public CabecalhoRespComplexTypeDto? cabecalhoResp { get; set; }
      public WSCC013RETCorpoComplexTypeDto? corpo { get; set; }
      public List<Erro>? erros { get; set; }
    }

    public class CabecalhoRespComplexTypeDto
    {
      /// <summary>
      /// Kept as raw text; no DateTime parsing happens here.
      /// </summary>
      public string? dtHrResposta { get; set; }
      public string? statusProcessamento { get; set; }
      public string? descricao { get; set; }
    }

    public class WSCC013RETCorpoComplexTypeDto
    {
      public ASCC013RETComplexTypeDto? ascc013RET { get; set; }
    }

    /// <summary>
    /// The reply is split into two groups. Acto items carry plain strings and numbers. Recsdo
    /// reuses the request group type, so its entries come back as value/CodErro wrappers.
    /// </summary>
    public class ASCC013RETComplexTypeDto
    {
      public GrupoASCC013RETMargServdrActoComplexTypeDto? grupoASCC013RETMargServdrActo { get; set; }

      public GrupoASCC013RETMargServdrRecsdoComplexTypeDto? grupoASCC013RETMargServdrRecsdo { get; set; }
    }

    public class GrupoASCC013RETMargServdrActoComplexTypeDto
    {
      public List<GrupoASCC013RETMargServdrComplexTypeDto>? grupoASCC013RETMargServdr { get; set; }
    }

    public class GrupoASCC013RETMargServdrComplexTypeDto
    { 

      public string? identdPartAdmdo { get; set; }
      public string? numCtrlConsigrio { get; set; }
      public string? cnpjBaseEnte { get; set; }
      public string? numConsigrioEnte { get; set; }
      public string? numDigtConsigrioEnte { get; set; }
      public string? numCPFServdr { get; set; }
      /// <summary>
      /// A missing key leaves these numeric fields at 0, while a JSON null for them makes
      /// Newtonsoft throw, since they are not nullable.
      /// </summary>
      public long identcServdr { get; set; }
      public long identcOrgao { get; set; }
      public string? cnpjOrgaoPagdrServdr { get; set; }
      public int identcEsp { get; set; }
      public decimal vlrMargDisp { get; set; }
      public int tpVincServdrOrgao { get; set; }
      public string? dtFimContrtoServdrTemprio { get; set; }
      public string? dtProxProcmntArqDesct { get; set; }
      public int numProvmnt { get; set; }
      public string? sitMarg { get; set; }
      public string? numCtrlCIP { get; set; }
      public string? indrResAvebcRefincmnt { get; set; }
    }

    public class GrupoASCC013RETMargServdrRecsdoComplexTypeDto
    {
      public List<GrupoASCC013MargServdrComplexTypeDto>? GrupoASCC013MargServdr { get; set; }
    }
    #endregion
}
