/*
 * Holds one DispatcherRemessa3044Backoffice for the object's lifetime, so ConsultarEventos and
 * CloseConnection act on the same instance. The IDataReader is returned unread to the caller.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using System;
using System.Data;

namespace IXTEREN.Back.BLL
{
    public class BoRemessa3044Backoffice
    {
        private readonly DispatcherRemessa3044Backoffice dispatcher = new DispatcherRemessa3044Backoffice();

        public void CloseConnection()
        {
            dispatcher.CloseConnection();
            
        }//CloseConnection

        public IDataReader ConsultarEventos(DateTime pDtRef, DateTime pDtIni)
        {
            return dispatcher.ConsultarEventos(pDtRef, pDtIni);

        }//ConsultarEventos
    }//Classe
}
