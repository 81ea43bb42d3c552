/*
 * Checks holiday upkeep in BoFeriado and working-day arithmetic in DiaUtil against the test
 * database. FeriadoTests uses dates derived from BancoTeste.Numero, so separate runs use separate
 * rows. DiaUtilTests seeds two fixed holidays in its static constructor, before any DiaUtil call.
 * It then checks counting, stepping and adding working days around a Monday holiday and a Saturday
 * holiday.
 */
using System;
using System.Data;
using System.Linq;
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;
using Xunit;

namespace IXTEREN.Back.Tests
{
    public class FeriadoTests
    {
        /// <summary>
        /// A number of 400123 leaves 123 after the modulo, giving 4 May 2100; every result lies
        /// within 199,999 days after 1 January 2100.
        /// </summary>
        private static DateTime DataAoAcaso()
        {
            return new DateTime(2100, 1, 1).AddDays(BancoTeste.Numero() % 200000);
        }

        [Fact]
        public void MantemFeriadoEDataSemFeriadoDaNulo()
        {
            BoFeriado bo = new BoFeriado();
            DateTime data = DataAoAcaso();
            string descricao = "Feriado " + data.Ticks;

            bo.IncluirFeriado(data, descricao);
            Assert.Equal(descricao, bo.ConsultarFeriado(data).DescricaoFeriado);

            bo.AlterarFeriado(data, descricao + " alterado");
            Assert.Equal(descricao + " alterado", bo.ConsultarFeriado(data).DescricaoFeriado);
            Assert.Contains(bo.GetDataSetToCSV("teste").Tables[0].Rows.Cast<DataRow>(), r => (DateTime)r["FEDTFER"] == data);

            bo.ExcluirFeriado(data);
            // After deletion the lookup gives null, not an empty object.
            Assert.Null(bo.ConsultarFeriado(data));
        }

        [Fact]
        public void PaginaEQuantidadeConcordam()
        {
            BoFeriado bo = new BoFeriado();
            string marca = "Pag" + BancoTeste.Numero();
            DateTime data = DataAoAcaso();
            for (int i = 0; i < 3; i++)
                bo.IncluirFeriado(data.AddDays(i), marca + " " + i);

            // DateTime.MinValue leaves the date unfiltered, so all three marked rows are counted.
            Assert.Equal(3, bo.ConsultarFeriados_QtdListaPaginada(DateTime.MinValue, marca));
            // The third argument works as a 1-based starting row and the fourth as page size:
            // start 3 with size 2 leaves only the third row, described " 2".
            Assert.Equal(2, bo.ConsultarFeriados_ListaPaginada(DateTime.MinValue, marca, 1, 2).Count);
            Feriados ultima = bo.ConsultarFeriados_ListaPaginada(DateTime.MinValue, marca, 3, 2);
            Assert.Equal(marca + " 2", Assert.Single(ultima).DescricaoFeriado);
            // A real date filters exactly, so only the first of the three consecutive days counts.
            Assert.Equal(1, bo.ConsultarFeriados_QtdListaPaginada(data, marca));
        }
    }

    public class DiaUtilTests
    {
        /// <summary>
        /// DiaUtil guarda os feriados da primeira consulta: os de todos os testes entram antes dela.
        /// Segunda-feira, 23/04/2040, e sábado, 29/10/2783, são feriados.
        /// </summary>
        static DiaUtilTests()
        {
            BoFeriado bo = new BoFeriado();
            foreach (DateTime data in new[] { new DateTime(2040, 4, 23), new DateTime(2783, 10, 29) })
            {
                // Deleting first keeps the insert from meeting a row left on the same date by an
                // earlier run.
                bo.ExcluirFeriado(data);
                bo.IncluirFeriado(data, "Feriado de teste");
            }
        }

        [Fact]
        public void DiasUteisPulamFimDeSemanaEFeriado()
        {
            // One endpoint is left out: Friday 20 through Friday 27 April holds five working days
            // (20, 24, 25, 26, 27) once the weekend and the Monday holiday drop out, and 4 is
            // expected.
            Assert.Equal(4, DiaUtil.QuantidadeDeDiasUteis(new DateTime(2040, 4, 20), new DateTime(2040, 4, 27)));
            Assert.Equal(new DateTime(2040, 4, 24), DiaUtil.ProximoDiaUtil(new DateTime(2040, 4, 21)));
            Assert.Equal(new DateTime(2040, 4, 20), DiaUtil.AnteriorDiaUtil(new DateTime(2040, 4, 23)));
            Assert.Equal(new DateTime(2040, 4, 24), DiaUtil.SomaDiasUteis(new DateTime(2040, 4, 20), 1));
        }

        [Fact]
        public void FeriadoNoSabadoNaoContaDuasVezes()
        {
            // 24 through 31 October 2783 holds six weekdays and one endpoint is left out, so the
            // Saturday holiday must not lower the 5 further; adding five working days to Monday
            // the 24th lands on Monday the 31st.
            Assert.Equal(5, DiaUtil.QuantidadeDeDiasUteis(new DateTime(2783, 10, 24), new DateTime(2783, 10, 31)));
            Assert.Equal(new DateTime(2783, 10, 31), DiaUtil.SomaDiasUteis(new DateTime(2783, 10, 24), 5));
        }
    }
}
