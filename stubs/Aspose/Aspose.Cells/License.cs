// Stand-in for Aspose.Cells.License (the library is paid and not served). No licence is ever
// accepted: SetLicense always refuses, so the caller's licence check stays in force.
using System;
using System.IO;

namespace Aspose.Cells
{
    public class License
    {
        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("Aspose.Cells stand-in: no licence can be set (" + licenseName + ").");
        }

        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("Aspose.Cells stand-in: no licence can be set.");
        }
    }
}
