using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Named list of an operation's beneficiaries.
    /// </summary>
    [Serializable]
    public class OperacaoBeneficiarios : List<IXTEREN.Back.DML.OperacaoBeneficiario>
    {
        public OperacaoBeneficiarios()
            : base()
        {
        }

        public OperacaoBeneficiarios(List<IXTEREN.Back.DML.OperacaoBeneficiario> pList)
            : base(pList)
        {
        }
    }

    /// <summary>
    /// Payee of part of an operation's released amount, keyed by operation number and Controle.
    /// </summary>
    [Serializable]
    public class OperacaoBeneficiario
    {

        /// <summary>
        /// Nr da Operacao
        /// </summary>
        public string NumeroOperacao { get; set; }

        /// <summary>
        /// Controle
        /// </summary>
        public int Controle { get; set; }

        /// <summary>
        /// Tipo do Beneficiario
        /// </summary>
        public TiposBack.TipoBeneficiario TipoBeneficiario { get; set; }

        /// <summary>
        /// Nome do Beneficiario
        /// </summary>
        public string NomeBeneficiario { get; set; }

        /// <summary>
        /// CPF do Beneficiario
        /// </summary>
        public string CPF_CNPJ { get; set; }

        /// <summary>
        /// Nr do Banco
        /// </summary>
        public string NumeroBanco { get; set; }

        /// <summary>
        /// Nr da Agencia
        /// </summary>
        public string NumeroAgencia { get; set; }

        /// <summary>
        /// Nr da Conta
        /// </summary>
        public string NumeroConta { get; set; }

        /// <summary>
        /// Digito da Conta
        /// </summary>
        public string DigitoConta { get; set; }

        /// <summary>
        /// Tipo de Conta
        /// </summary>
        public TiposBack.TipoConta TipoConta { get; set; }

        /// <summary>
        /// Valor
        /// </summary>
        public double Valor { get; set; }

        /// <summary>
        /// Data Status
        /// </summary>
        public DateTime DataStatus { get; set; }

        /// <summary>
        /// Codigo Liberacao
        /// </summary>
        public int CodigoLiberacao { get; set; }

        /// <summary>
        /// Descricao Liberacao
        /// </summary>
        public string DescricaoLiberacao { get; set; }
    }
}
