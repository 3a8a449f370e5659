// Stand-in: the scanner control, the program's custom controls library and the barcode library
// are named only in using directives (src/DBCONN2.UnpaidTotals.cs, src/DBCONN2.CashStatement.cs, src/DBCONN2.PartnerLedger.cs);
// no type of theirs is used, so an empty namespace is all the build needs.
namespace Scanner { }
namespace Controls { }
namespace NewEasypanmeBarcode { }
