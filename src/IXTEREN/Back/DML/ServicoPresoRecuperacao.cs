using System;
using IXTEREN.Util;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Classe que representa um serviço que ficou preso em processamento
    /// para o caso de ser enviado para recuperação.
    /// </summary>
    public class ServicoPresoRecuperacao
    {
        /// <summary>
        /// Links a stuck service to the new service created to replace it.
        /// </summary>
        public int IDServicoOriginal { get; set; }

        public int IDServicoNovo { get; set; }

        /// <summary>
        /// Zero or a negative value means no replacement service has been created yet.
        /// </summary>
        public bool ServicoNovoCriado => this.IDServicoNovo > 0;

        public DateTime DataHoraAgendamento { get; set; }
    }
}
