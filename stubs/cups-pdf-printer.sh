#!/bin/bash
# Stands in for the printing device: a CUPS queue "PDF" (cups-pdf) that is the default printer,
# so that PrintDocument.Print() under Mono ends up as a PDF file instead of paper.
# Needs the Debian packages cups and printer-driver-cups-pdf; run as root; safe to run again.
# The PDFs land in /var/spool/cups-pdf/<user>, e.g. /var/spool/cups-pdf/root for jobs printed as root
# (cups-pdf's Out setting, set below; the folder is printed at the end).
set -e

CONF=/etc/cups/cups-pdf.conf
OUT_BASE=/var/spool/cups-pdf

if ! command -v cupsd >/dev/null || [ ! -f "$CONF" ]; then
    echo "cups-pdf-printer: install the packages cups and printer-driver-cups-pdf first" >&2
    exit 1
fi

# A fixed output folder instead of the user's home.
if ! grep -q "^Out $OUT_BASE/\${USER}\$" "$CONF"; then
    sed -i '/^Out /d' "$CONF"
    echo "Out $OUT_BASE/\${USER}" >> "$CONF"
fi

# Start the scheduler unless it answers already (no systemd here: run the daemon directly).
running() { lpstat -r 2>/dev/null | grep -q "is running"; }
if ! running; then
    mkdir -p /run/cups
    cupsd
fi
for i in $(seq 1 50); do
    running && break
    sleep 0.2
done
running || { echo "cups-pdf-printer: cupsd does not answer" >&2; exit 1; }

# The queue, enabled and accepting jobs, as the default printer.
if ! lpstat -p PDF >/dev/null 2>&1; then
    PPD=$(lpinfo -m 2>/dev/null | awk '/CUPS-PDF_opt/ { print $1; exit }')
    lpadmin -p PDF -E -v cups-pdf:/ -m "${PPD:-lsb/usr/cups-pdf/CUPS-PDF_opt.ppd}"
fi
cupsenable PDF
cupsaccept PDF
lpadmin -d PDF

USER_NAME=$(id -un)
mkdir -p "$OUT_BASE/$USER_NAME"
echo "Default printer: $(lpstat -d | sed 's/.*: //'); PDFs land in $OUT_BASE/$USER_NAME"
