using System;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Representa uma lista restritiva onde usuario que estão lista não é permitido emprestar
    /// </summary>
    public class ListaRestritiva
    {
        /// <summary>
        /// Identificador da lista restritiva
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// CPF
        /// </summary>
        public string CpfCnpj { get; set; }

        /// <summary>
        /// Numero Seq
        /// </summary>
        public int NrSeq { get; set; }

        /// <summary>
        /// Data do cadastro
        /// </summary>
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Login usado para cadastro
        /// </summary>
        public string LoginCadastro { get; set; }

        /// <summary>
        /// Motivo da Inclusão
        /// </summary>
        public string Motivo { get; set; }

        /// <summary>
        /// Situação do cadastro
        /// </summary>
        public TiposBack.TipoSituacao Situacao { get; set; }

        /// <summary>
        /// Tipo de Comando
        /// </summary>
        public string TipoCommando { get; set; }
    }
}
