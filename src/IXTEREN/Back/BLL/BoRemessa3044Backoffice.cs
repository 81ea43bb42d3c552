using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using System;
using System.Data;

namespace IXTEREN.Back.BLL
{
    /// <summary>
    /// Streams 3044 remittance events through an open data reader.
    /// </summary>
    public class BoRemessa3044Backoffice
    {
        public void CloseConnection()
        {
            new DispatcherRemessa3044Backoffice().CloseConnection();
            
        }//CloseConnection

        /// <summary>
        /// The reader holds its connection open; callers must read it fully and then call
        /// CloseConnection.
        /// </summary>
        public IDataReader ConsultarEventos(DateTime pDtRef, DateTime pDtIni)
        {
            return new DispatcherRemessa3044Backoffice().ConsultarEventos(pDtRef, pDtIni);

        }//ConsultarEventos
    }//Classe
}
