/*
 * Reads and writes bank records through stored procedures: listing, lookup by code, a
 * special-agency existence check, update and insert. Query rows become Banco objects through
 * PreencherDataSetBanco, and writes send positional arrays to AcessoTabelasJD.
 */
using System;
using System.Data;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
  internal class DispatcherBanco : DispatcherBaseJD
  {
    private const string PROC_BANCO_LISTA = "JD_SP_BANCO_LISTA";
    private const string PROC_BANCO_CONSULTA_CODIGO = "JD_SP_BANCO_CONSULTA_CODIGO";
    private const string PROC_AGENCIA_ESPECIAL_CONSULTA = "JD_SP_AGENCIA_ESPECIAL_CONSULTA";
    private const string PROC_BANCO_ATUALIZAR = "JD_SP_BANCO_ATUALIZAR_V2";
    private const string PROC_BANCO_INCLUIR = "JD_SP_BANCO_INCLUIR_V2";

    /// <summary>
    /// Returns an empty Bancos, not null, when no rows come back; for a null DataSet the
    /// null-conditional makes the comparison false, so the loop is skipped.
    /// </summary>
    public Bancos ObterListaBancos() 
    { 
        object[] parametrosBanco = new object[] { }; 

        DataSet bancos = AcessoTabelasJD.ObterRegistros(PROC_BANCO_LISTA, ref parametrosBanco); 
        Bancos listaBancos = new Bancos(); 

        if (bancos?.Tables[0].Rows.Count > 0) 
        { 
            foreach (DataRow banco in bancos.Tables[0].Rows) 
                listaBancos.Add(PreencherDataSetBanco(banco)); 
        } 

        return listaBancos; 
    } 

    /// <summary>
    /// Returns null when nothing is found; if several rows come back, each one overwrites the
    /// previous result, so the last row wins.
    /// </summary>
    public Banco ConsultarBanco(int pCodigoBanco) 
    { 
        object[] parametrosBanco = new object[] { pCodigoBanco }; 
        DataSet bancos = AcessoTabelasJD.ObterRegistros(PROC_BANCO_CONSULTA_CODIGO, ref parametrosBanco); 
        Banco retorno = null; 

        if (bancos?.Tables[0].Rows.Count > 0) 
        { 
            foreach (DataRow banco in bancos.Tables[0].Rows) 
                retorno = PreencherDataSetBanco(banco); 
        } 

        return retorno; 
    } 

    /// <summary>
    /// True when the procedure reports a matching record for the given bank and agency numbers,
    /// both sent as strings.
    /// </summary>
    public bool ConsultarAgenciaEspecial(string pNumeroBanco, string pNumeroAgencia) 
    { 
        object[] parametros = { pNumeroBanco, pNumeroAgencia }; 
        return AcessoTabelasJD.VerificarExistenciaDeRegistro(PROC_AGENCIA_ESPECIAL_CONSULTA, ref parametros); 
    }

    /// <summary>
    /// Maps the BC-prefixed columns to a Banco; CNPJ is read here, but neither AtualizarBanco nor
    /// IncluirBanco sends it.
    /// </summary>
    private Banco PreencherDataSetBanco(DataRow dr) { 
        return new Banco() { 
            CodigoBanco = Convert.ToInt32(dr["BCCODBANCO"]), 
            NomeBanco = Convert.ToString(dr["BCNOMEBANCO"]), 
            CNPJ = Convert.ToString(dr["BCCNPJ"]), 
            NumeroBanco = Convert.ToString(dr["BCNRBANCO"]), 
            NumeroAgencia = Convert.ToString(dr["BCNRAG"]), 
            NumeroConta = Convert.ToString(dr["BCNRCC"]), 
            DVConta = Convert.ToString(dr["BCNRCCDV"]), 
        }; 
    } 

    public void AtualizarBanco(Banco banco) { 
        object[] parametros = { banco.CodigoBanco, banco.NomeBanco, banco.NumeroBanco, banco.NumeroAgencia, banco.NumeroConta, banco.DVConta };
        AcessoTabelasJD.ExecutarRequisicao(PROC_BANCO_ATUALIZAR, ref parametros); 
    } 

    /// <summary>
    /// Sends the same fields as the update minus CodigoBanco and returns whatever integer the call
    /// yields, unchanged.
    /// </summary>
    public int IncluirBanco(Banco banco) { 
        object[] parametros = { banco.NomeBanco, banco.NumeroBanco, banco.NumeroAgencia, banco.NumeroConta, banco.DVConta }; 

        return AcessoTabelasJD.ExecutarRequisicao(PROC_BANCO_INCLUIR, ref parametros); 
    }
  }
}
