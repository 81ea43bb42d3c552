namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Propriedades de todos os parametros 
    /// necessarios para aplicações de back 
    /// </summary>
    public class ParametrosBack
    {
        /// <summary>
        /// Parametros Gerais
        /// </summary>
        public ParametrosGerais Parametros { get; set; }

        /// <summary>
        /// Históricos de Financeiros Específicos
        /// </summary>
        public ParametrosHistFinQILista ParametrosHistFinQILista { get; set; }
    }

    /// <summary>
    /// Propriedades da aplicação Back Office
    /// </summary>
    public class ParametrosGerais
    {
        /// <summary>
        /// Cnpj da Instituição 
        /// </summary>
        public string Cnpj { get; set; }

        /// <summary>
        /// Nome da Instituição 
        /// </summary>
        public string NomeInstituicao { get; set; }

        /// <summary>
        /// URL do Servidor de Fundos
        /// para o QiTech
        /// </summary>
        public string URLQiTech { get; set; }

        /// <summary>
        /// Chave de Segurança da Conexão com Servidor de Fundos
        /// para QiTech
        /// </summary>
        public string ApiKeyQiTech { get; set; }

        /// <summary>
        /// Parâmetro de Diferença Máxima entre os
        /// Valores de Custo do Cedente e o Sistema.
        /// </summary>
        public double DifMax { get; set; }
    }
}
