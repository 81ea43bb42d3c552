/*
 * Passes bank listing, lookup, special-branch checks, inserts and updates straight to
 * DispatcherBanco. Every method creates its own dispatcher, so no state or transaction is shared
 * between calls.
 */
using System;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML.TiposBack;
using IXTEREN.Util;

namespace TELVOVIO.BPOBack.BLL
{
    /// <summary>
    /// Contém a regra de negócio para Banco.
    /// </summary>
    public class BoBanco
    {     
        public Bancos ObterListaBancos()
        {
            DispatcherBanco Dispatcher = new DispatcherBanco();
            return Dispatcher.ObterListaBancos();
        }

        /// <summary>
        /// The bool comes straight from the dispatcher for the given bank and branch strings; no
        /// formatting or validation is applied here.
        /// </summary>
        public bool ConsultarAgenciaEspecial(String pNumeroBanco, String pNumeroAgencia)
        {
            DispatcherBanco Dispatcher = new DispatcherBanco();
            return Dispatcher.ConsultarAgenciaEspecial(pNumeroBanco, pNumeroAgencia);
        }

        public Banco ConsultarBanco(int pCodigoBanco)
        {
            DispatcherBanco Dispatcher = new DispatcherBanco();
            return Dispatcher.ConsultarBanco(pCodigoBanco);
        }

        public void AtualizarBanco(Banco banco)
        {
            DispatcherBanco Dispatcher = new DispatcherBanco();
            Dispatcher.AtualizarBanco(banco);
        }

        /// <summary>
        /// Returns the integer produced by the dispatcher's insert, unchanged.
        /// </summary>
        public int IncluirBanco(Banco banco)
        {
            DispatcherBanco Dispatcher = new DispatcherBanco();
            return Dispatcher.IncluirBanco(banco);
        }

    }
}
