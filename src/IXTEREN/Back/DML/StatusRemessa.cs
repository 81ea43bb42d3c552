using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using IXTEREN.Util;
using IXTEREN.Util.DML;

namespace IXTEREN.Back.DML
{
	/// <summary>
	/// Status possíveis de uma Remessa
	/// </summary>
	public enum StatusRemessa
	{
		/// <summary>
		/// The numeric values are the stored codes; changing them changes the meaning of rows
		/// already saved.
		/// </summary>
		Pendente = 1,
		Processada = 2,
		Erro = 3,
		Cancelada = 4
	}
}
