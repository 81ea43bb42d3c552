/*
 * Business-layer access to captured files. IncluirArquivo writes a file header and its lines
 * inside one transaction; every other method creates its own DispatcherArquivos and forwards the
 * call with no shared transaction. Processing is recorded through IniciarProcessamento,
 * FinalizarProcessamentoLinha per line and FinalizarProcessamento for the file, each passing a
 * message, and the two Finalizar calls also pass a status. The paginated pair returns one page and
 * the total count for the same type and promotora filter.
 */
using System;
using IXTEREN.Util;
using IXTEREN.Util.Logs;
using TELVOVIO.BPOBack.DML.TiposBack;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DML.Exceptions;
using TELVOVIO.BPOBack.DAL;

namespace TELVOVIO.BPOBack.BLL
{
    public class BoArquivos
    {
        /// <summary>
        /// Returns the new file ID only after the header and all lines are committed. If any insert
        /// or the commit throws, the transaction is rolled back and a plain Exception carrying the
        /// original message is thrown, so no ID is returned.
        /// </summary>
        public int IncluirArquivo(TipoArquivo pTipoArquivo, string pNomeArquivo, int pCodigoPromotora, string pLoginUsuario,
                                  string pChaveExterna1, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, LinhasArquivo pLinhasArquivo)
        {
            DispatcherArquivos dspArquivos = new DispatcherArquivos();

            DispatcherTransacionalJD dspTransacional = new DispatcherTransacionalJD();
            // Points dspArquivos at the transactional DALDados, so the header and line inserts
            // share the transaction opened next. This has to happen before the dispatcher's first
            // query.
            dspTransacional.AddDispatcher(dspArquivos);

            // BeginTrans runs outside the try block, so a failure here propagates unchanged and no
            // rollback is attempted.
            dspTransacional.BeginTrans();

            Int32 iIdArquivo;

            try
            {
                iIdArquivo = dspArquivos.IncluirArquivo(pTipoArquivo, pNomeArquivo, pCodigoPromotora, pChaveExterna1,
                                                            pChaveExterna2, pChaveExterna3, pChaveExterna4, pLoginUsuario);


                // A null line collection is allowed and stores only the header. Each line keeps
                // its own NrLinha rather than a running counter.
                if(pLinhasArquivo != null)
                {
                    foreach (LinhaArquivo reItem in pLinhasArquivo)
                    {
                        dspArquivos.IncluirLinhaArquivo(iIdArquivo, reItem.NrLinha, reItem.Conteudo);
                    }
                }

                dspTransacional.Commit();

            }
            catch (Exception e)
            {
                dspTransacional.Rollback();
                throw new Exception("Erro na captura do Arquivo: " + e.Message);
            }

            return iIdArquivo;
        }

        /// <summary>
        /// Inserts a single line through a new dispatcher, outside the transaction that
        /// IncluirArquivo opens.
        /// </summary>
        public void IncluirLinhaArquivo(int pIdArquivo, int pNrLInha, string pLinha)
        {
            new DispatcherArquivos().IncluirLinhaArquivo(pIdArquivo, pNrLInha, pLinha);
        }

        public Boolean ExisteArquivo(TipoArquivo pTipoArquivo, string pNomeArquivo, int pCodigoPromotora)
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

        public Arquivos ConsultarArquivosPorTipo(TipoArquivo pTipoArquivo, StatusProcessamento pStatusProcessamento,
                                                  string pChaveExterna1, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4)
        {
            return new DispatcherArquivos().ConsultarArquivosPorTipo(pTipoArquivo, pStatusProcessamento,
                                                                      pChaveExterna1, pChaveExterna2, pChaveExterna3, pChaveExterna4);
        }

        public Arquivos ConsultarArquivosPendentes()
        {
            return new DispatcherArquivos().ConsultarArquivosPendentes();
        }

        public void IniciarProcessamento(int pIdArquivo, string pMensagem)
        {
            new DispatcherArquivos().IniciarProcessamento(pIdArquivo, pMensagem);
        }

        public void FinalizarProcessamento(int pIdArquivo, StatusProcessamento pStatus, string pMensagem)
        {
            new DispatcherArquivos().FinalizarProcessamento(pIdArquivo, pStatus, pMensagem);
        }

        public void FinalizarProcessamentoLinha(int pIdArquivo, int pNrLinha, StatusProcessamento pStatus, string pMensagem)
        {
            new DispatcherArquivos().FinalizarProcessamentoLinha(pIdArquivo, pNrLinha, pStatus, pMensagem);
        }

        public LinhasArquivo ConsultarDetalheArquivo(int pIdArquivo)
        {
            return new DispatcherArquivos().ConsultarDetalheArquivo(pIdArquivo);
        }

        #region ListaPaginada
        /// <summary>
        /// pStartRow and pMaxRows are forwarded unchanged to select the page. Call
        /// ConsultarArquivos_QtdListaPaginada with the same type and promotora to get the total for
        /// paging.
        /// </summary>
        public Arquivos ConsultarArquivos_ListaPaginada(TipoArquivo pTipoArquivo, int pCodigoPromotora,
                                                          int pStartRow, int pMaxRows)
        {
            return new DispatcherArquivos().ConsultarArquivos_ListaPaginada(pTipoArquivo, pCodigoPromotora,
                                                                               pStartRow, pMaxRows);
        } // fim do função ConsultarArquivos ListaPaginada

        public int ConsultarArquivos_QtdListaPaginada(TipoArquivo pTipoArquivo, int pCodigoPromotora)
        {
            return new DispatcherArquivos().ConsultarArquivos_QtdListaPaginada(pTipoArquivo, pCodigoPromotora);
        }
        #endregion

        public bool DownloadArquivoAWS(string pNomeBucket, string pNomeArquivo, string pDiretorioArquivo)
        {
            return new DispatcherArquivos().DownloadArquivoAWS(pNomeBucket, pNomeArquivo, pDiretorioArquivo);
        }
    }
}
