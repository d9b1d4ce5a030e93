#!/bin/sh
# Starts CUPS with the PDF printer of printer-driver-cups-pdf as default printer:
# Mono's printing (page settings, print preview, reports) needs an installed printer.
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 20); do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
lpadmin -d PDF
