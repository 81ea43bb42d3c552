/*
 * Holds CIP configuration records. CipPadraoIF carries header values (ISPB emitter and
 * destination, control number and system domain), and CipConvenio carries one convênio's
 * identifiers linked to such a header. Each has a list wrapper with a copying constructor.
 */
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
  public class CipPadraoIF
  {
    public int IdTabCipIf { get; set; }
    public string? Ispbemissor { get; set; }
    public string? Ispbdest { get; set; }
    public string? NumCtrlEmis { get; set; }
    public string? Domsist { get; set; }

  }

  public class CipPadraoIFs : List<CipPadraoIF>
  {
    public CipPadraoIFs()
        : base()
    { }
    public CipPadraoIFs(List<CipPadraoIF> pList) : base(pList)
    { }
  }

  /// <summary>
  /// The identifier fields are strings here, while ConvenioInfo holds IdentcEsp and its organ code
  /// as long, so moving values between them needs parsing.
  /// </summary>
  public class CipConvenio
  {
    public int IdTabCip { get; set; }
    public string? NomeConvenio { get; set; }
    public string? IdentcEsp { get; set; }
    public string? IdentPartAdm { get; set; }
    public string? NumConsigEnte { get; set; }
    public string? NumConsigEnteDig { get; set; }
    public string? CNPJBaseEnte { get; set; }
    public string? CodOrgao { get; set; }
    public CipPadraoIF? cipPadrao { get; set; }
  }

  public class CipConvenios : List<CipConvenio>
  {
    public CipConvenios()
        : base()
    { }
    public CipConvenios(List<CipConvenio> pList) : base(pList)
    { }
  }


}
