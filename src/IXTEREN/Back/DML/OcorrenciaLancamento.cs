using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Classe que representa os Lançamentos de ocorrência da administradora
    /// </summary>
    [Serializable]
    public class LancamentoOcorrencia
    {
        /// <summary>
        /// Código do Lançamento da Ocorrência
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Código da Ocorrência
        /// </summary>
        public int CodigoOcorrencia { get; set; }

        /// <summary>
        /// Descrição da Ocorrência
        /// </summary>
        public string DescricaoOcorrencia { get; set; }

        /// <summary>
        /// Composição do texto para o combobox de códigos e descrições 
        /// da ocorrência
        /// </summary>
        public string CodDescrOcor
        {
            // Computed on each read and never stored; it joins the occurrence code and
            // description.
            get
            {
                // For example, occurrence 7 with description "Cobranca" gives "7 - Cobranca".
                return string.Format("{0} - {1}", this.CodigoOcorrencia, this.DescricaoOcorrencia);
            }
        }

        /// <summary>
        /// Número da Operação da Ocorrência
        /// </summary>
        public string NumeroOperacao { get; set; }

        /// <summary>
        /// Número da Parcela da Ocorrência
        /// </summary>
        public int NumeroParcela { get; set; }
        
        /// <summary>
        /// Data do lançamento da Ocorrência
        /// </summary>
        public DateTime DataLancamento { get; set; }

        /// <summary>
        /// Data da ocorrência
        /// </summary>
        public DateTime DataOcorrencia { get; set; }

        /// <summary>
        /// Observação da Ocorrência
        /// </summary>
        public string Obs { get; set; }

        /// <summary>
        /// Código do Usuário da Ocorrência
        /// </summary>
        public int CodUsu { get; set; }

        /// <summary>
        /// A- Alteração D-Exclusão I-Inclusão
        /// </summary>
        public string Acao { get; set; }

        /// <summary>
        /// Número da Linha da ocorrência (auxiliar)
        /// </summary>
        public int NumeroLinha { get; set; }
    }

    /// <summary>
    /// Named list of occurrence postings.
    /// </summary>
    [Serializable]
    public class LancamentosOcorrencias : List<IXTEREN.Back.DML.LancamentoOcorrencia>
    {
        public LancamentosOcorrencias()
            : base()
        {
        }

        public LancamentosOcorrencias(List<IXTEREN.Back.DML.LancamentoOcorrencia> pList)
            : base(pList)
        {
        }
    }
}
