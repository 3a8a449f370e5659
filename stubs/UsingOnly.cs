// Stand-in: the scanner control, the program's custom controls library and the barcode library
// are named only in using directives (src/DBCONN2.6.cs, src/DBCONN2.7.cs, src/dbconn2.3.cs);
// no type of theirs is used, so an empty namespace is all the build needs.
namespace Scanner { }
namespace Controls { }
namespace NewEasypanmeBarcode { }
