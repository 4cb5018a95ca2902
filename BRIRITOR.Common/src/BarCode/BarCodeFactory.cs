/*
 * Turns a CodeTypes value into a newly built barcode printer behind IPrintBarCode. No state is
 * kept, so each call returns its own instance. Variants that share a printer class differ only in
 * the boolean passed to its constructor.
 */
namespace BRIRITOR.Common.BarCode
{
  public class BarCodeFactory
  {
    public IPrintBarCode CreateBarCodePrinter(CodeTypes codeType)
    {
      // Stays null for any CodeTypes value not matched below, so callers must handle a null
      // return.
      IPrintBarCode printCode = (IPrintBarCode) null;
      switch (codeType)
      {
        case CodeTypes.Code39:
          printCode = (IPrintBarCode) new PrintImplement.PrintCode39(false);
          break;
        // Same class as plain Code39, built with true instead of false.
        case CodeTypes.Code39Check:
          printCode = (IPrintBarCode) new PrintImplement.PrintCode39(true);
          break;
        case CodeTypes.Code93:
          printCode = (IPrintBarCode) new PrintImplement.PrintCode93();
          break;
        case CodeTypes.Code128A:
          printCode = (IPrintBarCode) new PrintImplement.PrintCode128A(false);
          break;
        case CodeTypes.Code128B:
          printCode = (IPrintBarCode) new PrintImplement.PrintCode128B(false);
          break;
        case CodeTypes.Code128C:
          printCode = (IPrintBarCode) new PrintImplement.PrintCode128C(false);
          break;
        // The three EAN128 cases reuse the Code128 A, B and C classes, each built with true where
        // the plain Code128 case passes false.
        case CodeTypes.EAN128A:
          printCode = (IPrintBarCode) new PrintImplement.PrintCode128A(true);
          break;
        case CodeTypes.EAN128B:
          printCode = (IPrintBarCode) new PrintImplement.PrintCode128B(true);
          break;
        case CodeTypes.EAN128C:
          printCode = (IPrintBarCode) new PrintImplement.PrintCode128C(true);
          break;
      }
      return printCode;
    }
  }
}
