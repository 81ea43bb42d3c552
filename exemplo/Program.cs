/*
 * Replaces three holidays, reads the first one back, prints a page of the holiday listing with its
 * total count, and prints the business-day count for a range that spans two of those holidays.
 */
using System;
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.Exemplo
{
    /// <summary>
    /// Exemplo da biblioteca: mantém feriados com BoFeriado e conta dias úteis com DiaUtil, no banco local.
    /// </summary>
    internal class Program
    {
        private static void Main()
        {
            BoFeriado boFeriado = new BoFeriado();
            DateTime[] datas = { new DateTime(2030, 12, 25), new DateTime(2031, 1, 1), new DateTime(2031, 4, 21) };
            string[] descricoes = { "Natal", "Confraternização Universal", "Tiradentes" };

            for (int i = 0; i < datas.Length; i++)
            {
                // Deleting each date before inserting it lets the example run repeatedly without
                // adding the same date a second time.
                boFeriado.ExcluirFeriado(datas[i]);
                boFeriado.IncluirFeriado(datas[i], descricoes[i]);
            }

            Feriado natal = boFeriado.ConsultarFeriado(datas[0]);
            Console.WriteLine("Feriado em {0:dd/MM/yyyy}: {1}", natal.DataFeriado, natal.DescricaoFeriado);

            Feriados pagina = boFeriado.ConsultarFeriados_ListaPaginada(DateTime.MinValue, "", 1, 2);
            // The count takes the same filter values as the page query, so "{0} de {1}" describes
            // one listing.
            int total = boFeriado.ConsultarFeriados_QtdListaPaginada(DateTime.MinValue, "");
            Console.WriteLine("Primeira página ({0} de {1} feriados):", pagina.Count, total);
            foreach (Feriado feriado in pagina)
                Console.WriteLine("  {0:dd/MM/yyyy} {1}", feriado.DataFeriado, feriado.DescricaoFeriado);

            // The range covers 25/12/2030 and 01/01/2031, both inserted above.
            Console.WriteLine("Dias úteis de 24/12/2030 a 02/01/2031: {0}",
                DiaUtil.QuantidadeDeDiasUteis(new DateTime(2030, 12, 24), new DateTime(2031, 1, 2)));
        }
    }
}
