/*
 * Plain property bag with no data contract attributes, carrying ConvenioInfo, DefaultHeaderCIP,
 * Matricula, CPF, ValorParcela and NumeroContrato together.
 */
namespace IXTEREN.Back.DML
{
    public class ReservaCartaoCIPRequest
    {
        public ConvenioInfo ConvenioInfo { get; set; }
        public DefaultHeaderCIP DefaultHeaderCIP { get; set; }
        public string Matricula { get; set; }
        public string CPF { get; set; }
        public double ValorParcela { get; set; }
        public string NumeroContrato { get; set; }
    }
}
