/*
 * System names handed to FactoryDados.CreateDALDados to choose the data connection for each system
 * type.
 */
namespace IXTEREN.Back.DAL
{
    internal class Ambiente
    {
        public const string SISTEMA_IXTEREN_BACK_CONSIG = "BPOBACKCONSIG";
        public const string SISTEMA_IXTEREN_BACK_CARTAO = "BPOBACKCARTAO";
        public const string SISTEMA_IXTEREN_BACK = "BPOBACKEND";
    }
}
