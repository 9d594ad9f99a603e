#!/bin/sh
# Stand-in for the PDF Mosaic SDK's install: writes HKCU\Software\PDFMosaic into Mono's registry
# for this user, so that PDFExamples finds the built PDFMosaic.dll and the samples beside this file.
here=$(cd "$(dirname "$0")" && pwd)
key="$HOME/.mono/registry/CurrentUser/software/pdfmosaic"
mkdir -p "$key"
cat > "$key/values.xml" <<END
<values>
<value name="application" type="string">$(dirname "$here")/PDFMosaic/bin/Debug/net48/</value>
<value name="samples" type="string">$here/Samples</value>
</values>
END
