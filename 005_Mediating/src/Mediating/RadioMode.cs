/*
 * Radio technology preference: ThreeGPreferred is 0, TwoG 1 and ThreeG 2; the other names alias
 * these.
 */
namespace Calvalin.MBM
{
  public enum RadioMode
  {
    ThreeGPreferred = 0,
    TwoG,
    ThreeG,  
    RADIO_TECHNO_WCDMA_PREFERRED = ThreeGPreferred,
    TriMode = ThreeGPreferred,
    RADIO_TECHNO_GSM = TwoG,
    OnlyTwoG = TwoG,
    RADIO_TECHNO_WCDMA = ThreeG,
    OnlyThreeG = ThreeG,
  }
}
