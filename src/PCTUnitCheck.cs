using System;
using System.Collections;

using AppMainPlatform;


namespace OsaDocument
{
  ///
  /// <summary>Parameter unit conversion check class</summary>
  ///
  public class PCTUnitCheck : BaseUnitCheck
  {
    ///
    /// <summary>Constructor
    ///</summary>
    /// <param name="opt">Parameter of options</param>
    public PCTUnitCheck( int opt ) : base( opt )
    {
    }

    /// <summary>
    ///  Initialization
    /// </summary>
    /// <param name="opt">option setting</param>
    protected override void Initialize( int opt )
    {
      // Only "PCT" is accepted as a unit string, and the only figure unit is the empty string,
      // which corresponds to index 0 in OnConvertFigureUnit.
      UseUnit        = new ArrayList();
      UseUnit.Add("PCT");
    
      UseFigureUnit  = new ArrayList();
      UseFigureUnit.Add("");
    }

    /// <summary>
    /// Get converted value when convert input value to unit value
    /// </summary>
    /// <param name="szValue">Convert target value</param>
    /// <param name="szUnit">Unit character string of convert target value</param>
    /// <param name="nFigureUnit">Unit type</param>
    ///
    /// <returns>true:Normal false:Abnormal</returns>
    ///
    protected override bool OnConvertFigureUnit( ref string szValue, string szUnit, int nFigureUnit )
    {
      try
      {
        // Empty, non-numeric or out-of-range text makes decimal.Parse throw; the catch below turns
        // that into false.
        decimal conv = decimal.Parse(szValue);

        switch(szUnit) 
        {
          case "":        // unit [something]
            conv *= 1;
            break;
          
          default:
            return false;
        }

        switch(nFigureUnit)
        {
          case 0:        // unit [something]
            conv *= 1;
            break;

          default:
            return false;
        }
        
        // Both factors are 1, so only the text form changes, e.g. "050.0" parses to 50.0 and is
        // written back as "50.0".
        szValue = conv.ToString(); 
      }
      catch( Exception )
      {
        return false;
      }
    
      return true;
    }
    
  }
}
