namespace IXTEREN.Back.DML
{
    /// <summary>
    /// No Serializable attribute, unlike Parcela; it cannot go through the binary formatter as it
    /// stands.
    /// </summary>
    public class ParcelaConfirmacao
    {
        /// <summary>
        /// ID do serviço no qual esta parcela foi confirmada
        /// </summary>
        public int IDServico { get; set; }

        /// <summary>
        /// ID do arquivo no qual esta parcela foi confirmada
        /// </summary>
        public int IDArquivo { get; set; }

        /// <summary>
        /// N° operação
        /// </summary>
        public string NumeroOperacao { get; set; }

        /// <summary>
        /// N° Parcela
        /// </summary>
        public int NumeroParcela { get; set; }

        /// <summary>
        /// Tipo do movimento enviado pelo empregador
        /// </summary>
        public TiposBack.TipoMovimentoEmpregador TipoMovimento { get; set; }

        /// <summary>
        /// Tipo da situação enviada pelo empregador
        /// </summary>
        public TiposBack.TipoSituacaoEmpregador TipoSituacao { get; set; }

        /// <summary>
        /// Valor confirmado pelo empregador (usado na atualização do valor dos saldos individuais dos empregados)
        /// </summary>
        public double ValorConfirmado { get; set; }
    }
}
