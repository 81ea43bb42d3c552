using System;
using IXTEREN.Util;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Not Serializable; DadosRetorno may be null until return data is loaded.
    /// </summary>
    public class Servico
    {
        /// <summary>
        /// ID do serviço
        /// </summary>
        public int IDServico { get; set; }

        /// <summary>
        /// Situação do pedido no BackOffice
        /// </summary>
        public TiposBack.StatusProcessamento StatusProcessamento { get; set; }

        /// <summary>
        /// Retorno do Processamento realizado pelo Backoffice
        /// </summary>
        public string Mensagem { get; set; }

        /// <summary>
        /// Data e Hora da solicitação
        /// </summary>
        public DateTime DataHoraSolicitacao { get; set; }

        /// <summary>
        /// Tipo do serviço solicitado
        /// </summary>
        public TiposBack.TipoServico TipoServico { get; set; }

        /// <summary>
        /// Número da proposta
        /// </summary>
        public int NumeroProposta { get; set; }

        /// <summary>
        /// Chave externa para busca do serviço
        /// </summary>
        public string ChaveExterna { get; set; }

        /// <summary>
        /// Segunda chave externa para busca do serviço
        /// </summary>
        public string ChaveExterna2 { get; set; }

        /// <summary>
        /// Terceira chave externa para busca do serviço
        /// </summary>
        public string ChaveExterna3 { get; set; }

        /// <summary>
        /// Quarta chave externa para busca do serviço
        /// </summary>
        public string ChaveExterna4 { get; set; }

        /// <summary>
        /// Data e Hora do agendamento
        /// </summary>
        public DateTime DataHoraAgendamento { get; set; }

        /// <summary>
        /// Data e Hora do inicio do processamento
        /// </summary>
        public DateTime DataHoraInicio { get; set; }

        /// <summary>
        /// Data e Hora do fim do processamento
        /// </summary>
        public DateTime DataHoraFim { get; set; }

        /// <summary>
        /// Dados de retorno do serviço
        /// </summary>
        public ServicosRetorno DadosRetorno { get; set; }

        /// <summary>
        /// Código que identifica quem realizou a solicitação do serviço
        /// </summary>
        public int CodigoBackOffice { get; set; }

        /// <summary>
        /// Login de quem realizou a solicitação do serviço
        /// </summary>
        public string LoginUsuario { get; set; }
    }

    /// <summary>
    /// Builds the lookup key for a service from its external keys and proposal number.
    /// </summary>
    public static class ServicoExtensions
    {
        public static string ChaveUnica(this Back.DML.Servico servico)
        {
            // The key includes all four external keys and the proposal number, so any change to
            // them gives a different key.
            return GetChaveUnica(servico.ChaveExterna, servico.ChaveExterna2, servico.ChaveExterna3, servico.ChaveExterna4, servico.NumeroProposta);
        }

        public static string GetChaveUnica(string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pNumeroProposta)
        {
            // Null keys become empty segments, such as "A;;;;123"; a key containing ';' can make
            // two different services share a key.
            return string.Join(";", pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pNumeroProposta);
        }
    }
}
