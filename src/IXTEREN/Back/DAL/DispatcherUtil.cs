/*
 * Adds no members of its own; callers get only DispatcherBaseJD's null-to-DBNull helpers and its
 * cached table access.
 */
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;
using IXTEREN.Util.DAL;
using IXTEREN.Util.DML;
using IXTEREN.Padrao.Exceptions;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherUtil : DispatcherBaseJD
    {
        #region Construtores JD
        public DispatcherUtil()
        {

        }
        #endregion Construtores
    }
}
