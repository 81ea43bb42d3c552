using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Classe que representa os tipos de ocorrência da administradora
    /// </summary>
    [Serializable]
    public class Ocorrencia
    {
        /// <summary>
        /// Código da Ocorrência
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Descrição da Ocorrência
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Composição do texto para o combobox
        /// </summary>
        public string DescricaoComboBox
        {
            // Builds the combo text as code, space, hyphen, space, description; for example code
            // 12 with "Atraso" gives "12 - Atraso".
            get { return string.Format("{0} - {1}", this.Codigo, this.Descricao); }
        }
    }

    /// <summary>
    /// Named list of occurrence types.
    /// </summary>
    [Serializable]
    public class Ocorrencias : List<IXTEREN.Back.DML.Ocorrencia>
    {
        public Ocorrencias()
            : base()
        {
        }

        public Ocorrencias(List<IXTEREN.Back.DML.Ocorrencia> pList)
            : base(pList)
        {
        }
    }
}
