/*
 * Business-layer entry point that gets a cession's remittance operations by passing both arguments
 * straight to the data-layer dispatcher.
 */
using IXTEREN.Back.DAL.Dispatchers.CessaoSicredi;
using System.Data;

namespace IXTEREN.Back.BLL
{
  public class BoCessaoSicredi
  {
    public DataSet ConsultarOperacoesRemessaVortX(string pNumeroCessao, int pIDServico)
    {
      return new DispatacherCessaoSicredi().ConsultarOperacoesRemessa(pNumeroCessao, pIDServico);
    }
   }
}
