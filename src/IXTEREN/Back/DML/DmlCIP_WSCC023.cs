/*
 * Defines the JSON shapes for the WSCC023 request and its reply, reusing the header, reply header
 * and value/CodErro wrapper types from the WSCC013 shapes. A request is built through
 * WSCC023RequestDto.Builder from a header and a body whose ASCC023 holds a list of Consigrio
 * groups. Each group nests one Consignc group with CPF, identcServdr, identcEsp, start date,
 * installment amount and contract wrappers. Replies split into an Acto list whose outer fields are
 * plain strings and a Recsdo list made of wrappers, and Erro entries report errors by code and
 * text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System;

using IXTEREN.Back.DML;

namespace IXTEREN.Back.DML
{

    #region "  REQUEST  "
    [DataContract]
    public class WSCC023RequestDto
    {
        [JsonProperty("cabecalhoReq")]
        public CabecalhoReqComplexTypeDto? CabecalhoReq { get; set; }

        [JsonProperty("corpo")]
        public WSCC023CorpoComplexTypeDto? Corpo { get; set; }
        /// <summary>
        /// Works like the WSCC013 builder: it keeps one shared instance, throws
        /// InvalidOperationException unless both the header and the body are set, and returns that
        /// same instance on every Build call.
        /// </summary>
        public class Builder
        {
            private WSCC023RequestDto requestDto = new WSCC023RequestDto();

            public Builder WithCabecalho(CabecalhoReqComplexTypeDto cabecalho)
            {
                requestDto.CabecalhoReq = cabecalho;
                return this;
            }

            public Builder WithCorpo(WSCC023CorpoComplexTypeDto corpo)
            {
                requestDto.Corpo = corpo;
                return this;
            }

            public WSCC023RequestDto Build()
            {
                if (requestDto.CabecalhoReq == null || requestDto.Corpo == null)
                {
                    throw new InvalidOperationException("CabecalhoReq and Corpo are required.");
                }

                return requestDto;
            }
        }
    }

    [DataContract]
    public class WSCC023CorpoComplexTypeDto
    {
        /// <summary>
        /// Not Required.Always, unlike ascc013 in WSCC013, so a body with a null ASCC023 serializes
        /// as "ascc023": null without error.
        /// </summary>
        [JsonProperty("ascc023")]
        public ASCC023? ASCC023 { get; set; }
    }

    [DataContract]
    public class ASCC023
    {
        [JsonProperty("grupoASCC023Consigrio")]
        public List<GrupoASCC023Consigrio>? grupoASCC023Consigrio { get; set; }
    }

    [DataContract]
    public class GrupoASCC023Consigrio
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

        /// <summary>
        /// A single nested object rather than a list, so each Consigrio entry carries exactly one
        /// Consignc group.
        /// </summary>
        [JsonProperty("grupoASCC023Consignc")]
        public GrupoASCC023Consignc? GrupoASCC023Consignc { get; set; }
    }

    [DataContract]
    public class GrupoASCC023Consignc
    {
        [JsonProperty("numCPFServdr")]
        public CPFCodErroDto? NumCPFServdr { get; set; }

        [JsonProperty("identcServdr")]
        public IdentcServdrCodErroDto? IdentcServdr { get; set; }

        /// <summary>
        /// identcEsp reuses the IdentcServdr wrapper; both carry a long Value, so the JSON shape is
        /// identical.
        /// </summary>
        [JsonProperty("identcEsp")]
        public IdentcServdrCodErroDto? IdentcEsp { get; set; }

        /// <summary>
        /// The date and amount wrappers always write Value, and Newtonsoft emits this date as a
        /// full ISO timestamp with the time included.
        /// </summary>
        [JsonProperty("dtIniConsAvebc")]
        public DataCodErroDto? DtIniConsAvebc { get; set; }

        [JsonProperty("vlrParcl")]
        public ValorParcCodErroDto? VlrParcl { get; set; }

        /// <summary>
        /// The contract number uses NUCodErroDto, a string wrapper written as value plus an
        /// optional CodErro.
        /// </summary>
        [JsonProperty("numContrto")]
        public NUCodErroDto? NumContrto { get; set; }
    }

    #endregion

    #region "RETORNO 
    /// <summary>
    /// Error entry used by both reply types; WSCC013ResponseDto refers to it as well.
    /// </summary>
    [DataContract]
    public class Erro
    {
        [JsonProperty("codigoErro")]
        public string? codigoErro { get; set; }

        [JsonProperty("descricaoErro")]
        public string? descricaoErro { get; set; }
    }

    [DataContract]
    public class WSCC023ResponseDto
    {
        /// <summary>
        /// Reuses the WSCC013 reply header, whose fields are all plain strings.
        /// </summary>
        [JsonProperty("cabecalhoResp")]
        public CabecalhoRespComplexTypeDto? CabecalhoResp { get; set; }

        [JsonProperty("corpo")]
        public WSCC023RETCorpoComplexTypeDto? Corpo { get; set; }

        [JsonProperty("erros")]
        public List<Erro>? Erros { get; set; }
    }

    [DataContract]
    public class WSCC023RETCorpoComplexTypeDto
    {
        [JsonProperty("ascc023RET")]
        public ASCC023RETComplexTypeDto? ASCC023RET { get; set; }
    }

    [DataContract]
    public class ASCC023RETComplexTypeDto
    {
        /// <summary>
        /// Acto and Recsdo are separate optional groups, and either stays null when the reply omits
        /// it.
        /// </summary>
        [JsonProperty("grupoASCC023RETConsigrioActo")]
        public GrupoASCC023RETConsigrioActoComplexTypeDto? GrupoASCC023RETConsigrioActo { get; set; }

        [JsonProperty("grupoASCC023RETConsigrioRecsdo")]
        public GrupoASCC023RETConsigrioRecsdoComplexTypeDto? GrupoASCC023RETConsigrioRecsdo { get; set; }
    }

    [DataContract]
    public class GrupoASCC023RETConsigrioActoComplexTypeDto
    {
        [JsonProperty("grupoASCC023RETConsigrio")]
        public List<GrupoASCC023RETConsigrioComplexTypeDto>? GrupoASCC023RETConsigrio { get; set; }
    }

    /// <summary>
    /// The outer identifiers come back as plain strings, but the nested Consignc group uses
    /// wrappers, so its values are read through Value and may carry a CodErro.
    /// </summary>
    [DataContract]
    public class GrupoASCC023RETConsigrioComplexTypeDto
    {
        [JsonProperty("identdPartAdmdo")]
        public string? IdentdPartAdmdo { get; set; }

        [JsonProperty("cnpjBaseEnte")]
        public string? CnpjBaseEnte { get; set; }

        [JsonProperty("numConsigrioEnte")]
        public string? NumConsigrioEnte { get; set; }

        [JsonProperty("numDigtConsigrioEnte")]
        public string? NumDigtConsigrioEnte { get; set; }

        [JsonProperty("grupoASCC023RETConsignc")]
        public GrupoASCC023RETConsigncComplexTypeDto? GrupoASCC023RETConsignc { get; set; }
    }

    [DataContract]
    public class GrupoASCC023RETConsigncComplexTypeDto
    {
        [JsonProperty("numCPFServdr")]
        public CPFCodErroDto? NumCPFServdr { get; set; }

        [JsonProperty("identcServdr")]
        public IdentcServdrCodErroDto? IdentcServdr { get; set; }

        [JsonProperty("identcOrgao")]
        public IdentcOrgaoCodErroDto? IdentcOrgao { get; set; }

        /// <summary>
        /// The base-CNPJ wrapper is used here, while the sibling Recsdo type uses CNPJCodErroDto;
        /// both read the same value/CodErro JSON.
        /// </summary>
        [JsonProperty("cnpjOrgaoPagdrServdr")]
        public CNPJBaseCodErroDto? CnpjOrgaoPagdrServdr { get; set; }

        [JsonProperty("nuAvebcSCC")]
        public NUCodErroDto? NuAvebcSCC { get; set; }

        [JsonProperty("numCtrlCIP")]
        public ControleIFCodErroDto? NumCtrlCIP { get; set; }
    }

    [DataContract]
    public class GrupoASCC023RETConsigrioRecsdoComplexTypeDto
    {
        [JsonProperty("grupoASCC023Consigrio")]
        public List<GrupoASCC023ConsigrioComplexTypeDto>? GrupoASCC023Consigrio { get; set; }
    }

    [DataContract]
    public class GrupoASCC023ConsigrioComplexTypeDto
    {
        [JsonProperty("identdPartAdmdo")]
        public CNPJBaseCodErroDto? IdentdPartAdmdo { get; set; }

        [JsonProperty("cnpjBaseEnte")]
        public CNPJBaseCodErroDto? CnpjBaseEnte { get; set; }

        [JsonProperty("numConsigrioEnte")]
        public NumConsigrioEnteCodErroDto? NumConsigrioEnte { get; set; }

        /// <summary>
        /// The key is written as NumDigtConsigrioEnte. On read, Newtonsoft also binds other casings
        /// of it, and on write a null is left out.
        /// </summary>
        [JsonProperty("NumDigtConsigrioEnte", NullValueHandling = NullValueHandling.Ignore)]
        public NumDigtConsigrioEnteCodErroDto? numDigtConsigrioEnte { get; set; }

        [JsonProperty("grupoASCC023Consignc")]
        public GrupoASCC023ConsigncComplexTypeDto? GrupoASCC023Consignc { get; set; }
    }

    [DataContract]
    public class GrupoASCC023ConsigncComplexTypeDto
    {
        /// <summary>
        /// These three keys start with an upper-case letter. Because key matching on read is
        /// case-insensitive, lower-case keys in a reply still bind to them.
        /// </summary>
        [JsonProperty("NumCPFServdr")]
        public CPFCodErroDto? numCPFServdr { get; set; }

        [JsonProperty("IdentcServdr")]
        public IdentcServdrCodErroDto? identcServdr { get; set; }

        [JsonProperty("IdentcOrgao")]
        public IdentcOrgaoCodErroDto? identcOrgao { get; set; }

        [JsonProperty("cnpjOrgaoPagdrServdr")]
        public CNPJCodErroDto? CnpjOrgaoPagdrServdr { get; set; }

        /// <summary>
        /// identcEsp has its own long wrapper here, whereas the request's Consignc group reuses the
        /// IdentcServdr one.
        /// </summary>
        [JsonProperty("identcEsp")]
        public IdentcEspCodErroDto? IdentcEsp { get; set; }
    }
    #endregion
}
