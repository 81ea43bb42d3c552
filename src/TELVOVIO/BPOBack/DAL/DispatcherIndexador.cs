/*
 * Reads and writes indexer records through one consultation procedure and separate insert and
 * update procedures. The list method reuses the consultation procedure with code 0, and both reads
 * map rows through PreencherDataSetIndexador. Insert and update take a whole Indexador and send
 * its six fields in the same order.
 */
using System;
using System.Data;

using TELVOVIO.BPOBack.DML;
using IXTEREN.Dados;
using IXTEREN.Util;
using IXTEREN.Back;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.DAL;


namespace TELVOVIO.BPOBack.DAL
{
  internal class DispatcherIndexador : DispatcherBaseJD
    {
      private const string PROC_INDEXADOR_INCLUIR = "JD_SP_INDEXADOR_INCLUIR";
      private const string PROC_INDEXADOR_ALTERAR = "JD_SP_INDEXADOR_ALTERAR";
      private const string PROC_INDEXADOR_CONSULTA = "JD_SP_INDEXADOR_CONSULTA";

      public DispatcherIndexador()
        { }

      public Indexador ConsultarIndexador(Int32 pCodigoIndexador)
      {
          Indexador oIndexador = null;
          object[] vParams = new object[] { pCodigoIndexador };
          DataSet dsResultado = AcessoTabelasJD.ObterRegistros(PROC_INDEXADOR_CONSULTA, ref vParams);
          
          // Guards against both a missing table and an empty one, returning null in either case.
          if (dsResultado.Tables.Count > 0 && dsResultado.Tables[0].Rows.Count > 0)
          {
              oIndexador = this.PreencherDataSetIndexador(dsResultado.Tables[0].Rows[0]);
          }
          return oIndexador;
      }

      public Indexadores ConsultarIndexadoresLista()
      {
          Indexadores oListaIndexadores = null;
          // Passes code 0 to the single-lookup procedure and maps every row that comes back.
          object[] vParams = new object[] { 0 };
          DataSet dsResultado = AcessoTabelasJD.ObterRegistros(PROC_INDEXADOR_CONSULTA, ref vParams);

          if (dsResultado.Tables.Count > 0 && dsResultado.Tables[0].Rows.Count > 0)
          {
              // The collection is created only when rows exist, so an empty result returns null
              // rather than an empty Indexadores.
              oListaIndexadores = new Indexadores();
              foreach (DataRow dr in dsResultado.Tables[0].Rows)
              {
                  oListaIndexadores.Add(this.PreencherDataSetIndexador(dr));
              }
          }
          return oListaIndexadores;
      }

      public void IncluirIndexador(Indexador pIndexador)
      {
          // Insert and update both send code, name, calculation type, TPSC, DUDC and PREPOS by
          // position; changing the order here without changing the update or the procedure
          // misaligns the values.
          object[] params_JDSPIDXINCLUIR = new object[] { pIndexador.CodigoIndexador, pIndexador.NomeIndexador, pIndexador.TipoDeCalculo, pIndexador.TPSC, pIndexador.DUDC, pIndexador.PREPOS };
          AcessoTabelasJD.ExecutarRequisicao(PROC_INDEXADOR_INCLUIR, ref params_JDSPIDXINCLUIR);
      }

      public void AlterarIndexador(Indexador pIndexador)
      {
          object[] vParams = new object[] { pIndexador.CodigoIndexador, pIndexador.NomeIndexador, pIndexador.TipoDeCalculo, pIndexador.TPSC, pIndexador.DUDC, pIndexador.PREPOS };
          AcessoTabelasJD.ExecutarRequisicao(PROC_INDEXADOR_ALTERAR, ref vParams);
      }

      private Indexador PreencherDataSetIndexador(DataRow dr)
      {
          // Every field except the code is read with Convert.ToString, so DBNull text columns
          // become empty strings, while a DBNull IDCODIND throws.
          return new Indexador()
          {
              CodigoIndexador = Convert.ToInt32(dr["IDCODIND"]),
              NomeIndexador = Convert.ToString(dr["IDNOMEIND"]),
              TipoDeCalculo = Convert.ToString(dr["IDTPCALC"]),
              TPSC = Convert.ToString(dr["IDTXSC"]),
              DUDC = Convert.ToString(dr["IDDUDC"]),
              PREPOS = Convert.ToString(dr["IDPREPOS"])
          };
      }
    }
}
