using System;
using System.Data;
using IXTEREN.Dados;
using IXTEREN.Util;
using IXTEREN.Util.Tipos;
using IXTEREN.Back.BLL;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Extension methods built on DiaUtil.
    /// </summary>
    public static class DiaUtilExtensions
    {

        /// <summary>
        /// True only when the date equals the computed last business day exactly. A time part other
        /// than midnight makes it false.
        /// </summary>
        public static Boolean ÉUltimoDiaUtilDoMes(this DateTime pData)
        {
            return (pData == DiaUtil.UltimoDiaUtilDoMes(pData));
        }


    }

    /// <summary>
    /// Classe com métodos para lidar com cálculo da quantidade de dias úteis entre uma data e outra (Integração PJ)
    /// </summary>
    public class DiaUtil
    {
        #region Constantes
        /// <summary>
        /// Default holiday procedure code. It parses to 0, so only rows with FECODPRC 0 match it.
        /// </summary>
        public static string CodPrcDef = "000";
        #endregion

        #region Membros
        /// <summary>
        /// Holiday table is static, so one copy is shared by all callers.
        /// </summary>
        private static DataSet dadosferi;
        private static DateTime horaCargaFeriados;
        #endregion

        #region Propriedades
        public static DataSet DadosFeri
        {
            get
            {
                // Reloaded when it was never loaded or when it is older than 15 minutes. Until
                // then, table changes are not seen.
                if (dadosferi == null || horaCargaFeriados.AddMinutes(15) < DateTime.Now)
                {
                    dadosferi = FactoryDados.CreateDALDados(DAL.Ambiente.SISTEMA_IXTEREN_BACK).GetDataSet("JD_SP_Feriado_Consulta");
                    horaCargaFeriados = DateTime.Now;
                }
                return DiaUtil.dadosferi;
            }
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Avalia quantos feriados existem entre uma data e outra
        /// </summary>
        /// <param name="Du_DtIni">Data inicial do período</param>
        /// <param name="Du_DtFim">Data final do período</param>
        /// <param name="Cf_CodPrc">Código do procedimento de cálculo do feriado</param>
        /// <returns>Quantidade de feriados encontrados</returns>
        public static Int32 ContaFeriados(DateTime Du_DtIni, DateTime Du_DtFim, String Cf_CodPrc)
        {
            // A non-numeric code leaves vCodPrc at 0, which makes it behave like the default code.
            Int32 vCodPrc = 0;
            Int32.TryParse(Cf_CodPrc, out vCodPrc);
            DataSet vDadosferi = DadosFeri;

            CompareField vCompara = new CompareField("FEDTFER");

            int vIndice;
            //Procura a data mais próxima
            bool acheidata = Localiza.L_AcharReg((System.Collections.IList)vDadosferi.Tables[0].DefaultView, Du_DtIni, Localiza.TpAcha.acImprecisoAnterior, out vIndice, vCompara);

            // No usable starting row means the method reports zero holidays.
            if (!acheidata)
            {
                return 0;
            }

            int qtdFeriados = 0;
            // Walks forward through rows until FEDTFER passes the end date, which relies on the
            // view being ordered by date.
            while (vCompara.Compare(vDadosferi.Tables[0].DefaultView[vIndice], Du_DtFim) <= 0)
            {
                int vCodPrcFeriado = Convert.ToInt32(vDadosferi.Tables[0].DefaultView[vIndice]["FECODPRC"]);

                // Rows with code 0 count for every procedure. Other rows count only for a matching
                // code.
                if (vCodPrcFeriado == vCodPrc || vCodPrcFeriado == 0)
                {
                    qtdFeriados++;
                }

                vIndice++;
                // Stops at the last row so the index never passes the end of the view.
                if (vIndice > vDadosferi.Tables[0].DefaultView.Count - 1) break;

            }
            return qtdFeriados;
        }

        /// <summary>
        /// Calcula a quantidade de dias úteis entre uma data e outra verificando os feriados do código de procedimento passado como parâmetro
        /// </summary>
        /// <param name="Du_DtIni">Data inicial do cálculo</param>
        /// <param name="Du_DtFim">Data final do cálculo</param>
        public static Int32 QuantidadeDeDiasUteis(DateTime Du_DtIni, DateTime Du_DtFim, String Du_CodPrc)
        {
            // Weekend days passed, counted from Sunday, for a start weekday plus 0 to 6 extra
            // days. Indexes reach at most 6+6=12.
            int[] vFimDeSemanaAcumulado = new int[] { 0, 0, 0, 0, 0, 0, 1, 2, 2, 2, 2, 2, 2, 3, 4 };

            // Whole days between the dates, rounded, so a time part can move the count by one.
            int iQtdDias = (int)Matemati.L_Round((Du_DtFim - Du_DtIni).TotalDays); // Quantidade de Dias Total
            int iDiaSem = Convert.ToInt32(Du_DtIni.DayOfWeek); // Dia da Semana

            // Full weeks drop 2 days each, and the table removes the remaining weekend days.
            // Friday to Monday: 3 - (0 + 2) = 1. Holidays are counted from the day after the
            // start, so the start day itself is excluded.
            return iQtdDias - ((iQtdDias / 7) * 2 + (vFimDeSemanaAcumulado[iDiaSem + (iQtdDias % 7)] - vFimDeSemanaAcumulado[iDiaSem])) - ContaFeriados(Du_DtIni.AddDays(1), Du_DtFim, Du_CodPrc);
        }

        /// <summary>
        /// Uses the default procedure code.
        /// </summary>
        public static Int32 QuantidadeDeDiasUteis(DateTime Du_DtIni, DateTime Du_DtFim)
        {
            return QuantidadeDeDiasUteis(Du_DtIni, Du_DtFim, CodPrcDef);
        }

        /// <summary>
        /// Verifica qual é o próximo dia útil a partir de uma determinada data, caso a data seja um dia útil o parâmetro será retornado
        /// </summary>
        /// <param name="Pu_DtIni">Data inicial</param>
        /// <param name="Pu_CodPrc">Código de provedimento de cálculo de feriado utilizado</param>
        /// <returns>data do próximo dia útil a partir da data inicial</returns>
        public static DateTime ProximoDiaUtil(DateTime Pu_DtIni, String Pu_CodPrc)
        {
            DateTime _Data = Pu_DtIni;

            // (DayOfWeek+1)%7 is below 2 only for Saturday (0) and Sunday (1). The loop moves
            // forward until a weekday that is not a holiday.
            while ((((int)_Data.DayOfWeek) + 1) % 7 < 2 || (ContaFeriados(_Data, _Data, Pu_CodPrc) > 0))
                _Data = _Data.AddDays(1);

            return _Data;
        }

        public static DateTime ProximoDiaUtil(DateTime Pu_DtIni)
        {
            return ProximoDiaUtil(Pu_DtIni, CodPrcDef);
        }

        /// <summary>
        /// Verifica qual é o anterior dia útil a partir de uma determinada data, caso a data seja um dia útil o parâmetro será retornado
        /// </summary>
        /// <param name="Au_DtIni">Data inicial</param>
        /// <param name="Au_CodPrc">Código de provedimento de cálculo de feriado utilizado</param>
        /// <returns>data do anterior dia útil a partir da data inicial</returns>
        public static DateTime AnteriorDiaUtil(DateTime Au_DtIni, String Au_CodPrc)
        {
            DateTime _Data = Au_DtIni;

            // Same weekend and holiday test as ProximoDiaUtil, but it steps backwards.
            while ((((int)_Data.DayOfWeek) + 1) % 7 < 2 || (ContaFeriados(_Data, _Data, Au_CodPrc) > 0))
                _Data = _Data.AddDays(-1);

            return _Data;
        }

        public static DateTime AnteriorDiaUtil(DateTime Au_DtIni)
        {
            return AnteriorDiaUtil(Au_DtIni, CodPrcDef);
        }

        /// <summary>
        /// Soma uma determinada quantidade de dias úteis a partir de uma determinada data
        /// </summary>
        /// <param name="Sd_DtIni">Data inicial</param>
        /// <param name="Sd_DiasU">Quantidade de dias úteis para ser calculado</param>
        /// <param name="Sd_CodPrc">Código do procedimento de obtenção de feriados</param>
        /// <returns>Data final após a soma de dias úteis</returns>
        public static DateTime SomaDiasUteis(DateTime Sd_DtIni, Int32 Sd_DiasU, String Sd_CodPrc)
        {
            int iDias = 0;
            DateTime _Data = Sd_DtIni;

            // Jumps by the shortfall and recounts until the count matches. Friday plus 1: Saturday
            // gives 0, Sunday gives 0, Monday gives 1.
            while (Sd_DiasU != iDias)
            {
                _Data = _Data.AddDays(Sd_DiasU - iDias);
                iDias = QuantidadeDeDiasUteis(Sd_DtIni, _Data, Sd_CodPrc);
            }

            return _Data;
        }

        public static DateTime SomaDiasUteis(DateTime Sd_DtIni, Int32 Sd_DiasU)
        {
            return SomaDiasUteis(Sd_DtIni, Sd_DiasU, CodPrcDef);
        }

        /// <summary>
        /// Subtrai dia úteis de uma data determinada
        /// </summary>
        public static DateTime SubtraiDiasUteis(Int32 Du_Diantes, DateTime Du_DtSistema, String Du_CodPrc)
        {
            DateTime dtNew = Du_DtSistema;
            int iDiasUteis = 0;

            // Only weekdays that are not holidays count toward the total. A value of 0 or less
            // returns the input date.
            while (iDiasUteis < Du_Diantes)
            {
                dtNew = dtNew.AddDays(-1);
                if ((dtNew.DayOfWeek != DayOfWeek.Sunday) && (dtNew.DayOfWeek != DayOfWeek.Saturday))
                {
                    // A weekday counts only if ProximoDiaUtil leaves it unchanged, which means it
                    // is not a holiday.
                    DateTime vProximoDiaUtil = ProximoDiaUtil(dtNew, Du_CodPrc);
                    if (vProximoDiaUtil == dtNew)
                    {
                        iDiasUteis++;
                    }
                }
            }

            return dtNew;
        }
        public static DateTime SubtraiDiasUteis(Int32 Du_Diantes, DateTime Du_DtSistema)
        {
            return SubtraiDiasUteis(Du_Diantes, Du_DtSistema, CodPrcDef);
        }

        /// <summary>
        /// Método para retornar o último dia útil do mês
        /// </summary>
        /// <param name="pData">Data original</param>
        /// <returns>Último dia útil do mês</returns>
        public static DateTime UltimoDiaUtilDoMes(DateTime pData)
        {
            // Weekends are stepped back to Friday first. Only then is the holiday check done.
            DateTime wData;
            // Setar para o último dia do mês
            wData = pData.LastDayOfThisMonth();

            //Se sábado, voltar para sexta
            if (wData.DayOfWeek == DayOfWeek.Saturday)
                wData = wData.AddDays(-1);
            //Se domingo, voltar para sexta
            if (wData.DayOfWeek == DayOfWeek.Sunday)
                wData = wData.AddDays(-2);

            //Verificar se é feriado
            if (new BoFeriado().ConsultarFeriado(wData) != null)
                return AnteriorDiaUtil(wData);

            return wData;
        }
        #endregion
    }
}
