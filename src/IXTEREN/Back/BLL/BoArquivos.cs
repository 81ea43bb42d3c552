/*
 * Business layer for imported files, their numbered lines and their key/value parameters, all
 * delegated to DispatcherArquivos. Only IncluirArquivo groups work in a transaction: it inserts
 * the file header, takes the returned ID and writes every line under that ID, then commits or
 * rolls back as a unit. Every other method opens a new dispatcher per call, so successive calls
 * such as IniciarProcessamento and FinalizarProcessamento do not share a transaction. Paged
 * listing is split into a page query and a separate count query that take the same type and
 * promotora filters.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;
using IXTEREN.Padrao.Interfaces;
using System;
using System.Data;

namespace IXTEREN.Back.BLL
{
    public class BoArquivos : IExtrairDadosCSV
    {
        /// <summary>
        /// Returns the file ID produced by the dispatcher. When pLinhasArquivo is null or empty,
        /// only the header row is written and committed.
        /// </summary>
        public int IncluirArquivo(TipoArquivo pTipoArquivo, string pNomeArquivo, int pCodigoPromotora, string pLoginUsuario,
                                  string pChaveExterna1, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4,
                                  LinhasArquivo pLinhasArquivo)
        {
            DispatcherArquivos Dispatcher = new DispatcherArquivos();

            // The dispatcher is added to the transactional wrapper before BeginTrans, so the
            // header insert and the line inserts run under the same transaction and share its
            // commit or rollback.
            DispatcherTransacionalJD DispatcherTransacional = new DispatcherTransacionalJD();
            DispatcherTransacional.AddDispatcher(Dispatcher);
            DispatcherTransacional.BeginTrans();

            int IDArquivo;

            try
            {
                IDArquivo = Dispatcher.IncluirArquivo(pTipoArquivo, pNomeArquivo, pCodigoPromotora, pChaveExterna1, pChaveExterna2, pChaveExterna3, pChaveExterna4, pLoginUsuario);
                if (pLinhasArquivo != null)
                {
                    foreach (LinhaArquivo LinhaArquivo in pLinhasArquivo)
                    {
                        // Each line keeps the NrLinha set by the caller rather than its loop
                        // position, and duplicate numbers are not filtered here.
                        Dispatcher.IncluirLinhaArquivo(IDArquivo, LinhaArquivo.NrLinha, LinhaArquivo.Conteudo);
                    }
                }
                DispatcherTransacional.Commit();
            }
            catch (Exception ex)
            {
                DispatcherTransacional.Rollback();

                // After rollback, the error is rethrown as a plain Exception that carries the
                // original message text prefixed with the capture error text.
                throw new Exception("Erro na captura do Arquivo: " + ex.Message);
            }

            // This line is reached only after Commit, so the returned ID refers to a file whose
            // header and lines were committed together.
            return IDArquivo;
        }

        /// <summary>
        /// Writes one line with its own dispatcher, outside the transaction used by IncluirArquivo.
        /// </summary>
        public void IncluirLinhaArquivo(int pIdArquivo, int pNrLInha, string pLinha)
        {            
            new DispatcherArquivos().IncluirLinhaArquivo(pIdArquivo, pNrLInha, pLinha);
        }
        
        /// <summary>
        /// Packs the four values into an ArquivoParametro before the dispatcher call. pSequencial
        /// is stored as given, with no uniqueness check here.
        /// </summary>
        public void IncluirParametroArquivo(int pIdArquivo, int pSequencial, string pChave, string pValor)
        {
            ArquivoParametro ArquivoParametro = new ArquivoParametro();
            ArquivoParametro.IdArquivo = pIdArquivo;
            ArquivoParametro.Sequencial = pSequencial;
            ArquivoParametro.Chave = pChave;
            ArquivoParametro.Valor = pValor;

            new DispatcherArquivos().IncluirParametroArquivo(ArquivoParametro);
        }

        public ArquivosParametros ConsultarParametrosArquivos(int pIdArquivo)
        {            
            return new DispatcherArquivos().ConsultarParametrosArquivos(pIdArquivo);
        }

        /// <summary>
        /// Takes only the file ID, so it cannot target a single sequence or key.
        /// </summary>
        public void ExcluirParametroArquivos(int pIdArquivo)
        {            
            new DispatcherArquivos().ExcluirParametrosArquivos(pIdArquivo);
        }

        public bool ExisteArquivo(TipoArquivo pTipoArquivo, string pNomeArquivo, int pCodigoPromotora)
        {
            return new DispatcherArquivos().ExisteArquivo(pTipoArquivo, pNomeArquivo, pCodigoPromotora);
        }

        public Arquivo ConsultarArquivo(int pIDArquivo)
        {
            return new DispatcherArquivos().ConsultarArquivo(pIDArquivo);
        }

        public Arquivos ConsultarArquivosPorTipo(TipoArquivo pTipoArquivo, StatusProcessamento pStatusProcessamento)
        {
            return new DispatcherArquivos().ConsultarArquivosPorTipo(pTipoArquivo, pStatusProcessamento);
        }

        public Arquivos ConsultarArquivosPorTipo(TipoArquivo pTipoArquivo, StatusProcessamento pStatusProcessamento, string pChaveExterna1, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4)
        {
            return new DispatcherArquivos().ConsultarArquivosPorTipo(pTipoArquivo, pStatusProcessamento, pChaveExterna1, pChaveExterna2, pChaveExterna3, pChaveExterna4);
        }

        public Arquivos ConsultarArquivosPendentes()
        {
            return new DispatcherArquivos().ConsultarArquivosPendentes();
        }

        public void IniciarProcessamento(int pIdArquivo, string pMensagem)
        {            
            new DispatcherArquivos().IniciarProcessamento(pIdArquivo, pMensagem);
        }

        /// <summary>
        /// Runs on a new dispatcher, independent of the one used by IniciarProcessamento. The
        /// status and message are forwarded as given.
        /// </summary>
        public void FinalizarProcessamento(int pIdArquivo, StatusProcessamento pStatus, string pMensagem)
        {            
            new DispatcherArquivos().FinalizarProcessamento(pIdArquivo, pStatus, pMensagem);
        }

        /// <summary>
        /// Same as FinalizarProcessamento but scoped to one line, identified by file ID and
        /// pNrLinha.
        /// </summary>
        public void FinalizarProcessamentoLinha(int pIdArquivo, int pNrLinha, StatusProcessamento pStatus, string pMensagem)
        {            
            new DispatcherArquivos().FinalizarProcessamentoLinha(pIdArquivo, pNrLinha, pStatus, pMensagem);
        }

        public LinhasArquivo ConsultarDetalheArquivo(int pIdArquivo)
        {
            return new DispatcherArquivos().ConsultarDetalheArquivo(pIdArquivo);
        }

        /// <summary>
        /// pStartRow and pMaxRows go to the dispatcher unchanged. For the total count that page
        /// controls need, pair this with ConsultarArquivos_QtdListaPaginada using the same type and
        /// promotora.
        /// </summary>
        public Arquivos ConsultarArquivos_ListaPaginada(TipoArquivo pTipoArquivo, int pCodigoPromotora, int pStartRow, int pMaxRows)
        {
            return new DispatcherArquivos().ConsultarArquivos_ListaPaginada(pTipoArquivo, pCodigoPromotora, pStartRow, pMaxRows); 
        }

        public int ConsultarArquivos_QtdListaPaginada(TipoArquivo pTipoArquivo, int pCodigoPromotora)
        {
            return new DispatcherArquivos().ConsultarArquivos_QtdListaPaginada(pTipoArquivo, pCodigoPromotora);
        }

        /// <summary>
        /// Returns the dispatcher's bool. Bucket name, file name and target directory are forwarded
        /// without checks.
        /// </summary>
        public bool DownloadArquivoAWS(string pNomeBucket, string pNomeArquivo, string pDiretorioArquivo)
        {            
            return new DispatcherArquivos().DownloadArquivoAWS(pNomeBucket, pNomeArquivo, pDiretorioArquivo);
        }

        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            return new DispatcherArquivos().GetDataSetToCSV(pLoginUsuario);
        }
    }
}
