// Stand-in for the certificate signer ActiveX control (CROSSCERTLib, AXCROSSCERTLib). There is no
// certificate here: it signs nothing.
namespace CROSSCERTLib { }
namespace AXCROSSCERTLib { }
