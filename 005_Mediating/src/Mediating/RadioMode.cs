namespace Calvalin.Mbm.Modem.Definitions
{
  public enum RadioMode
  {
    ThreeGPreferred = 0,
    TwoG,
    ThreeG,  
  }
}
