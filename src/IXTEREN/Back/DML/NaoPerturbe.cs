using System;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Do-not-disturb record that blocks contact with a lead by CPF and phone number; the block
    /// start and the record date are kept apart.
    /// </summary>
    public class NaoPerturbe
    {
        /// <summary>
        /// Data do lançamento
        /// </summary>
        public DateTime DataLancamento { get; set; }

        /// <summary>
        /// Tipo de lançamento
        /// </summary>
        public string TipoLancamento { get; set; }

        /// <summary>
        /// Data de leitura do arquivo
        /// </summary>
        public DateTime DataArquivo { get; set; }

        /// <summary>
        /// Data do bloqueio
        /// </summary>
        public DateTime DataBloqueio { get; set; }

        /// <summary>
        /// Código do usuario/operador
        /// </summary>
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// CPF do lead
        /// </summary>
        public string CPF { get; set; }

        /// <summary>
        /// Numero de telefone do lead
        /// </summary>
        public string NumeroTelefone { get; set; }

        /// <summary>
        /// Origem
        /// </summary>
        public string Origem { get; set; }

        /// <summary>
        /// Empresa
        /// </summary>
        public string Empresa { get; set; }

        /// <summary>
        /// Data de inicio do Bloqueio
        /// </summary>
        public DateTime DataInicioBloqueio { get; set; }
    }
}
