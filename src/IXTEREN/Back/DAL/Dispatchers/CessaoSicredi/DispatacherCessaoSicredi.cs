/*
 * Runs a stored procedure that queries a cession's remittance operations and returns the result
 * rows as a DataSet.
 */
using System.Data;

namespace IXTEREN.Back.DAL.Dispatchers.CessaoSicredi
{
  internal class DispatacherCessaoSicredi: DispatcherBaseJD
  {
    private const string PROC_CESSAO_SICREDI_CONSULTAR_OPERACOES_REMESSA	 = "JD_SP_CESSAO_SICREDI_CONSULTAR_OPERACOES_REMESSA_V1";

    public DataSet ConsultarOperacoesRemessa(string pNumeroCessao, int pIDServico)
    {
      // The values carry no names, so they go in this order: cession number first, then service
      // ID.
      object[] vParametros = { pNumeroCessao, pIDServico };

      return AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_SICREDI_CONSULTAR_OPERACOES_REMESSA, ref vParametros);
    }
  }
}
