/*
 * Forwards bank listing, single-bank lookup, the special-branch check, update and insert to a new
 * DispatcherBanco on each call, without validation or a transaction.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.BLL
{
    public class BoBanco
    {
        public Bancos ObterListaBancos()
        {
            return new DispatcherBanco().ObterListaBancos();
        }

        public bool ConsultarAgenciaEspecial(string pNumeroBanco, string pNumeroAgencia)
        {
            return new DispatcherBanco().ConsultarAgenciaEspecial(pNumeroBanco, pNumeroAgencia);
        }

        public Banco ConsultarBanco(int pCodigoBanco)
        {
            return new DispatcherBanco().ConsultarBanco(pCodigoBanco);
        }

        public void AtualizarBanco(Banco banco)
        {
            new DispatcherBanco().AtualizarBanco(banco);
        }

        /// <summary>
        /// Returns the int produced by the dispatcher for the inserted bank.
        /// </summary>
        public int IncluirBanco(Banco banco)
        {
            return new DispatcherBanco().IncluirBanco(banco);
        }
    }
}
